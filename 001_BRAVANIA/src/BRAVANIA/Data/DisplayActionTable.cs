/*
 * Loads "Tables/DisplayAction" into a map keyed by ID, collecting up to five action and audio name
 * pairs per row and turning a zero scale into 1. Init must run before either getter is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace BRAVANIA.Data
{
    public class DisplayActionTable
    {
        DisplayActionTable() { }
        public static readonly DisplayActionTable Instance = new DisplayActionTable();

        private Dictionary<int, DisplayActionItem> m_kRoles = new Dictionary<int, DisplayActionItem>();

        public bool Init()
        {
            Table kTab = DataManager.Instance.ReadTable("Tables/DisplayAction");
            if (kTab == null)
            {
                return false;
            }
            m_kRoles.Clear();
            for (int i = 0; i < kTab.RowCount; i++)
            {
                DisplayActionItem kItem = new DisplayActionItem();
                kItem.ActionList = new List<string>();
                kItem.AudioList = new List<string>();
                kItem.ID = kTab.GetInt(i, "ID");
                kItem.DefaultAction = kTab.GetString(i, "DefaultAction");
                // Columns Action1 to Action5 are read in order. An empty action skips its slot,
                // audio included, so the two lists stay aligned: Action1 "a", an empty Action2 and
                // Action3 "b" with Audio3 "s" give ActionList [a, b] and AudioList ["", s].
                for (int j = 1; j <= 5; ++j)
                {
                    string actionName = kTab.GetString(i, string.Format("Action{0}", j));
                    string audioName = kTab.GetString(i, string.Format("Audio{0}", j));
                    if (string.IsNullOrEmpty(actionName))
                    {
                        continue;
                    }
                    kItem.ActionList.Add(actionName);
                    kItem.AudioList.Add(string.IsNullOrEmpty(audioName) ? string.Empty : audioName);
                }
                kItem.RotateAngle = kTab.GetFloat(i, "Rotate");
                kItem.Scale = kTab.GetFloat(i, "Scale");
                // A blank or zero Scale cell becomes 1, so a display is never scaled to nothing.
                if (kItem.Scale == 0)
                {
                    kItem.Scale = 1.0f;
                }
                kItem.WeaponPosition = kTab.GetVector3(i, "WeaponPosition");
                kItem.WeaponRotation = kTab.GetVector3(i, "WeaponRotation");
                kItem.WeaponScale = kTab.GetFloat(i, "WeaponScale");

                try
                {
                    // A repeated ID makes Add throw, and that exception is ignored, so the first
                    // row for each ID is kept.
                    m_kRoles.Add(kItem.ID, kItem);
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the indexer directly, so an unknown ID throws KeyNotFoundException. GetRoleScale,
        /// by contrast, falls back to 1.
        /// </summary>
        public DisplayActionItem GetRoleDisplayAction(int id)
        {
            return m_kRoles[id];
        }


        public float GetRoleScale(int id)
        {
            return m_kRoles.ContainsKey(id) ? m_kRoles[id].Scale : 1;
        }
    }
}
