/*
 * Script condition that reads a region index and then a group index. It holds when the room's
 * server-completed progress has reached that point.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/IsFinishThishRegion")]
public class IsFinishThishRegion : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new IsFinishThishRegion();
    }

    public override string GetConditionName()
    {
        return "IsFinishThishRegion";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        if (!DEFINE_NUMBER_PARAM(out m_nGroupIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;
        if (tpRoom != null)
        {
            // Compares the region first, then the group. With completed region 2 and group 1, the
            // pairs (1, 5) and (2, 1) hold, while (2, 2) doesn't.
            if (tpRoom.m_nServerCompleteRegion > m_nRegionIndex
                || (tpRoom.m_nServerCompleteRegion == m_nRegionIndex && tpRoom.m_nServerCompleteGroup >= m_nGroupIndex))
                return true;
        }

        // Units that are not room controllers always fail.
        return false;
    }

    private int m_nRegionIndex;
    private int m_nGroupIndex;
}
