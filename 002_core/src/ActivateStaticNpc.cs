/*
 * Script action for a room scene controller: _DefineParam reads one numeric region index, and
 * _Execute passes it to the room's ActivateStaticNpc.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/ActivateStaticNpc")]
public class ActivateStaticNpc : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new ActivateStaticNpc();
    }

    public override string GetActionName()
    {
        return "ActivateStaticNpc";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    private int m_nRegionIndex;
    /// <summary>
    /// Returns true whatever the room call does, so a script never sees this action fail.
    /// </summary>
    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

        tpRoom.ActivateStaticNpc(m_nRegionIndex);
        return true;
    }
}
