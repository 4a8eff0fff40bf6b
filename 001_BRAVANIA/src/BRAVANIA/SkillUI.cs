using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The widgets of one skill slot of the battle UI.
    /// </summary>
    public struct SkillUI
    {
        public GameObject SkillButton;
        public GameObject SkillIcon;
        public GameObject SkillPlus;
        public GameObject SkillPower;
        public GameObject SkillMask;
        public GameObject SkillFx;
        public GameObject SkillType;
        public GameObject SkillDesc;
        public GameObject SkillInfo;
        public GameObject SkillReady;
        public GameObject SkillTips;
    }
}
