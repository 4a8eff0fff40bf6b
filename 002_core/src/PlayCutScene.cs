/*
 * Script action for a room scene controller that reads one numeric region index and passes it to
 * the room's PlayCutScene.
 */
using GameCore;
using OBBENOR;
using core;

[GEClass("ActionCode_脚本代码/PlayCutScene")]
public class PlayCutScene: CUserAction
{
    private int m_nRegionIndex;
    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController room = pAiUnit as CRoomSceneController;
        room.PlayCutScene(m_nRegionIndex);
        return true;
    }

    /// <summary>
    /// The constructor zeroes the index, so a copy from CreateCopy holds 0 until _DefineParam sets
    /// it.
    /// </summary>
    public PlayCutScene() { m_nRegionIndex = 0; }

    public override OBBENOR.CActionBase CreateCopy()
    {
        return new PlayCutScene();
    }

    public override string GetActionName()
    {
        return "PlayCutScene";
    }

    protected override bool _DefineParam(OBBENOR.CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
            return false;
        return true;
    }
}
