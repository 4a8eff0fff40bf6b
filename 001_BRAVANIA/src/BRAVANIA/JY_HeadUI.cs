/*
 * Keeps a unit's head portrait and HP bar in step with its attributes each time Update is called.
 * The portrait turns grey when the unit is dead or has left the scene, and the bar shows current
 * HP over maximum HP. The other three classes only group the GameObjects of support, rank and box
 * widgets.
 */
using UnityEngine;
using core.unit;
using GameCore;

namespace BRAVANIA
{
    public class JYHeadUI
    {
        public ulong AccountId;
        public GameCore.CUnit Unit;
        public IAttributes Attr;
        public GameObject Root;

        public GameObject Head;
        public GameObject Name;
        public GameObject HP;
        public GameObject HeadImage;

        public bool IsGrey;
        public bool LeaveFlag;

        public void Update()
        {
            if (Unit == null || Attr == null) return;

            // Grey means dead, or flagged as leaving and no longer in a scene. IsGrey caches the
            // last state, so GreyHead runs only when that state changes.
            bool isGrey = Attr.IsDead || (LeaveFlag && Unit.Scene == null);

            if (IsGrey != isGrey)
            {
                GreyHead(isGrey);
                IsGrey = isGrey;
            }

            if (Attr.IsDead)
            {
                Client.UIProxy.SetProgressValue(HP, 0);
            }

            if (isGrey) return;

            float hp = Attr[EAttribute.ATTR_HP];
            float hpMax = Attr[EAttribute.ATTR_MAX_HP];                        

            // While alive the bar is current over maximum HP; for example, 750 of 1000 fills it to
            // 0.75.
            Client.UIProxy.SetProgressValue(HP, hp / hpMax);
        }

        public void GreyHead(bool grey)
        {
            if (HeadImage != null)
            {
                Client.UIProxy.SetTextureGrey(HeadImage, grey);
            }
        }

    };

    public class JYSupport
    {
        public GameObject SupportNum;
        public GameObject NextNum;
        public GameObject Progress;
        public GameObject CDFx;
        public GameObject BuffBtn;
        public GameObject BuffTip;
    };

    public class JYRank
    {
        public GameObject Name;
        public GameObject Number;
    }

    public class JYBox
    {
        public GameObject Close;
        public GameObject Open;
    }
}
