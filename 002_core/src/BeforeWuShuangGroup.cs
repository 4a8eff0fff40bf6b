/*
 * Script action for a room scene controller that posts a NewNpcWaveMessage through the core
 * message dispatcher and, only on WUSHUANG maps, also posts a NextGroupMessage and advances the
 * WuShuang current group.
 */
using GameCore;
using OBBENOR;
using core.scene;
using core.message;
using core;

[GEClass("ActionCode_脚本代码/BeforeWuShuangGroup")]
public class BeforeWuShuangGroup : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new BeforeWuShuangGroup();
    }

    public override string GetActionName()
    {
        return "BeforeWuShuangGroup";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_nGroupIndex))
        {
            return false;
        }

        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    private int m_nGroupIndex;
    private int m_nRegionIndex;

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

		core.message.Message msgWave = new NewNpcWaveMessage(m_nRegionIndex, m_nGroupIndex);
		tpRoom.Scene.Core.MessageDispatcher.PostMessage(msgWave);
        // Other map types stop here, after the wave message but before any group change.
        if (tpRoom.Scene.MapCfg.MapType != EMapType.EMT_WUSHUANG)
            return true;
        // Both the message and CurGroup use the next index; for example, a group parameter of 2
        // gives 3.
        core.message.Message msg = new NextGroupMessage(m_nGroupIndex + 1);
        tpRoom.Scene.Core.MessageDispatcher.PostMessage(msg);

        tpRoom.Scene.Core.GetWuShuang().CurGroup = m_nGroupIndex + 1;
		return true;
    }
}
