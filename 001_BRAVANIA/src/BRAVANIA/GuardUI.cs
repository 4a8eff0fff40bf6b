/*
 * Shows a damage ranking on the shared top-rank panel, with the player's own rank and damage
 * sections hidden. Start polls the guard processor every second, starting after 0.1 seconds, and
 * registers the reply handler that OnDestroy removes. Each reply's name-to-damage dictionary is
 * sorted by damage, highest first, and written into the grid rows.
 */
namespace BRAVANIA
{
    using GameCore;
    using System.Collections.Generic;
    using UnityEngine;
    using OBBENOR;

    public class GuardUI : MonoBehaviour
    {
        private GameCore.CCore core;
        private GameObject m_rankGrid;

        /// <summary>
        /// Copies the pairs, which come out in key order, and then orders them by value from
        /// highest to lowest with a pairwise exchange sort. For example, {a:5, b:9, c:7} becomes b,
        /// c, a.
        /// </summary>
        private List<KeyValuePair<string, uint>> GetSorted(SortedDictionary<string, uint> dict)
        {
            List<KeyValuePair<string, uint>> list = new List<KeyValuePair<string, uint>>();
            foreach (KeyValuePair<string, uint> pair in dict)
            {
                list.Add(pair);
            }
            for (int i = 0; i < (list.Count - 1); i++)
            {
                for (int j = i + 1; j < list.Count; j++)
                {
                    if (list[i].Value < list[j].Value)
                    {
                        KeyValuePair<string, uint> pair2 = list[j];
                        list[j] = list[i];
                        list[i] = pair2;
                    }
                }
            }
            return list;
        }

        private void OnDestroy()
        {
            this.core.RemoveRpcHandlerDelegate(0x38e, new RpcHandlerDelegate(this.OnReceiveRankList));
        }

        private void OnReceiveRankList(uint rpcID, object oArg, object oRes, object oExtendRes)
        {
            GetDefendKaiFengDamageRes res = oRes as GetDefendKaiFengDamageRes;
            List<KeyValuePair<string, uint>> sorted = this.GetSorted(res.m_oDamageList);
            // Rows are hidden first and re-shown one per entry, so the grid needs at least as many
            // children as there are entries.
            Client.UIProxy.SetAllChildrenVisible(this.m_rankGrid, false);
            for (int i = 0; i < sorted.Count; i++)
            {
                GameObject go = this.m_rankGrid.transform.GetChild(i).gameObject;
                go.name = string.Format("{0}", i).PadLeft(2, '0');
                KeyValuePair<string, uint> pair = sorted[i];
                Client.UIProxy.SetLabelText(go.transform.FindChild("Name").gameObject, string.Empty + (i + 1) + "." + pair.Key);
                Client.UIProxy.SetLabelText(go.transform.FindChild("Number").gameObject, pair.Value.ToString());
                go.SetActive(true);
            }
            Client.UIProxy.GridRepositionNow(this.m_rankGrid);
        }

        private void RequestDamageRank()
        {
            this.core.GuardProcessor.RequestDamageRankList();
        }

        private void Start()
        {
            this.core = CoreProxy.GetGameCore();
            GameObject obj2 = Client.UIProxy.AttachtUI("UI/Guild/Boss/UI_Guild_Boss_TopRank", base.transform.gameObject);
            obj2.transform.FindChild("Hurt").gameObject.SetActive(false);
            obj2.transform.FindChild("Ranking").gameObject.SetActive(false);
            this.m_rankGrid = obj2.transform.FindChild("Hurt_Ranking/Grid").gameObject;
            this.core.AddRpcHandlerDelegate(0x38e, new RpcHandlerDelegate(this.OnReceiveRankList));
            base.InvokeRepeating("RequestDamageRank", 0.1f, 1f);
        }
    }
}
