/*
 * Loads the "Tables/AnimationEffect" rows into lists grouped by ID, so one ID can own several
 * effect entries that GetAnimationEffect returns together. Init must run first: it clears and
 * rebuilds the map, converts frame columns to time, prefixes audio paths with "Audio/" and reads a
 * repeat count from the end of the audio name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BRAVANIA.Data
{
    public class AnimationEffectTable
    {
        AnimationEffectTable() { }

        public static readonly AnimationEffectTable Instance = new AnimationEffectTable();

        /// <summary>
        /// Each list keeps its rows in table order, and a row whose ID is zero or less is appended
        /// to the list of the nearest positive ID above it.
        /// </summary>
        private Dictionary<int, List<AnimationEffectItem>> m_AnimationEffects = new Dictionary<int, List<AnimationEffectItem>>();

        public bool Init()
        {
            Table tab = DataManager.Instance.ReadTable("Tables/AnimationEffect");
            if (tab == null)
            {
                return false;
            }

            // Carries the last positive ID from row to row; for example, rows with IDs 5, 0, 0, 7
            // give list 5 three items and list 7 one.
            int id = 0;

            m_AnimationEffects.Clear();
            for (int i = 0; i < tab.RowCount; i++)
            {
                AnimationEffectItem item = new AnimationEffectItem();
                item.ID = tab.GetInt(i, "ID");
                item.Clip = tab.GetString(i, "Clip");
                item.BlendTime = tab.GetFloat(i, "BlendTime");
                item.IsLoop = tab.GetBool(i, "IsLoop");

                // Frame columns are divided by 30, so a StartFrame of 45 gives a StartTime of 1.5.
                item.StartTime = tab.GetInt(i, "StartFrame")/30.0f;
                item.Fx = tab.GetString(i, "Fx");
                item.FxAttachPoint = tab.GetString(i, "FxAttachPoint");
                item.FxAttachPointOffset = tab.GetVector3(i, "FxAttachPointOffset");
                item.FxDuration = tab.GetFloat(i, "FxDuration")/30.0f;
                item.FxType = tab.GetInt(i, "FxType");

                item.Audio = tab.GetString(i, "Audio");
                if(item.Audio != string.Empty)
                    item.Audio = string.Format("Audio/{0}", tab.GetString(i, "Audio"));
                item.AudioCount = GetAudioCount(item.Audio);

                item.CameraShakeDuration = tab.GetFloat(i, "CameraShakeDuration");
                item.CameraShakeRange = tab.GetVector3(i, "CameraShakeRange");
                item.CameraShakeFrequency = tab.GetVector3(i, "CameraShakeFrequency");

                // A repeated positive ID logs an error, but its rows are still appended to the
                // list that already exists.
                if (item.ID > 0)
                {
                    id = item.ID;
                    if (!m_AnimationEffects.ContainsKey(id))
                        m_AnimationEffects.Add(id, new List<AnimationEffectItem>());
                    else
                    {
                        Logger.LogError(string.Format("AnimationEffect ID \"{0}\" is exist.", item.ID));
                    }
                }

                // If the first rows have no positive ID, key 0 is absent, so the indexer throws
                // KeyNotFoundException and the row is logged and dropped.
                try
                {
                    m_AnimationEffects[id].Add(item);
                }
                catch (Exception e)
                {
                    Logger.LogError(e.ToString());
                }
            }

            return true;
        }

        public List<AnimationEffectItem> GetAnimationEffect(int id)
        {
            List<AnimationEffectItem> item = null;
            if (m_AnimationEffects.TryGetValue(id, out item))
            {
                return item;
            }
            return null;
        }

        /// <summary>
        /// Reads a single trailing digit after an underscore as the count, so "Audio/hit_3" gives
        /// 3. "Audio/hit_12" and an empty name both give 1, and a name ending in "_0" gives 0.
        /// </summary>
        private int GetAudioCount(string name)
        {
            int count = 1;
            if (name.Length > 2)
            {
                char ch = name[name.Length - 1];
                char spilt = name[name.Length - 2];
                count = Char.IsNumber(ch) && spilt == '_' ? ch - '0' : 1;
            }
            return count;
        }
    }
}
