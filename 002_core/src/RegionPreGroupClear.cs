/*
 * Script condition for a room scene controller that reads one region index and holds when
 * RegionPreNpcClear reports true for it.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/RegionPreGroupClear")]
public class RegionPreGroupClear : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new RegionPreGroupClear();
    }

    public override string GetConditionName()
    {
        return "RegionPreGroupClear";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Definition fails if the index can't be read.
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

        return tpRoom.RegionPreNpcClear(m_nRegionIndex);
    }

    /// <summary>
    /// Zero on a fresh copy; set only by _DefineParam.
    /// </summary>
    private int m_nRegionIndex;
}
