/*
 * Drives a boss health panel in the battle UI and holds rim-lighting shader presets. RimConfig
 * pushes one preset's color, scale and power onto the materials of an object's direct children.
 * BossHP binds to one unit through Init, which finds the panel's widgets by path under the battle
 * transform. A static CurUnit shared by every instance lets only one unit own the panel at a time,
 * and a boss is never displaced. Update must be called repeatedly: on each timer tick it redraws
 * the segmented HP bars and a three-stage tolerance gauge with a timed refill, and UnInit hides
 * the panel.
 */
using UnityEngine;
using GameCore;

namespace BRAVANIA
{
    /// <summary>
    /// Rim-lighting parameters for a shader; the static fields are ready-made presets passed to
    /// ModifyRim.
    /// </summary>
    public struct RimConfig
    {
        public Vector4 RimColor;
        public float RimScale;
        public float RimPower;

        public static RimConfig Default = new RimConfig { RimColor = Vector4.zero, RimScale = 5f, RimPower = 0.5f };
        public static RimConfig Present = new RimConfig { RimColor = new Vector4(1f, 1f, 1f, 0f), RimScale = 1.5f, RimPower = 2.5f };
        public static RimConfig Weapon = new RimConfig { RimColor = new Vector4(0.318f, 0.521f, 0.647f, 0f), RimScale = 1.7f, RimPower = 0.5f };
        public static RimConfig Hurt = new RimConfig { RimColor = new Vector4(1f, 0f, 0f, 0f), RimScale = 5f, RimPower = 0.5f };
        public static RimConfig ELite = new RimConfig { RimColor = new Vector4(0.027f, 0.667f, 0.925f, 0f), RimScale = 5f, RimPower = 3f };
        public static RimConfig Boss = new RimConfig { RimColor = new Vector4(0.275f, 0.094f, 0.816f, 0f), RimScale = 5f, RimPower = 3f };

        /// <summary>
        /// Visits only the direct children of rObj, not rObj itself or deeper descendants. Each of
        /// the three properties is set only if the child's material declares it, so materials with
        /// other shaders are left untouched.
        /// </summary>
        public static void ModifyRim(GameObject rObj, RimConfig config)
        {
            for (int i = 0; i < rObj.transform.childCount; i++)
            {
                Transform child = rObj.transform.GetChild(i);
                if (child.gameObject.renderer != null && child.gameObject.renderer.material != null)
                {
                    Material mat = child.gameObject.renderer.material;
                    if (mat.HasProperty("_RimColor"))
                    {
                        mat.SetVector("_RimColor", config.RimColor);
                    }
                    if (mat.HasProperty("_RimScale"))
                    {
                        mat.SetFloat("_RimScale", config.RimScale);
                    }
                    if (mat.HasProperty("_RimPower"))
                    {
                        mat.SetFloat("_RimPower", config.RimPower);
                    }
                }
            }
        }
    }

    public class BossHP
    {
        /// <summary>
        /// One color per HP segment, indexed by segment number minus one; Init clamps the segment
        /// count to 1..10 to match these ten entries.
        /// </summary>
        public static Color[] Colors = new Color[]
        {
            new Color(1f, 0.13333334f, 0.13333334f, 1f),
            new Color(1f, 0.65882355f, 0.043137256f, 1f),
            new Color(1f, 0.21960784f, 0.62352943f, 1f),
            new Color(0.03137255f, 0.6392157f, 1f, 1f),
            new Color(1f, 0f, 0.03137255f, 1f),
            new Color(0.5529412f, 1f, 0.29411766f, 1f),
            new Color(0.9607843f, 0.25882354f, 1f, 1f),
            new Color(0f, 0.9137255f, 1f, 1f),
            new Color(0f, 1f, 0.67058825f, 1f),
            new Color(0.9019608f, 1f, 0f, 1f),
        };
        /// <summary>
        /// Highest tolerance segment, the stage at which the second gauge node is shown as full.
        /// </summary>
        public static int MaxMPSeg = 3;

        private GameObject m_root;
        private GameObject m_hp0;
        private GameObject m_hp1;
        private GameObject m_hpText;
        private GameObject m_hpSegNum;
        private GameObject m_mp1;
        private GameObject m_mpFg1;
        private GameObject m_mpFx1;
        private GameObject m_mpNode2;
        private GameObject m_mp2;
        private GameObject m_mpFx2;
        private GameObject m_mp3;
        private GameObject m_head;
        private GameObject m_name;
        private CasterSliderUI m_casterSlider;

        /// <summary>
        /// Number of equal HP slices the bar is drawn in; set from the unit's data in Init.
        /// </summary>
        private int m_segNum = 1;
        /// <summary>
        /// Seconds the tolerance gauge takes to refill after it empties; Init replaces it when the
        /// unit gives its own time.
        /// </summary>
        private float m_recoveryMPTime = CurHeroUI.RecoveryMP;
        /// <summary>
        /// Time.time at which the current refill ends; 0 or any past time means no refill is
        /// running.
        /// </summary>
        private float m_recoveryMP = 0;

        private CUnit m_unit = null;
        /// <summary>
        /// Shared by all instances, so at most one unit owns the panel at once; Init reads it to
        /// decide whether it may take over.
        /// </summary>
        public static CUnit CurUnit = null;
        private core.unit.IAttributes m_attr = null;
        private PveUITimer m_refreshTimer;

        /// <summary>
        /// Returns false and changes nothing if a boss already owns the panel. Any other current
        /// owner has its panel released through its Role first, so a new unit always replaces a
        /// non-boss one.
        /// </summary>
        public bool Init(CUnit unit, Transform battle)
        {
            if (CurUnit != null && CurUnit.NpcType == ENpcType.ENT_BOSS)
            {
                return false;
            }

            if (CurUnit != null)
            {
                Role clientRole = CurUnit.ClientRole as Role;
                if (clientRole != null)
                {
                    clientRole.BossHP.UnInit();
                    clientRole.BossHP = null;
                }
            }

            CurUnit = unit;
            m_unit = unit;
            m_attr = m_unit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;

            // Example: HPSegNum 0 becomes 1 and 12 becomes 10, keeping every Colors index in range
            // for HP within the maximum.
            m_segNum = Mathf.Min(10, Mathf.Max(1, m_unit.RoleItem.HPSegNum));

            if (unit.RoleItem.ToleranceRecoveryTime > 0)
            {
                // The unit's time is in milliseconds; 2500 becomes 2.5 seconds.
                m_recoveryMPTime = unit.RoleItem.ToleranceRecoveryTime / 1000f;
            }

            GameObject pr = battle.Find("AP_Boss_PR").gameObject;
            pr.SetActive(true);
            m_root = battle.Find("AP_Boss_PR/Boss_PR").gameObject;
            m_root.SetActive(true);

            m_hp0 = m_root.transform.Find("Boss_HP/PR01/pr_f").gameObject;
            m_hp1 = m_root.transform.Find("Boss_HP/PR02/pr_f").gameObject;
            m_hpText = m_root.transform.Find("Boss_HP/Number").gameObject;
            m_hpSegNum = m_root.transform.Find("Boss_HP/Number/Seg").gameObject;
            m_mp1 = m_root.transform.Find("Boss_DP/PR01/pr_bg").gameObject;
            m_mpFg1 = m_root.transform.Find("Boss_DP/PR01/pr_f").gameObject;
            m_mpFx1 = m_root.transform.Find("Boss_DP/PR01/FX").gameObject;
            m_mpNode2 = m_root.transform.Find("Boss_DP/PR02").gameObject;
            m_mp2 = m_root.transform.Find("Boss_DP/PR02/pr_bg").gameObject;
            m_mpFx2 = m_root.transform.Find("Boss_DP/PR02/FX").gameObject;
            m_mp3 = m_root.transform.Find("Boss_DP/PR03/pr_bg").gameObject;
            m_head = m_root.transform.Find("Hero_Head").gameObject;
            m_name = m_root.transform.Find("Boss_Name").gameObject;
            // The slider starts hidden and is shown only by SetPercentCaster while a cast is in
            // progress.
            m_casterSlider = default(CasterSliderUI);
            m_casterSlider.Root = m_root.transform.Find("Boss_Skill_Loding").gameObject;
            m_casterSlider.PR = m_casterSlider.Root.transform.Find("PR01/pr_bg").gameObject;
            m_casterSlider.Root.SetActive(false);

            Client.UIProxy.SetLabelText(m_name, m_unit.RoleItem.Name);

            // The Lua function fills the head widget and may return the created object; its first
            // result is used below only for monster-type units.
            LuaInterface.LuaFunction luaFunc = LuaScriptMgr.Instance.GetLuaFunction("gSetHeroInfo2");
            HeroInfo heroInfo = new HeroInfo();
            heroInfo.m_dwTemplateID = m_unit.RoleItem.ID;
            heroInfo.m_wLevel = (ushort)m_attr[EAttribute.ATTR_LEVEL];
            heroInfo.m_wStarLevel = m_unit.RoleItem.StarLevel;
            object[] args = luaFunc.Call(m_head, heroInfo, false);
            if (args.Length > 0 && m_unit.RoleItem.nHeroType == EHeroType.Monster)
            {
                GameObject go = args[0] as GameObject;
                GameObject HS = go.transform.Find("HS").gameObject;
                HS.SetActive(true);

                // The HS child gets an icon per hero type, or an empty sprite name for any other
                // type.
                if (m_unit.HeroType == EHeroType.Ghost)
                {
                    Client.UIProxy.SetSprite(HS, "HS_Icon01");
                }
                else if (m_unit.HeroType == EHeroType.Spirit)
                {
                    Client.UIProxy.SetSprite(HS, "HS_Icon02");
                }
                else if (m_unit.HeroType == EHeroType.Shadow)
                {
                    Client.UIProxy.SetSprite(HS, "HS_Icon03");
                }
                else
                {
                    Client.UIProxy.SetSprite(HS, string.Empty);
                }
            }

            if (unit.NpcType == ENpcType.ENT_BOSS)
            {
                // The boss entrance effect is shown once and destroyed two seconds later, so a
                // later Init finds no node and skips it.
                Transform enterTransform = battle.Find("Boss_Enter");
                if (enterTransform != null)
                {
                    enterTransform.gameObject.SetActive(true);
                    GameObject.Destroy(enterTransform.gameObject, 2f);
                }
            }

            m_refreshTimer = new PveUITimer(PVEState.UI_Refresh_Interval);

            return true;
        }

        /// <summary>
        /// Clears the static owner as well, which lets the next Init take the panel even from a
        /// boss. Update then returns early because m_unit is null.
        /// </summary>
        public void UnInit()
        {
            m_root.SetActive(false);
            m_unit = null;
            m_attr = null;
            CurUnit = null;
        }

        /// <summary>
        /// Leaving the stage releases the panel even between timer ticks; the redraw below runs
        /// only when the refresh timer fires.
        /// </summary>
        public void Update()
        {
            if (m_unit == null || m_attr == null)
            {
                return;
            }

            if (PVEState.Instance.ToLeave)
            {
                UnInit();
                return;
            }

            if (!m_refreshTimer.Update())
            {
                return;
            }

            if (m_root == null)
            {
                return;
            }

            float hp = m_attr[EAttribute.ATTR_HP];
            float maxHp = m_attr[EAttribute.ATTR_MAX_HP];

            // Example with 3 segments, hp 500 and maxHp 1200: d is 1.25, so index0 is 1 and index1
            // is 2.
            float d = hp / maxHp * m_segNum;
            int segmentIndex0 = Mathf.Max(0, Mathf.FloorToInt(d));
            int segmentIndex1 = Mathf.Max(0, Mathf.CeilToInt(d));

            // The back bar is full whenever at least one whole segment remains, or else empty.
            float t = segmentIndex0 > 0 ? 1 : 0;
            // Fraction of the partly drained segment; in the example 500 / 400 - 1 gives 0.25. At
            // exactly 800 HP it is 0, leaving only the full back bar visible.
            float t1 = hp / (maxHp / m_segNum) - segmentIndex0;

            // Back bar shows the last full segment's color and front bar the partial one; in the
            // example Colors[0] and Colors[1], with the label reading x2.
            Client.UIProxy.SetSpriteColor(m_hp0, Colors[Mathf.Max(0, segmentIndex0 - 1)]);
            Client.UIProxy.SetSpriteColor(m_hp1, Colors[Mathf.Max(0, segmentIndex1 - 1)]);
            Client.UIProxy.SetFillAmount(m_hp0, t);
            Client.UIProxy.SetFillAmount(m_hp1, t1);
            Client.UIProxy.SetLabelText(m_hpText, string.Format("{0}/{1}", CurHeroUI.NumberToString(Mathf.Max(0f, hp)), CurHeroUI.NumberToString(maxHp)));
            Client.UIProxy.SetLabelText(m_hpSegNum, string.Format("x{0}", segmentIndex1));

            // The first frame tolerance reaches the top stage (second node still inactive) fills
            // both gauges, hides their effects and cancels any refill. Later frames track progress
            // within that stage on the second gauge.
            int segment = m_attr.GetCurrentSegment(EAttribute.ATTR_TOLERANCE);
            if (segment == MaxMPSeg && !m_mpNode2.activeInHierarchy)
            {
                m_mpNode2.SetActive(true);
                Client.UIProxy.SetProgressValue(m_mp2, 1f);
                m_mpFx2.SetActive(false);
                Client.UIProxy.SetProgressValue(m_mp1, 1f);
                m_mpFx1.SetActive(false);
                m_recoveryMP = 0;
            }
            else if (segment == MaxMPSeg)
            {
                float p = m_attr.GetCurrentSegmentPercent(EAttribute.ATTR_TOLERANCE);
                m_mpFx2.SetActive(p > 0f && p < 1f);
                Client.UIProxy.SetProgressValue(m_mp2, p);
                m_recoveryMP = 0;
            }
            else if (segment < MaxMPSeg)
            {
                m_mpNode2.SetActive(false);
            }

            // The gauge needs at least three fence values, which give the widths of the lower two
            // stages.
            core.unit.SegmentalAttribute seg = m_attr.GetSegmentalAttribute(EAttribute.ATTR_TOLERANCE);
            if (seg != null && seg.Fences != null && seg.Fences.Count > 2)
            {
                // While a refill runs, the gauge shows elapsed time: with 5 seconds total and 2
                // left, p is 0.6.
                if (m_recoveryMP > Time.time)
                {
                    float p = 1f - (m_recoveryMP - Time.time) / m_recoveryMPTime;
                    p = Mathf.Max(0f, p);
                    m_mpFx1.SetActive(p > 0f && p < 1f);
                    Client.UIProxy.SetSpriteColor(m_mpFg1, CurHeroUI.MPColors[2]);
                    Client.UIProxy.SetProgressValue(m_mp1, p);
                }
                else
                {
                    // total is the width of the second stage and remainder the width of the first;
                    // mp3 marks the boundary between them on one gauge.
                    float total = (float)seg.Fences[2] - (float)seg.Fences[1];
                    float remainder = (float)seg.Fences[1] - (float)seg.Fences[0];

                    Client.UIProxy.SetProgressValue(m_mp3, remainder / (remainder + total));

                    if (segment == MaxMPSeg - 1)
                    {
                        float p = m_attr.GetCurrentSegmentPercent(EAttribute.ATTR_TOLERANCE);
                        // Places the stage progress after the first stage: remainder 30, total 70
                        // and percent 0.5 give (35 + 30) / 100 = 0.65.
                        p = ((p * total) + remainder) / (remainder + total);
                        m_mpFx1.SetActive(p > 0f && p < 1f);
                        Client.UIProxy.SetSpriteColor(m_mpFg1, CurHeroUI.MPColors[1]);
                        Client.UIProxy.SetProgressValue(m_mp1, p);
                    }
                    else if (segment < MaxMPSeg - 1)
                    {
                        float p = m_attr.GetCurrentSegmentPercent(EAttribute.ATTR_TOLERANCE);
                        // Scales progress into the first stage only: remainder 30, total 70 and
                        // percent 0.5 give 0.15.
                        p = (p * remainder) / (remainder + total);
                        m_mpFx1.SetActive(p > 0f && p < 1f);
                        Client.UIProxy.SetSpriteColor(m_mpFg1, CurHeroUI.MPColors[0]);
                        Client.UIProxy.SetProgressValue(m_mp1, p);

                        // An empty gauge starts the refill timer, which takes over drawing on the
                        // next tick until it expires.
                        if (p == 0f)
                        {
                            m_recoveryMP = m_recoveryMPTime + Time.time;
                        }
                    }
                }
            }
            else
            {
                m_mpFx1.SetActive(false);
                Client.UIProxy.SetProgressValue(m_mp1, 0f);
            }
        }

        /// <summary>
        /// Ignored once no unit is bound. The slider is visible only for values strictly between 0
        /// and 1, so 0 and 1 both hide it.
        /// </summary>
        public void SetPercentCaster(float percent)
        {
            if (m_unit != null)
            { 
                Client.UIProxy.SetProgressValue(m_casterSlider.PR, percent);
                if (percent > 0 && percent < 1f)
                {
                    m_casterSlider.Root.SetActive(true);
                }
                else
                {
                    m_casterSlider.Root.SetActive(false);
                }
            }
        }
    }
}
