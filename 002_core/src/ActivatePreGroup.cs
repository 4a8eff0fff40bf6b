/*
 * Script action for a room scene controller: _DefineParam reads one numeric region index, and
 * _Execute passes it to the room's ActivatePreNpc.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/ActivatePreGroup")]
public class ActivatePreGroup : CUserAction
{
    /// <summary>
    /// Returns a fresh instance, so the copy's region index stays 0 until its _DefineParam sets it.
    /// </summary>
    public override CActionBase CreateCopy()
    {
        return new ActivatePreGroup();
    }

    public override string GetActionName()
    {
        return "ActivatePreGroup";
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
    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

        tpRoom.ActivatePreNpc(m_nRegionIndex);
        return true;
    }
}
