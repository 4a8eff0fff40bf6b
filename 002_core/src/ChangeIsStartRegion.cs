/*
 * Script action for a room scene controller that reads one numeric tag and hands it to
 * SetIsStartRegion.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/ChangeIsStartRegion")]
public class ChangeIsStartRegion : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new ChangeIsStartRegion();
    }

    public override string GetActionName()
    {
        return "ChangeIsStartRegion";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // The tag is passed through unchanged; what it means is decided inside SetIsStartRegion.
        if (!DEFINE_NUMBER_PARAM(out m_nTag))
        {
            return false;
        }

        return true;
    }

    private int m_nTag;
    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

        // Success is reported whatever the room does with the tag.
        tpRoom.SetIsStartRegion(m_nTag);
        return true;
    }
}
