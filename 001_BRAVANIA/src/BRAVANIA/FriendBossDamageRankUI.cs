/*
 * Shows a friend-boss damage ranking that polls the server on a timer. Awake builds the panel
 * hidden and caches the label objects of each grid row. Start begins polling every RequestRate
 * seconds and registers the reply handler, which OnDestroy removes. The first reply makes the
 * panel visible, and each reply fills rows in rank order along with the player's own rank and
 * damage.
 */
using GameCore;
using UnityEngine;


namespace BRAVANIA
{
    /// <summary>
    /// 逻辑处理部分写得比较潦草，但可以简单改改应用到其他类似的场景。之所以写得比较潦草是因为根据正式游戏的逻辑没有好的架构
    /// </summary>
    public class FriendBossDamageRankUI : MonoBehaviour
    {
        const string uiPath = "UI/Guild/Boss/UI_Guild_Boss_TopRank";

        GameCore.CCore m_core;

        Transform m_root;
        bool m_showUI = false;

        /// <summary>
        /// One entry per grid child, in child order, so the number of rows shown is capped by the
        /// prefab.
        /// </summary>
        UIDamageInfo[] m_rankList;

        GameObject m_myRank;
        GameObject m_myDamage;

        struct UIDamageInfo
        {
            public GameObject Name;
            public GameObject Damage;
        }

        /// <summary>
        /// Read only when Start schedules polling, so changing it later does not affect a component
        /// that has already started.
        /// </summary>
        public static float RequestRate = 2;

        #region Client
        void Awake()
        {
            m_core = GameCore.CSingletonCore.Instance().Core;
            
            m_root = Client.UIProxy.AttachtUI(uiPath).transform;
            m_root.transform.localPosition = new Vector3(700, 325, 0);
            m_root.gameObject.SetActive(m_showUI);

            var gameObjectGrid = m_root.Find("Hurt_Ranking/Grid");
            m_rankList = new UIDamageInfo[gameObjectGrid.childCount];
            for (int i = 0; i < m_rankList.Length; ++i)
            {
                var info = new UIDamageInfo();
                var child = gameObjectGrid.GetChild(i);
                info.Name = child.Find("Name").gameObject;
                info.Damage = child.Find("Number").gameObject;
                m_rankList[i] = info;
            }

            m_myRank = m_root.Find("Ranking/Number").gameObject;
            m_myDamage = m_root.Find("Hurt/Number").gameObject;
        }

        void Start()
        {
            InvokeRepeating("RequestDamageRank", RequestRate, RequestRate);
            m_core.AddRpcHandlerDelegate(1274u, HandleGetSummonBossTopDamage);

        }

        void OnDestroy()
        {
            m_core.RemoveRpcHandlerDelegate(1274u, HandleGetSummonBossTopDamage);
        }
        #endregion

        #region Core

        void RequestDamageRank()
        {
            m_core.CallRpc(1274u, new GetSummonBossTopDamageArg(), false);
        }

        void HandleGetSummonBossTopDamage(uint rpcID, object oArg, object oRes, object oExtendRes)
        {
            if (!m_showUI)
            {
                m_showUI = true;
                m_root.gameObject.SetActive(m_showUI);
            }

            var res = (GetSummonBossTopDamageRes)oRes;
            // Fills only as many rows as both the reply and the grid allow; for example, 7 friends
            // and 5 rows fill 5.
            int rankCount = Mathf.Min(res.m_oFriendDamage.Count, m_rankList.Length);
            for (int i = 0; i < rankCount; ++i)
            {
                Client.UIProxy.SetLabelText(m_rankList[i].Name, string.Format("{0}. {1}", i + 1, res.m_oFriendDamage[i].m_strAccountName));
                Client.UIProxy.SetLabelText(m_rankList[i].Damage, res.m_oFriendDamage[i].m_dwDamage.ToString());
            }

            Client.UIProxy.SetLabelText(m_myRank, res.m_btRank.ToString());
            Client.UIProxy.SetLabelText(m_myDamage, res.m_dwDamage.ToString());
        }
        #endregion
    }
}
