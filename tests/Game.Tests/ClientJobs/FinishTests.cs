using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class FinishTests
    {
        // The game's Lua (not shipped) fills an item slot; here it notes what it was asked to show.
        private const string SetItemInfo = "shown = ''\nfunction gSetItemInfo(attach, id, count, isItem) shown = shown .. id .. 'x' .. count .. ';' end";

        private static BattleDropInfo Drop(int nGold, uint dwItem, ushort wCount)
        {
            BattleDropInfo oDrop = new BattleDropInfo { m_nGold = nGold };
            oDrop.m_oItems.Add(new ItemChangeInfo { m_dwItemID = dwItem, m_wItemDelta = wCount });
            return oDrop;
        }

        [Fact]
        public void B9_Finish_shows_the_battle_drops_the_server_sent()
        {
            // Map 100 as a campaign mission.
            using (JobWorld w = new JobWorld(d =>
            {
                d.Write("CampaignChapter.txt", "c\r\nKey\tChapterID\tDifficulty\r\n1\t1\t1\r\n");
                d.Write("Map.txt", "c\r\nMapID\tMapType\tChapterID\tDifficulty\tNpcWavePath\tBornPosition.X\tBornPosition.Z\r\n"
                    + "100\tEMT_CAMPAIGN\t1\t1\tScenes/100.xml\t5\t5\r\n");
                d.Write("MapLogic.txt", "c\r\nMapType\tIsRoomScene\tCreateLocalHero\r\nEMT_CAMPAIGN\t1\t1\r\n");
            }, true))
            {
                w.EnterBattle();
                LuaScriptMgr.Instance.DoString(SetItemInfo);
                new PtcG2CNtf_BattleDrops { m_wMapID = 100, m_oDrops = Drop(50, 5001, 2) }.Process(w.World.Core, 0);

                PVEState.Instance.FinishCampaign(true);
                PVEState.Instance.ShowFinishUI(true);
                w.Frames(120, true);

                Assert.Equal("50", JobWorld.Label(PveFinishUI.Instance.gameObject, "Loot_Item/Loot/Grid/Gold/number_have"));
                Assert.Equal("5001x2;", JobWorld.Lua("shown"));
                // The client told the server the mission is finished.
                Assert.Equal(EMapType.EMT_CAMPAIGN, w.Peer.Recv<FinishSceneArg>(w.World).m_oFinishSceneInfo.m_eMapType);
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void B9_Sweep_lists_each_battle_then_the_extra_rewards()
        {
            using (JobWorld w = new JobWorld())
            {
                LuaScriptMgr.Instance.DoString(SetItemInfo);
                SaoDangRes oRes = new SaoDangRes();
                oRes.m_oVecAccountExp.AddRange(new uint[] { 10, 0 });
                oRes.m_oVecBattleDropInfo.Add(Drop(5, 5001, 1));
                oRes.m_oVecBattleDropInfo.Add(Drop(7, 5001, 2));
                oRes.m_oVecVecSaoDangReward.Add(new System.Collections.Generic.List<ItemChangeInfo> { new ItemChangeInfo { m_dwItemID = 6001, m_wItemDelta = 1 } });

                ShowSweepDlg dlg = GameObject.Find("GameManager").GetComponent<UIExtension>().SweepDlg;
                dlg.Show(0.1f, oRes, 100);
                w.Frames(30);

                // Battle 1: its item and 10 experience (item 123); battle 2: its item only; then the extra reward.
                Assert.Equal("5001x1;123x10;5001x2;6001x1;", JobWorld.Lua("shown"));
                Transform table = GameObject.Find("UI_Mission_Info_Sweep(Clone)").transform.Find("Sweep/Scroll View/Table");
                Assert.Equal("7", JobWorld.Label(table.GetChild(2).gameObject, "Gold/Number"));
                Assert.Equal(MultiLang.GetText("扫荡结束"), JobWorld.Label(table.parent.parent.gameObject, "Info"));
                Assert.Null(Engine.LastException);
            }
        }
    }
}
