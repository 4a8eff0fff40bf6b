using System.Linq;
using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    [Collection("Start")]
    public class battleuiTests
    {
        [Fact]
        public void B8_In_a_mission_a_press_on_skill_1_shows_its_area_and_the_pause_menu_stops_the_battle_resumes_it_and_leaves()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                w.Lua("local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\nCoreProxy.GetGameCore():GetCampaign():StartMission(101, heroes)");
                Assert.True(w.Host.Run(15f, () =>
                {
                    GameObject oStory = GameObject.Find("UI_Story(Clone)");
                    if (oStory != null) UICamera.Notify(oStory.transform.Find("ClickableArea").gameObject, "OnClick", null);
                    return UserControl.Instance.CurrentHero != null && oStory == null && !StoryPlayer.Instance.IsPlaying() && PVEState.Instance.BattleUI.transform.Find("pause").gameObject.activeSelf;
                }));

                Role oHero = UserControl.Instance.CurrentHero;

                // A press on skill button 1 shows skill 102's area (Skill.txt's AreaType) under the hero; the release hides it.
                GameObject oSkill1 = PVEState.Instance.GetSkillButton().GetSkillButtonUI(0);
                System.Func<GameObject> fArea = () => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name.Contains("FX_Sign_area_shanxing_90"));
                Assert.True(w.Host.Run(3f, () => { UICamera.Notify(oSkill1, "OnPress", true); return fArea() != null && fArea().transform.position == oHero.transform.position; }));
                UICamera.Notify(oSkill1, "OnPress", false);
                Assert.True(w.Host.Run(1f, () => fArea() == null));

                // The pause button opens the menu and stops the game's time; the frames go on.
                Transform oUI = PVEState.Instance.BattleUI.transform;
                UICamera.Notify(oUI.Find("pause").gameObject, "OnClick", null);
                Transform oPause = oUI.Find("UI_pause(Clone)");
                Assert.True(oPause.gameObject.activeSelf);
                float fTime = Time.time;
                w.Host.Run(0.3f, () => false);
                Assert.Equal(fTime, Time.time);

                // Return closes it and the time runs again; the main menu button leaves the mission.
                UICamera.Notify(oPause.Find("Return_bn").gameObject, "OnClick", null);
                w.Host.Run(0.3f, () => false);
                Assert.False(oPause.gameObject.activeSelf);
                Assert.True(Time.time > fTime);
                UICamera.Notify(oUI.Find("pause").gameObject, "OnClick", null);
                UICamera.Notify(oPause.Find("main_bn").gameObject, "OnClick", null);
                w.Home();
                Assert.Equal(1f, Time.timeScale);
            }
        }
    }
}
