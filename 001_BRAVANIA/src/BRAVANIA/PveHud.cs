/*
 * Counts the money and chests picked up in a battle and shows both numbers on a HUD attached
 * through Client.UIProxy.AttachtUI to the transform's Hud child. AddMoney and AddChest only change
 * a counter and set a dirty flag. UpdateHudUI rewrites both labels on its next call after a change
 * and then clears the flag. Calling Initialize again resets both counts to zero.
 */
using UnityEngine;

namespace BRAVANIA
{
    // 战斗中拾取的金币和宝箱
    public class PveHud
    {
        public PveHud()
        {

        }

        public void Initialize(Transform transform)
        {
            Transform findHudRoot = transform.Find("Hud");
            // Without a Hud child the UI fields stay null, so UpdateHudUI always returns early
            // while the counts keep growing.
            if (findHudRoot != null)
            {
                m_rootUI = Client.UIProxy.AttachtUI("UI/Battle/UI_Hud", findHudRoot.gameObject);
                m_moneyUI = m_rootUI.transform.Find("Money/Number").gameObject;
                m_chestUI = m_rootUI.transform.Find("Chest/Number").gameObject;
            }
            m_money = 0;
            m_chest = 0;
            // The flag starts set, so the first update shows 0 and 0.
            m_isDirty = true;
        }

        /// <summary>
        /// Call once per frame; the labels are rewritten only after a change.
        /// </summary>
        public void UpdateHudUI()
        {
            if (!m_isDirty || null == m_rootUI)
            {
                return;
            }
            m_isDirty = false;
            Client.UIProxy.SetLabelText(m_moneyUI, m_money.ToString());
            Client.UIProxy.SetLabelText(m_chestUI, m_chest.ToString());
        }

        public void AddMoney(int money)
        {
            m_money += money;
            m_isDirty = true;
        }

        public void AddChest(int count)
        {
            m_chest += count;
            m_isDirty = true;
        }

        private GameObject m_rootUI = null;
        private GameObject m_moneyUI = null;
        private GameObject m_chestUI = null;
        private int m_money;
        private int m_chest;
        private bool m_isDirty;
    }
}
