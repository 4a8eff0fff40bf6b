/*
 * Script action that needs one numeric region index parameter when it is defined; running it
 * reports success without acting on the unit.
 */
using GameCore;
using OBBENOR;
using core.scene;
using core.message;
using core;

[GEClass("ActionCode_脚本代码/BeforeWuShuangRegion")]
public class BeforeWuShuangRegion : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new BeforeWuShuangRegion();
    }

    public override string GetActionName()
    {
        return "BeforeWuShuangRegion";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Definition fails if the region index can't be read, so scripts must still supply it.
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    private int m_nRegionIndex;

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        return true;
    }
}
