/*
 * Script action for a room scene controller that reads one numeric region index and passes it to
 * CreatePreNpc.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/CreatePreGroup")]
public class CreatePreGroup : CUserAction
{
    /// <summary>
    /// Returns a fresh instance, so the copy's region index stays 0 until _DefineParam sets it.
    /// </summary>
    public override CActionBase CreateCopy()
    {
        return new CreatePreGroup();
    }

    public override string GetActionName()
    {
        return "CreatePreGroup";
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

        tpRoom.CreatePreNpc(m_nRegionIndex);
        return true;
    }
}
