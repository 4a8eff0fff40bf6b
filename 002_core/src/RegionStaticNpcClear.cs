/*
 * Script condition for a room scene controller that reads one region ID and holds when
 * RegionStaticNpcClear reports true for it.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/RegionStaticNpcClear")]
public class RegionStaticNpcClear : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new RegionStaticNpcClear();
    }

    public override string GetConditionName()
    {
        return "RegionStaticNpcClear";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Definition fails if the ID can't be read.
        if (!DEFINE_NUMBER_PARAM(out m_nRegionID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

        return tpRoom.RegionStaticNpcClear(m_nRegionID);
    }

    /// <summary>
    /// Zero on a fresh copy; set only by _DefineParam.
    /// </summary>
    private int m_nRegionID;
}
