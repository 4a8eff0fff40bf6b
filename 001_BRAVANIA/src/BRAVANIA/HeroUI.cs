/*
 * Holds one hero portrait in the battle UI together with the unit and attributes it stands for.
 * CurHeroUI and OtherHeroUI read Unit, Attr and LeaveFlag from it each frame, and call GreyHead
 * and TransparentHead to show death and cooldown. Init builds the portrait through a Lua function;
 * BeginMove and EndMove reparent the portrait and place it.
 */
using LuaInterface;
using UnityEngine;
using core.unit;

namespace BRAVANIA
{
	/// <summary>
	/// 战斗界面英雄UI
	/// </summary>
	public class HeroUI 
    {
		public GameObject Head;
		
        GameObject m_headAttach;
        Transform m_headImage;

		public Vector3 TargetPos;
		public Vector3 StartPos;

		public HeroInfo HeroInfo;
		public GameCore.CUnit Unit;
		public IAttributes Attr;

		public bool m_isGrey;

		public bool LeaveFlag;

		//激活英雄头像
		public  void Init(HeroInfo heroInfo, GameCore.CUnit unit, Transform parent, LuaFunction gSetHeroInfo)
        {
			this.HeroInfo = heroInfo;
			Unit = unit;
			Attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;

            m_headAttach = parent.gameObject;
			TransparentHead(false);
			bool bFixedDef = !PVEState.Instance.IsOnlineCampaign() && !PVEState.Instance.IsShenDiaoMap();
            // The Lua setter returns the created portrait as its first value; its HH child is the
            // image that is later greyed or flipped.
            object[] retObj1 = gSetHeroInfo.Call(m_headAttach, this.HeroInfo, false, true, bFixedDef);
			Head = retObj1[0] as GameObject;
            m_headImage = Head.transform.Find("HH");

			m_isGrey = false;

			LeaveFlag = false;
		}

		//头像开始动
		public void BeginMove(Transform parent, Vector3 targetPos)
		{
			// Rebuilds the head's position in the new parent's space: it adds local offsets up two
			// ancestors and subtracts the new parent's own two. The result holds only if those
			// transforms share one base and carry no rotation or scale.
			Vector3 pos0 = Head.transform.localPosition + Head.transform.parent.localPosition + Head.transform.parent.parent.localPosition - parent.parent.localPosition - parent.localPosition;
			Head.transform.parent = parent;
			Head.transform.localPosition = pos0;
			Head.transform.localScale = Vector3.one;
			TargetPos = targetPos;

			StartPos = pos0;
		}

		//头像到位置
		public void EndMove()
		{
			StartPos = TargetPos;
			Head.transform.localPosition = TargetPos;
			Head.transform.localScale = Vector3.one;
		}

        public void GreyHead(bool setGrey)
        {
            // Acts only on a change, and every change resets the head to full opacity.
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
            Client.UIProxy.SetWidgetAlpha(m_headAttach, enable? 0.7f : 1.0f);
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
