/*
 * Builds the mission-condition panel for the current map and keeps it in step with the battle.
 * Initialize fills the grid either with one row per reward-star condition or with a single row
 * holding the map description. The remind button's click toggles the panel. While the panel is
 * shown, Update polls the room scene controller at the refresh interval and recolours each row by
 * whether its condition is met. m_kConditionList ties the two halves together by mapping condition
 * strings to grid rows. Update only has rows to change after SetCondition has filled that map.
 */
using BRAVANIA.UI;
using GameCore;
using System.Collections.Generic;
using UnityEngine;

namespace BRAVANIA
{
    public class MissionUI
    {
        private GameObject m_root = null;

        private GameObject m_grid = null;

        private GameObject m_remind = null;

        private bool m_bShowMissionInfo = false;

        private PveUITimer m_refreshTimer;

        /// <summary>
        /// Maps each reward-star condition string to its row index in the grid. Only SetCondition
        /// fills it, so in description mode it stays empty and Update changes no rows. A condition
        /// string listed twice makes Add throw.
        /// </summary>
        private Dictionary<string, int> m_kConditionList = new Dictionary<string, int>();

        private static Color m_successColor = new Color(0.7f, 1f, 0.2f);

        private static Color m_notSuccessColor = new Color(0.8f, 0.8f, 0.8f);

        public MissionUI()
        {

        }

        public void Initialize(Transform transform, bool useDesc)
        {
            m_refreshTimer = new PveUITimer(PVEState.UI_Refresh_Interval);

            m_root = transform.Find("AP_Control/Control/Missioninfo").gameObject;
            m_grid = m_root.transform.Find("Grid").gameObject;

            // Hundred_Code maps always use the description row, whatever the caller passed.
            if(PVEState.Instance.CurrentMapCfg.m_eMapType == EMapType.Hundred_Code)
            {
                useDesc = true;
            }

            if (useDesc)
            {
                SetConditionWithDesc();
            }
            else
            {
                SetCondition();
            }

            m_remind = transform.Find("AP_Control/Control/Remind_bn").gameObject;
            Client.UIProxy.RegisterClickEvent(m_remind, ShowRemind);

            // Both the panel and its button start hidden. The button is revealed below only for
            // the listed mission types; otherwise the panel can never be opened.
            m_root.SetActive(false);
            m_remind.SetActive(false);

            if (PVEState.Instance.CurrentMapCfg.CampaignMissionType == ECampaignMissionType.ECMT_MapRewardStar
                || PVEState.Instance.CurrentMapCfg.CampaignMissionType == ECampaignMissionType.ECMT_MapKillCount
                || PVEState.Instance.IsHundredTower()
                || PVEState.Instance.CurrentMapCfg.CampaignMissionType == ECampaignMissionType.ECMT_NoMove
                || PVEState.Instance.CurrentMapCfg.m_eMapType == EMapType.Hundred_Code)
            {
                m_remind.SetActive(true);
            }
        }

        /// <summary>
        /// The grid's first child is the row template and becomes row 0. Every later row is cloned
        /// from it and given the template's rotation, scale and name. Because row 0 is activated on
        /// the first pass, clones made afterwards copy its active state. Each row's text comes from
        /// that condition's parsed Key and Value, and its star starts hidden.
        /// </summary>
        private void SetCondition()
        {
            var firstLine = m_grid.transform.GetChild(0).gameObject;

            for (int i = 0; i < PVEState.Instance.CurrentMapCfg.m_oVecRewardStarCondition.Count; ++i)
            {
                GameObject line = null;

                if (i == 0)
                {
                    line = firstLine;
                }
                else
                {
                    line = (GameObject)GameObject.Instantiate(firstLine);
                    line.transform.parent = m_grid.transform;
                    line.transform.localPosition = new Vector3(0, 0, 0);
                    line.transform.localRotation = firstLine.transform.localRotation;
                    line.transform.localScale = firstLine.transform.localScale;
                    line.name = firstLine.name;
                }

                firstLine.SetActive(true);

                // SetExpression must run before Key and Value are read, so that they describe
                // condition i rather than the previous one.
                BRAVANIA.Utility.MCCondition.Instance.SetExpression(PVEState.Instance.CurrentMapCfg.m_oVecRewardStarCondition[i]);

                GameObject conditionCount = line.transform.Find("Kill").gameObject;
                Client.UIProxy.SetLabelText(conditionCount, BRAVANIA.Utility.MCCondition.Instance.Key + BRAVANIA.Utility.MCCondition.Instance.Value);

                GameObject rewardStar = line.transform.Find("Star/Star").gameObject;
                rewardStar.SetActive(false);

                // The stored index matches the row's child index only while the grid holds no
                // other children. Update passes it to GetChild.
                m_kConditionList.Add(PVEState.Instance.CurrentMapCfg.m_oVecRewardStarCondition[i], i);
            }
        }

        /// <summary>
        /// Uses only the template row. It shows the map description in the success colour and hides
        /// the whole "Star" object, not just the inner "Star/Star" that SetCondition hides.
        /// </summary>
        private void SetConditionWithDesc()
        {
            var firstLine = m_grid.transform.GetChild(0).gameObject;

            string desc = PVEState.Instance.CurrentMapCfg.Desc;
            firstLine.SetActive(true);

            var conditionCount = firstLine.transform.FindChild("Kill").gameObject;
            Client.UIProxy.SetLabelText(conditionCount, desc);
            Client.UIProxy.SetLabelColor(conditionCount, m_successColor);

            var rewardStar = firstLine.transform.FindChild("Star").gameObject;
            rewardStar.SetActive(false);
        }

        public void Update()
        {
            if (!m_bShowMissionInfo)
            {
                return;
            }

            // Polling happens only when the panel is open and m_refreshTimer.Update() returns
            // true. Otherwise the call returns at once.
            if (!m_refreshTimer.Update())
            {
                return;
            }

            CSceneController sceneController = GameCore.CSingletonCore.Instance().Core.Scene.SceneController;
            if (sceneController is CRoomSceneController)
            {
                CRoomSceneController pRoomCtl = sceneController as CRoomSceneController;
                List<RewardStarState> listVec = pRoomCtl.GetCurRewardStarState();
                foreach (var state in listVec)
                {
                    if (state == null)
                    {
                        continue;
                    }

                    if (m_kConditionList.ContainsKey(state.RewardStarCondition))
                    {
                        // Skips a state whose stored row index is greater than the grid's child
                        // count.
                        if (m_kConditionList[state.RewardStarCondition] > m_grid.transform.childCount)
                        {
                            continue;
                        }

                        // Rows are recoloured on every poll. A condition that stops succeeding
                        // goes back to the grey colour and loses its star.
                        if (state.Success)
                        {
                            var line = m_grid.transform.GetChild(m_kConditionList[state.RewardStarCondition]).gameObject;

                            GameObject rewardStar = line.transform.Find("Star/Star").gameObject;
                            GameObject killCount = line.transform.Find("Kill").gameObject;
                            Client.UIProxy.SetLabelColor(killCount, m_successColor);
                            rewardStar.SetActive(true);
                        }
                        else
                        {
                            var line = m_grid.transform.GetChild(m_kConditionList[state.RewardStarCondition]).gameObject;

                            GameObject rewardStar = line.transform.Find("Star/Star").gameObject;
                            GameObject killCount = line.transform.Find("Kill").gameObject;
                            Client.UIProxy.SetLabelColor(killCount, m_notSuccessColor);
                            rewardStar.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each click flips both the panel's visibility and the flag that gates Update.
        /// </summary>
        private void ShowRemind(GameObject obj)
        {
            if (!m_bShowMissionInfo)
            {
                m_root.SetActive(true);
                m_bShowMissionInfo = true;
            }
            else
            {
                m_root.SetActive(false);
                m_bShowMissionInfo = false;
            }
        }
    }
}
