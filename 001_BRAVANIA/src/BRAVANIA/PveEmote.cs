/*
 * Shows an emote picker in the battle HUD and exchanges chosen emotes with the ladder opponent
 * over the network. AttachPoint and TriggerPoint are set from outside. Start then builds one
 * picker entry per '|'-separated description from the string table and registers a protocol
 * handler that OnDestroy removes. Clicking an entry shows it over the player for SHOW_TIME seconds
 * and sends its index, and a received index is shown over the enemy in the same way.
 */
using GameCore;
using UnityEngine;
using OBBENOR;
using BRAVANIA.Data;

namespace BRAVANIA
{
    public class PveEmote : MonoBehaviour
    {
        /// <summary>
        /// Minimum seconds between two sent emotes.
        /// </summary>
        public static float SEND_FRE = 0.5f;
        public static float SHOW_TIME = 2f;

        GameObject m_uiRoot;
        GameObject m_uiPlayerRoot;
        GameObject m_uiPlayerEmote;
        GameObject m_uiPlayerGrid;
        GameObject m_uiPlayerBg;
        GameObject m_uiEnemyEmote;
        GameObject m_uiAp;
        GameObject m_uitp;
        string[] m_descList;
        float m_lastSendTime;
        ulong m_qwEnemyAccountID;

        /// <summary>
        /// Must be set before Start runs; if it is still null, Start builds nothing.
        /// </summary>
        public GameObject AttachPoint
        {
            get { return m_uiAp; }
            set { m_uiAp = value; }
        }

        public GameObject TriggerPoint
        {
            get { return m_uitp; }
            // Each assignment registers OnShowDescListClick on the new object, which opens and
            // closes the picker that Start builds.
            set
            {
                m_uitp = value;                
                Client.UIProxy.RegisterClickEvent(value, OnShowDescListClick);
            }
        }

        void Start()
        {
            if (m_uiAp == null)
            {
                return;
            }

            m_descList = StringTable.Instance.GetString("EMOTE_DESC").Split('|');

            // The picker supports at most 8 entries; outside 1 to 8, Start stops and no UI or
            // handler is set up.
            if (m_descList.Length == 0 || m_descList.Length > 8)
            {
                return;
            }

            m_uiRoot = Client.UIProxy.AttachtUI("UI/Battle/UI_Emote", m_uiAp);
            m_uiPlayerRoot = m_uiRoot.transform.Find("Emote_Player/SE").gameObject;            
            m_uiPlayerGrid = m_uiRoot.transform.Find("Emote_Player/SE/Grid").gameObject;
            m_uiPlayerBg = m_uiRoot.transform.Find("Emote_Player/SE/bg").gameObject;
            m_uiPlayerEmote = m_uiRoot.transform.Find("Emote_Player/Emote").gameObject;
            m_uiEnemyEmote = m_uiRoot.transform.Find("Emote_Enemy/Emote").gameObject;            
            // Background width grows by 110 per entry from a base of 30, so 4 entries give 470.
            int offset = 30;
            GameObject model_item = m_uiPlayerGrid.transform.GetChild(0).gameObject;
            for (int i = 0; i < m_descList.Length; i++ )                    
            {
                GameObject item;
                // The grid's first child is reused as entry 0 and cloned for the rest.
                if (i == 0)
                {
                    item = model_item;
                }
                else
                {
                    item = Instantiate(model_item) as GameObject;
                }

                // Naming each entry by its index is how OnEmoteClick recovers which emote was
                // clicked.
                item.name = i.ToString();
                item.transform.parent = m_uiPlayerGrid.transform;
                item.transform.localPosition = model_item.transform.localPosition;
                item.transform.localScale = model_item.transform.localScale;
                SetItem(item, m_descList[i], i);
                Client.UIProxy.RegisterClickEvent(item, OnEmoteClick);
                offset += 110;
            }
            Client.UIProxy.GridRepositionNow(m_uiPlayerGrid);
            Client.UIProxy.SetWidgetWidth(m_uiPlayerBg,offset);

            CSingletonCore.Instance().Core.AddProtocolHandlerDelegate(873u,
                OnReceiveEmote);

            // Without enemy info the account id stays 0 and SendEmote sends nothing.
            CTianTiProcessor tiantiMgr = CSingletonCore.Instance().Core.TianTiProcessor;
            if (tiantiMgr.EnemyInfo != null)
            {
                m_qwEnemyAccountID = tiantiMgr.EnemyInfo.m_qwAccountID;
            }
        }

        /// <summary>
        /// Skips removal when the core is already gone.
        /// </summary>
        void OnDestroy()
        {
            if (CSingletonCore.Instance().Core != null)
            {
                CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate(873u,
                    OnReceiveEmote);
            }
        }
        
        /// <summary>
        /// Returns false when there is no opponent or SendProtocol fails; the caller ignores the
        /// result.
        /// </summary>
        bool SendEmote(uint faceId)
        {
            if (m_qwEnemyAccountID == 0)
            {
                return false;
            }

            PtcC2GReq_ShowFace ptc = new PtcC2GReq_ShowFace();
            ptc.m_qwAccountID = m_qwEnemyAccountID;
            ptc.m_dwFaceID = faceId;
            if (!CSingletonCore.Instance().Core.SendProtocol(ptc, false))
            {
                return false;
            }

            return true;
        }

        void OnReceiveEmote(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            // Emotes that arrive while the HUD is hidden are dropped.
            if (!m_uiRoot.activeInHierarchy)
            {
                return;
            }

            PtcG2CNtf_ShowFace ptc = (oProtocol as PtcG2CNtf_ShowFace);            
            // Face ids past the local list are ignored, so both sides must share the same
            // EMOTE_DESC order.
            if (ptc.m_dwFaceID >= m_descList.Length)
            {
                return;
            }

            int index = (int)ptc.m_dwFaceID;
            string desc = m_descList[index];
            SetItem(m_uiEnemyEmote, desc, index);
            // Turning it off and on again restarts the widget's enable even when it is already
            // shown.
            m_uiEnemyEmote.SetActive(false);
            m_uiEnemyEmote.SetActive(true);
            // Cancelling first restarts the hide timer from the latest emote, so each emote stays
            // up SHOW_TIME seconds.
            CancelInvoke("HideEnemyEmote");
            Invoke("HideEnemyEmote", SHOW_TIME);
        }

        void SetItem(GameObject item, string desc, int index)
        {
            GameObject gif = item.transform.Find("Gif").gameObject;
            GameObject txt = item.transform.Find("Text").gameObject;
            Client.UIProxy.SetLabelText(txt, desc);
            // Sprite names are 1-based with two digits: index 0 uses biaoqing01 and index 7 uses
            // biaoqing08.
            Client.UIProxy.SetSprite(gif, string.Format("biaoqing{0:D2}", index+1));
        }

        void OnShowDescListClick(GameObject go)
        {
            bool act = m_uiPlayerRoot.activeInHierarchy;
            m_uiPlayerRoot.SetActive(!act);
        }

        void OnEmoteClick(GameObject go)
        {
            // The picker closes even when the send is refused.
            m_uiPlayerRoot.SetActive(false);
            //发送频繁
            if (Time.time - m_lastSendTime < SEND_FRE)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("发送表情过于频繁"), 1f);
                return;
            }

            // Only accepted clicks reset the rate limit.
            m_lastSendTime = Time.time;

            int index = int.Parse(go.name);
            string desc = m_descList[index];
            SetItem(m_uiPlayerEmote, desc, index);
            m_uiPlayerEmote.SetActive(false);
            m_uiPlayerEmote.SetActive(true);
            CancelInvoke("HidePlayerEmote");
            Invoke("HidePlayerEmote", SHOW_TIME);
            // Shown locally before sending, so the player sees it even when there is no opponent.
            SendEmote((uint)index);
        }

        void HidePlayerEmote()
        {
            m_uiPlayerEmote.SetActive(false);
        }

        void HideEnemyEmote()
        {
            m_uiEnemyEmote.SetActive(false);
        }
    }
}
