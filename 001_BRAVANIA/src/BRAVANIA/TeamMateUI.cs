/*
 * Shows a teammate's portrait, name and HP bar in the battle UI. Init may be called again on the
 * same object to bind another unit. Only the first call looks up the widgets; every call refreshes
 * the unit, attributes, portrait and name. Update takes no argument and works from the stored Unit
 * and Attr, greying the portrait with the same GreyHead and TransparentHead logic as HeroUI.
 */
using LuaInterface;
using UnityEngine;
using core.unit;

namespace BRAVANIA
{
    /// <summary>
    /// 检视 - 战斗界面对队友信息的控制
    /// </summary>
    public class TeamMateUI
    {
        public GameObject Head;

        public HeroInfo HeroInfo;
        public GameCore.CUnit Unit;
        public IAttributes Attr;

        /// <summary>
        /// True until the first Init finishes; it guards the one-time widget lookups and the
        /// portrait flip.
        /// </summary>
        bool m_isFirstInit = true;
        GameObject m_UIHP;
        GameObject m_UIName;

        GameObject m_headAttach;
        Transform m_headImage;

        public bool m_isGrey;

        /// <summary>
        /// 激活队友头像
        /// </summary>
        public void Init(GameCore.CUnit unit, Transform root, LuaFunction gSetHeroInfo)
        {
            if (m_isFirstInit)
            {
                m_UIHP = root.Find("Hero_HP/PR/pr_f").gameObject;
                m_UIName = root.Find("Name").gameObject;
                m_headAttach = root.Find("Hero_Head").gameObject;      
            }

            this.HeroInfo = unit.HeroInfo;
            Unit = unit;
            Attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;

            TransparentHead(false);
            // The last argument is always true here, whereas HeroUI derives it from the map type.
            object[] retObj1 = gSetHeroInfo.Call(m_headAttach, this.HeroInfo, false, true, true);
            Head = retObj1[0] as GameObject;
            m_headImage = Head.transform.Find("HH");

            // The name is set on every Init, so a later Init shows the new unit's name. The portrait
            // is flipped only on the first Init: SetHeroInfo reuses the same head, which stays flipped.
            Client.UIProxy.SetLabelText(m_UIName, unit.AccountName);
            if (m_isFirstInit)
            {
                FlipHorizontal();
            }
            m_isFirstInit = false;
        }

        public void Update()
        {
            if (Unit == null)
            {
                return;
            }


            // Unlike the hero panels, any unit without a scene counts as gone, with no leave flag
            // needed; only true death zeroes the HP bar.
            bool dead = Attr.IsDead || Unit.Scene == null;
            GreyHead(dead);
            if (Attr.IsDead)
            {
                Client.UIProxy.SetFillAmount(m_UIHP, 0);
                return;
            }
            if (dead)
            {
                return;
            }


            float hp = Attr[EAttribute.ATTR_HP];
            float hpMax = Attr[EAttribute.ATTR_MAX_HP];
            Client.UIProxy.SetFillAmount(m_UIHP, hp / hpMax);
        }

        public void GreyHead(bool setGrey)
        {
            // Only a change has effect, and each change resets the portrait to full opacity.
            if (m_isGrey != setGrey)
            {
                m_isGrey = setGrey;
                if (m_headImage != null)
                {
                    Client.UIProxy.SetTextureGrey(m_headImage.gameObject, setGrey);
                }
                TransparentHead(false);
            }
        }

        public void TransparentHead(bool enable)
        {
            Client.UIProxy.SetWidgetAlpha(m_headAttach, enable ? 0.7f : 1.0f);
        }

        public void FlipHorizontal()
        {
            if (m_headImage != null)
            {
                Client.UIProxy.FlipTextureHorizontal(m_headImage.gameObject);
            }
        }
    }
}
