using System;
using System.Linq;
using BRAVANIA;
using GameCore;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    [Collection("Start")]
    public class battleTests
    {
        [Fact]
        public void C10_The_battle_UI_auto_button_hands_the_hero_to_its_auto_play_AI_which_fights_the_NPCs()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                CCore oCore = w.Core;
                // Mission 101 with the two heroes; the room's story chat is clicked away.
                w.Lua("local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\nheroes:Add(1002)\nCoreProxy.GetGameCore():GetCampaign():StartMission(101, heroes)");
                Assert.True(w.Host.Run(20f, () => GameObject.Find("UI_Story(Clone)") != null));
                GameObject oClickable = GameObject.Find("UI_Story(Clone)").transform.Find("ClickableArea").gameObject;
                Assert.True(w.Host.Run(5f, () => { UICamera.Notify(oClickable, "OnClick", null); return !StoryPlayer.Instance.IsPlaying(); }));
                // The stand-in opened openfeature.txt's assist and auto features: two clicks of the mode button go from
                // normal through assist to auto, which hands the hero to its auto-play AI (the "autoplay" machine).
                GameObject oAuto = PVEState.Instance.GetSkillButton().GetAttackButtonUI().transform.parent.parent.parent.parent.Find("Auto_bn01").gameObject;
                UICamera.Notify(oAuto, "OnClick", null);
                UICamera.Notify(oAuto, "OnClick", null);
                Assert.Equal(EAutoPlayState.EAPS_WITHSKILL, oCore.GetCurAiState());
                Assert.Equal(EAiType.EAT_AUTOPLAY, oCore.Account.CurHero.UnitAiMgr.AiType);
                // With no other input the hero walks to the NPCs and casts its skills until the room clears.
                Func<string> fGold = () => PveFinishUI.Instance == null ? null : PveFinishUI.Instance.transform.Find("Loot_Item/Loot/Grid/Gold/number_have").GetComponent<UILabel>().text;
                Assert.True(w.Host.Run(60f, () => fGold() == "300"));
                // The won mission's experience raises the account's level: the finish UI shows it, the device's SDK hears it.
                Assert.True(w.Host.Run(5f, () => Game.Tests.ClientJobs.JobWorld.Label(PveFinishUI.Instance.gameObject, "Hero_Info/Grid/Team_Title/Team_Level/number") == "1"));
                Assert.Equal(1, oCore.Account.GetLevel());
                Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.SubmitUserInfoOnRoleLvChange", AndroidJavaObject.Calls);
                Assert.Null(Engine.LastException);
            }
        }
    }
}
