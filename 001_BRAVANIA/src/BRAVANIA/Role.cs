/*
 * Presents one game-core unit in the scene and keeps that presentation in step with the unit.
 * Awake creates the RoleMove helper, the animation player and the skill caster. Start then reads
 * the unit's type to set its layer, rim lighting, light probes, CharacterController, shadow and
 * sign effects, HUD and boss bar, and plays the entrance clip. Each frame, Update drives movement,
 * the HUD and the boss bar, and pins the loaded sign objects to the role's ground point. The core
 * sends events to HandleEvent, which turns move states into animations and RoleMove calls and
 * passes other event types to RoleSkill. Every clip goes through Present, and hit reactions play
 * three consecutive present ids (start, loop, end) while coroutines lift the model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BRAVANIA.Data;

namespace BRAVANIA {

    public class Role : MonoBehaviour
    {
        /// <summary>
        /// Subtracted from a hit-fly duration to get the time at which the lifted phase ends; for
        /// example, a 3 s fly gives an action time of 1.4 s in HitFly.
        /// </summary>
        public static readonly float FlyEndTime = 1.6f;
        /// <summary>
        /// Length of the alpha fade in FadeOut. Destroy(delay) removes the GameObject at delay plus
        /// this value, so the fade finishes first.
        /// </summary>
        public static readonly float FadeOutTime = 2f;
        /// <summary>
        /// Checked together with ResMgr.UseAbMode in Start; either one being true turns on light
        /// probes for the weapon and for every mesh child's renderer.
        /// </summary>
        public static bool ForceLightProbe = true;
        /// <summary>
        /// Gates the boss and elite sign loads in Start. Normal NPCs never get a sign from this
        /// branch.
        /// </summary>
        public static bool ShowNPCSign = true;
        /// <summary>
        /// Gates the green, yellow or red relation sign that Start loads on PVP maps.
        /// </summary>
        public static bool ShowRelationSign = true;
        /// <summary>
        /// Loaded with the same callback as the signs, so the shadow also lands in m_signList and
        /// follows GetPosition every frame.
        /// </summary>
        public static string Res_Shadow = "Fx/FX_yingzi";
        public static string Res_Sign_Boss = "Fx/Common/system/sign/FX_common_sign_boss";
        public static string Res_Sign_JY = "Fx/Common/system/sign/FX_common_sign_jy";
        public static string Res_Sign_ZY_Green = "Fx/Common/system/sign/FX_common_sign_ZY_green";
        public static string Res_Sign_ZY_Red = "Fx/Common/system/sign/FX_common_sign_ZY_red";
        public static string Res_Sign_ZY_Yellow = "Fx/Common/system/sign/FX_common_sign_ZY_yellow";

        /// <summary>
        /// Key into RoleAniTable. Start reads it once to fill m_roleAni with this role's present
        /// ids.
        /// </summary>
        public int roleAniamtion;
        public int roleID;
        public int UnitID;
        /// <summary>
        /// Must be assigned before Start runs. Start reads its unit and NPC type, its Attribute and
        /// BoundingBox components, and its hero info.
        /// </summary>
        public GameCore.CUnit CoreUnit;
        /// <summary>
        /// MoveID of the most recent move event. SetPosition passes it back to the core with each
        /// position write.
        /// </summary>
        private uint m_dwCurMoveID;

        /// <summary>
        /// Created in Awake and ticked from both Update and FixedUpdate, so movement state exists
        /// before Start runs.
        /// </summary>
        public RoleMove Move;

        public GameObject Model;
        public GameObject ShadowProjecter;
        public RoleHud HUD;
        public BossHP BossHP;
        public core.unit.IAttributes RoleAttribute;
        public RoleSkill RoleSkillCaster;

        private AnimationPlayer m_aniPlayer;
        /// <summary>
        /// Filled in Start. Present and every animation helper read ids from it, so they rely on
        /// Start having got past its early return.
        /// </summary>
        private RoleAniItem m_roleAni;

        /// <summary>
        /// Holds two kinds of value: BeginBuffPresent stores a present id here, and
        /// AttributeChanged overwrites it with the current tolerance segment. EndBuffPresent clears
        /// it only when the id it is given matches.
        /// </summary>
        private int m_curBuffAni;
        /// <summary>
        /// Clip name of the first effect entry of the idle present. It stays empty when that entry
        /// list is null or empty.
        /// </summary>
        private string m_defaultAni = string.Empty;
        private string m_buffAniName = string.Empty;
        /// <summary>
        /// Blend time for buff clips. EndBuffPresent puts back this same 0.3 default.
        /// </summary>
        private float m_buffAniBlend = 0.3f;

        /// <summary>
        /// FadeOut puts this shader on every material so that the alpha it writes to _Color takes
        /// effect.
        /// </summary>
        private Shader m_transparentShader;

        /// <summary>
        /// Baseline rim settings that RestoreMaterialColor goes back to. It is Default, or Present
        /// for heroes and bosses, and ShowHurtEffect only overrides it for a moment.
        /// </summary>
        private RimConfig m_rimConfig = RimConfig.Default;

        /// <summary>
        /// The first child renderer that has a material. IsVisible reports its visibility.
        /// </summary>
        private Renderer m_roleRender;
        /// <summary>
        /// Reading renderer.material gives a per-renderer material instance, so rim and fade edits
        /// here do not change other roles that share the asset.
        /// </summary>
        private List<Material> m_materials = new List<Material>();

        /// <summary>
        /// Added in Start. Its radius comes from the core unit's BoundingBox component.
        /// </summary>
        private CharacterController m_controller;

        /// <summary>
        /// The Model's "Reference" child. It is looked up only for heroes and boss, elite or normal
        /// NPCs, and stays null for every other unit.
        /// </summary>
        private Transform m_reference;
        /// <summary>
        /// Filled asynchronously as shadow and sign loads finish. Entries are moved every Update,
        /// shown or hidden along with the role, and destroyed in OnDestroy.
        /// </summary>
        private List<GameObject> m_signList = new List<GameObject>();
        /// <summary>
        /// Loop condition of UpdateCastingProgress. The casting end, cancel and interrupt handlers
        /// clear it, and the coroutine then exits on its next frame.
        /// </summary>
        private bool m_showCasterSlider;
        /// <summary>
        /// Copied from the NoCrash flag of the last start-move event that did not teleport.
        /// </summary>
        public bool m_bNoCrashInWalk;

        /// <summary>
        /// Null before Start and for unit types that never look up the Reference child.
        /// </summary>
        public Transform REF
        {
            get { return m_reference; } 
        }


        void Awake()
		{
            // Unity runs Awake before Start and before any Update, so Move, the animation player
            // and RoleSkill exist by the time Update and the core's events use them.
            Move = new RoleMove(this);
            m_aniPlayer = this.gameObject.AddComponent<AnimationPlayer>();
            RoleSkillCaster = this.gameObject.AddComponent<RoleSkill>();
		}

        // Use this for initialization
        void Start()
        {
            // Without a legacy Animation component all setup is skipped, except for PVP objects.
            // In that case m_roleAni, the HUD and the controller stay unset, and UnityHasInit is
            // never set.
            if (Model.animation == null && CoreUnit.NpcType != ENpcType.ENpcType_PVPObj)
                return;

            m_roleAni = RoleAniTable.Instance.GetRoleAni(roleAniamtion);

            // Only the first entry of the idle effect list is used. A null or empty list leaves
            // m_defaultAni empty.
            List<AnimationEffectItem> aniEffectItemList = AnimationEffectTable.Instance.GetAnimationEffect(m_roleAni.Idle);
            if (aniEffectItemList != null && aniEffectItemList.Count > 0)
            {
                AnimationEffectItem aniEffectItem = aniEffectItemList[0];
                m_defaultAni = aniEffectItem.Clip;
            }

            // Normal and elite NPCs play their animation audio at 0.7 volume; every other role
            // keeps the player's default.
            if (CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC)
            {
                m_aniPlayer.AudioVolume = 0.7f;
            }
            
            RoleAttribute = CoreUnit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;

            // Heroes go on the Player layer and NPCs on the Monster layer. Any other unit type
            // keeps layer 0. The same value is also applied to each mesh child below.
            int layer = 0;
            if (CoreUnit.UnitType == EUnitType.EUT_HERO)
                layer = LayerMask.NameToLayer("Player");
            else if (CoreUnit.UnitType == EUnitType.EUT_NPC)
                layer = LayerMask.NameToLayer("Monster");
            gameObject.layer = layer;

            if (ResMgr.UseAbMode || ForceLightProbe)
            {
                // 当主角是法师并使用LightProbe的时候，给法杖开启useLightProbe。
                if (CoreUnit.HeroInfo != null && !CoreUnit.HeroInfo.m_bHideWeapon && CoreUnit.HeroInfo.m_dwWeaponID != 0)
                {
                    // For a hero with a visible weapon, the first child of the Spine1 bone is
                    // taken to be the weapon object and gets light probes.
                    Transform trans = Model.transform.Find("Reference/Hips/Spine/Spine1");
                    Transform obj = trans.GetChild(0);
                    if (obj != null)
                    {
                        RoleLoader.Instance.EnableLightProbe(obj.gameObject, true);
                    }
                }
			}

            // Only direct children of Model are scanned. Renderers nested deeper are not
            // recolored, faded, or counted for visibility.
            m_materials.Clear();
            for (int i = 0; i < Model.transform.childCount; ++i)
            {
                Transform meshChild = Model.transform.GetChild(i);
                if (meshChild.gameObject.renderer != null && meshChild.gameObject.renderer.material != null)
                {
                    if (ResMgr.UseAbMode || ForceLightProbe)
                    {
                        meshChild.gameObject.renderer.useLightProbes = true;
					}
                    m_materials.Add(meshChild.gameObject.renderer.material);

                    // Only the first qualifying renderer is kept, so IsVisible depends on that
                    // child alone.
                    if (null == m_roleRender)
                    {
                        m_roleRender = meshChild.gameObject.renderer;
                    }

                    meshChild.gameObject.layer = layer;
                }
            }
            m_transparentShader = Shader.Find("Transparent/Diffuse");
            // Heroes get Present rim settings here. Bosses are switched to Present further down
            // when their sign loads are queued.
            m_rimConfig = RimConfig.Default;

            if (CoreUnit.UnitType == EUnitType.EUT_HERO)
            {
                m_rimConfig = RimConfig.Present;
            }

            // Added at runtime, so the prefab does not need its own controller. The radius is
            // copied from the core bounding box.
            m_controller = gameObject.AddComponent<CharacterController>();
            core.unit.BoundingBox bb = CoreUnit.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
            m_controller.radius = bb.Radius;

            // The same four unit kinds get the Reference lookup, the shadow and, further down, a
            // HUD. Other NPC types get none of these.
            if (CoreUnit.UnitType == EUnitType.EUT_HERO || CoreUnit.NpcType == ENpcType.ENT_BOSS || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC || CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC)
            {
                m_reference = Model.transform.Find("Reference");
                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Shadow, OnSignObjLoadCompleted);
            }
            // Bosses get the boss sign and Present rim; elites get the elite sign. Both are
            // skipped when ShowNPCSign is false.
            if (CoreUnit.NpcType == ENpcType.ENT_BOSS || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC || CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC)
            {
                if (ShowNPCSign)
                {
                    if (CoreUnit.NpcType == ENpcType.ENT_BOSS)
                    {
                        ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_Boss, OnSignObjLoadCompleted);
                        m_rimConfig = RimConfig.Present;
                    }
                    else if (CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC)
                    {
                        ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_JY, OnSignObjLoadCompleted);
                    }                    
                }
            }
            // On an operate map, only the role that is the account's current hero gets the green
            // sign.
            if (PVEState.Instance.IsOperateMap())
            {
                GameCore.CUnit hero = CoreProxy.GetGameCore().Account.CurHero;
                if (hero == CoreUnit)
                {
                    ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_ZY_Green, OnSignObjLoadCompleted);
                }
            }
            // Relation signs appear on PVP maps except the listed map types. The unit's original
            // relation to the current hero picks the sign: amicable is green, neutral yellow,
            // opposite red. Any other relation loads nothing.
            if (ShowRelationSign && PVEState.Instance.IsPVPMap() && 
                PVEState.Instance.CurrentMapCfg.MapType != EMapType.EMAPTYPE_TOLLGATE &&
                PVEState.Instance.CurrentMapCfg.MapType != EMapType.EMAPTYPE_ENDURANCE &&
                PVEState.Instance.CurrentMapCfg.MapType != EMapType.EMAPTYPE_ECUMENICAL &&
                PVEState.Instance.CurrentMapCfg.MapType != EMapType.EMAPTYPE_TOWER &&
                PVEState.Instance.CurrentMapCfg.MapType != EMapType.EMAPTYPE_BLOOD_CRYSTAL)

            {
                GameCore.CUnit hero = CoreProxy.GetGameCore().Account.CurHero;
                if (hero != null)
                {
                    if (CoreUnit.UnitType == EUnitType.EUT_HERO || CoreUnit.NpcType == ENpcType.ENT_BOSS || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC || CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC)
                    {
                        EBattleRelation relation = hero.GetOriginalRelation(CoreUnit);
                        switch (relation)
                        {
                            case EBattleRelation.BATTLE_RELATION_AMICABLE:
                                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_ZY_Green, OnSignObjLoadCompleted);
                                break;
                            case EBattleRelation.BATTLE_RELATION_NEUTRAL:
                                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_ZY_Yellow, OnSignObjLoadCompleted);
                                break;
                            case EBattleRelation.BATTLE_RELATION_OPPOSITE:
                                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_ZY_Red, OnSignObjLoadCompleted);
                                break;
                        }
                    }
                }
            }
            

            if (CoreUnit.UnitType == EUnitType.EUT_HERO || CoreUnit.NpcType == ENpcType.ENT_BOSS || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC || CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC)
            {
                // Same unit kinds as the shadow branch. Every later HUD use checks for null
                // because the other kinds have none.
                HUD = new RoleHud(this);
            }
            if (CoreUnit.NpcType == ENpcType.ENT_BOSS || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC)
            {
                // Bosses and elites get a boss bar under the battle UI. If Init fails the bar is
                // dropped, and all later uses skip it.
                BossHP = new BossHP();
                if (!BossHP.Init(CoreUnit, PVEState.Instance.BattleUI.transform))
                    BossHP = null;
            }

            // Applies the baseline rim, flags the core unit as initialised, and then plays the
            // entrance through Born. Born needs m_roleAni and the HUD, which are set above.
            RestoreMaterialColor();
            CoreUnit.UnityHasInit = true;
            Born();

        }

        // Update is called once per frame
        void Update()
        {
            // Movement runs first, so the HUD, the boss bar and the sign positions this frame
            // follow the role's updated transform.
            Move.Update();

            if (HUD != null)
                HUD.Update();

            if (BossHP != null)
                BossHP.Update();

            UpdateSignObj();
        }

        // fix rush not stop
        void FixedUpdate()
        {
            // Physics-step part of movement, alongside the per-frame Move.Update.
            Move.FixedUpdate();
        }

        void OnDisable()
        {
            // Disabling the role stops its coroutines and pending invokes (hit presents, shakes,
            // fades, delayed Show or Hide) and recentres the model.
            Clear();
        }

		void OnDestroy()
		{
			// Sign objects are separate scene objects, so they are destroyed explicitly here and
			// do not outlive the role.
			if (HUD != null)
			{
				HUD.UnInit();
				HUD = null;
			}
            DestroySignObj();
		}

        /// <summary>
        /// 调用此接口前，必须保证Role是Active的。
        /// </summary>
        public void Destroy(float delay = 0)
        {
            // With a delay, FadeOut waits out the delay and then fades over FadeOutTime, and the
            // object is destroyed after both. For example, delay 1 fades from 1 s to 3 s and
            // destroys at 3 s. Signs, the HUD and the boss bar are released at once either way.
            if (delay > 0)
            {
                StartCoroutine(FadeOut(delay));
                Destroy(gameObject, delay + FadeOutTime);
            }
            else
            {
                Destroy(gameObject);
            }
            ShowSignObj(false);
            if (HUD != null)
            {
                HUD.UnInit();
                HUD = null;
            }
            if (BossHP != null)
            {
                BossHP.UnInit();
                BossHP = null;
            }
        }

        public void Clear()
        {
            // Stops every coroutine and Invoke on this component. The skill-move counter is zeroed
            // without an unlock call, the baseline rim is reapplied, and any Shake or lift offset
            // still on the model is undone.
            StopAllCoroutines();
            CancelInvoke();
            Move.IsInSkillMove = 0;
            RestoreMaterialColor();
            if (Model != null)
                Model.transform.localPosition = Vector3.zero;
        }
         
        public void HideShadowProjecter()
        {
            if (ShadowProjecter != null)
                ShadowProjecter.SetActive(false);
        }

        public void Show()
        {
            // Only the Model's direct children are toggled, not this GameObject, so Update,
            // movement and event handling keep running while the role is hidden.
            for (int i = 0; i < Model.transform.childCount; ++i)
            {
                Transform meshChild = Model.transform.GetChild(i);
                meshChild.gameObject.SetActive(true);
            }

            ShowSignObj(true);
            
            if (HUD != null)
                HUD.Show(true);
        }

        

        public void Hide()
        {
            for (int i = 0; i < Model.transform.childCount; ++i)
            {
                Transform meshChild = Model.transform.GetChild(i);
                meshChild.gameObject.SetActive(false);
            }

            ShowSignObj(false);

            if (HUD != null)
                HUD.Show(false);
        }

        public bool IsVisible()
        {
            // Renderer.isVisible is true while any camera renders it. Without a stored renderer
            // the role counts as not visible.
            if (m_roleRender != null)
            {
                return m_roleRender.isVisible;
            }
            return false;
        }

        /// <summary>
        /// 激活/隐藏Role
        /// </summary>
        /// <param name="bActive"></param>
        public void SetRoleActive(bool bActive)
        {
            // Signs are separate objects and must be toggled here explicitly. The core unit's
            // movement is stopped in both directions.
            ShowSignObj(bActive);
            gameObject.SetActive(bActive);
            CoreProxy.StopUnitMove(CoreUnit, true);
        }

        public float GetPresentDuration(int id)
        {
            // Length in seconds of the clip behind a present id, as reported by the animation
            // player. Exit and ThreeStageHitPresent time their waits from it.
            return m_aniPlayer.GetAnimationLength(id);
        }

        public void Present(int id, bool isForceLoop = false, int layer = 1, PlayMode playMode = PlayMode.StopSameLayer, bool isPlayByRemoveSelf = false)
        {
            // Ids of zero or less stand for an unset table entry, so callers may pass table values
            // without checking them first.
            if (id <= 0)
                return;

            // Hack: 播放非death动作，如果角色已经dead则不播放新动作。
            if (!isPlayByRemoveSelf && RoleAttribute.IsDead && id != m_roleAni.Dead && id != m_roleAni.DeadFly)
                return;

            // Layer defaults to 1 with StopSameLayer. Idle uses layer 0 and Exit, Dead and similar
            // use layer 2, so layers decide which clips displace each other.
            m_aniPlayer.Play(id, isForceLoop, 1.0f, layer, playMode);
        }

        public void Born()
        {
            // Show runs through Invoke 0.01 s later, so a Clear or CancelInvoke in that window
            // keeps the mesh hidden.
            Invoke("Show", 0.01f);

            // A hero on a map with a nonzero m_wFightStartType plays no entrance here. Otherwise
            // the controlled hero plays Enter3 when awake and Enter3 is set, or Enter, and every
            // other role plays Enter2.
            if (CoreUnit.UnitType != EUnitType.EUT_HERO || PVEState.Instance.CurrentMapCfg.m_wFightStartType == 0)
            {
                if (this == UserControl.Instance.CurrentHero)
                {
                    if (CoreUnit.HeroInfo.m_bIsAwake && m_roleAni.Enter3 > 0)
                    {
                        Present(m_roleAni.Enter3);
                    }
                    else
                    {
                        Present(m_roleAni.Enter);
                    }
                }
                else
                {
                    Present(m_roleAni.Enter2);
                }
            }
        }

        public void Exit()
        {
            // Exit plays on layer 2 and stops all other clips. Hide fires 0.01 s before the clip
            // ends, so the last frame is not held on screen.
            Present(m_roleAni.Exit, false, 2, PlayMode.StopAll);
            Invoke("Hide", GetPresentDuration(m_roleAni.Exit) - 0.01f);
        }

        public void Idle()
        {
            // Idle loops on the base layer and stops everything else.
            Present(m_roleAni.Idle, true, 0, PlayMode.StopAll);
        }

        public void Run()
        {
            // Run loops on layer 1 with StopSameLayer, so a base-layer clip is not stopped.
            Present(m_roleAni.Run, true, 1);
        }

        public void Roll()
        {
            Present(m_roleAni.Roll);
        }

        public void SmallJump()
        {
            Present(m_roleAni.SmallJump);
        }

        public void Win()
        {
            Present(m_roleAni.Win);
        }

        public void DeadFly()
        {
            // Played only when the table sets a dead-fly id. Present lets this id through even
            // after death.
            if (m_roleAni.DeadFly > 0)
                Present(m_roleAni.DeadFly, false, 2, PlayMode.StopAll);
        }

        public void Dead()
        {
            // Dead plays the death clip, then Clear stops hit presents, shakes and pending
            // invokes. It also hides the HUD and asks PVEState to show drops at the role's
            // position.
            Present(m_roleAni.Dead, false, 2, PlayMode.StopAll);
            Clear();
            if (HUD != null)
                HUD.Show(false);

            PVEState.Instance.ShowDrop(this, CoreUnit.NpcType, transform.position);
        }

        //播放传进来aniID动作  
        public void PlaySomeAniByID(int aniID)
        {
            // Negative ids fall back to Idle. Zero passes through and Present ignores it. The
            // final true bypasses the dead check, so this can animate a dead unit.
            if (aniID < 0)
            {
                aniID = m_roleAni.Idle;
            }
            Present(aniID, false, 2, PlayMode.StopAll, true);
        }

        public void BeginBuffPresent(int presentId, string aniName, float blendTime)
        {
            // Plays by clip name, not by present id, and records the id and blend so
            // EndBuffPresent can tell whether its call still owns the state.
            m_curBuffAni = presentId;
            m_buffAniName = aniName;
            m_buffAniBlend = blendTime;
            m_aniPlayer.PlayAnimation(m_buffAniName, m_buffAniBlend);
        }

        public void ResumeBuffPresent()
        {

        }

        public void EndBuffPresent(int presentId)
        {
            // Fields are reset only when the ending id matches the stored one. The animation
            // itself is not stopped here.
            if (m_curBuffAni == presentId)
            {
                m_curBuffAni = 0;
                m_buffAniName = string.Empty;
                m_buffAniBlend = 0.3f;
            }
        }

        public void AttributeChanged(core.unit.AttributeChangedMessage msg)
        {
            var Attributes = msg.Attributes;

            if (msg.AttributeType == EAttribute.ATTR_HP)
            {
                // Multiplying by 1.0f forces float division; for example, 250 HP of 1000 gives
                // 0.25 to the HUD bar.
                float percentHP = msg.NewValue * 1.0f / Attributes[EAttribute.ATTR_MAX_HP];
                if (HUD != null)
                    HUD.SetPercentHP(percentHP);
            }
            else if (msg.AttributeType == EAttribute.ATTR_TOLERANCE)
            {
                // Only bosses, elites and heroes track tolerance segments.
                if (CoreUnit.NpcType == ENpcType.ENT_BOSS || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC ||
                    CoreUnit.UnitType == EUnitType.EUT_HERO)
                {

                    // An effect pops when the segment reaches 1 and the stored value was higher.
                    // For example, stored 3 and new 1 pops it, while 1 and 1 does not. The new
                    // segment is then stored for the next comparison.
                    int curStepEvent = Attributes.GetCurrentSegment(EAttribute.ATTR_TOLERANCE);
                    if (curStepEvent == 1 && m_curBuffAni > curStepEvent)
                    {
                        if (HUD != null)
                            HUD.PopFx("Fx/Common/Buff/FX_Common_pofang");
                    }
                    m_curBuffAni = curStepEvent;
                }
            }
        }

        public void BeHit()
        {
            Present(m_roleAni.Hurt);
        }

        public void HitDown(float duration, bool isNeedStop)
        {
            // The movement stop is optional. Any running hit present and lift are cancelled first,
            // so a new hit replaces the old one rather than stacking with it.
            if (isNeedStop) Move.StopMoveByHit();
     
            CancelThreeStageHitPresent();
            ThreeStageParam param = new ThreeStageParam();
            param.PresentID = m_roleAni.HitDown;
            // Action time 0 makes ThreeStageHitPresent fill the time between start and end clips
            // with the loop clip. Height 0 means the model is not lifted.
            param.ActionTime = 0;
            param.Duration = duration;
            param.Height = 0;
            StartCoroutine("ThreeStageHitPresent", param);
        }

        public void HitFly(float duration)
        {
            CancelThreeStageHitPresent();
            ThreeStageParam param = new ThreeStageParam();
            param.PresentID = m_roleAni.HitFly;
            // Action time marks the end of the lifted phase; for example, a duration of 3 with
            // FlyEndTime 1.6 gives 1.4 s.
            param.ActionTime = duration - FlyEndTime;
            param.Duration = duration;
            param.Height = 2.0f;
            StartCoroutine("ThreeStageHitPresent", param);
        }

        public void HitFloat(float duration, bool isNeedStop)
        {
            if (isNeedStop) Move.StopMoveByHit();
        
            CancelThreeStageHitPresent();
            ThreeStageParam param = new ThreeStageParam();
            param.PresentID = m_roleAni.HitFloat;
            param.ActionTime = 0;
            param.Duration = duration;
            // Action time 0 makes the lift last the duration minus the end clip length, at a
            // nominal height of 1.5.
            param.Height = 1.5f;
            StartCoroutine("ThreeStageHitPresent", param);
        }

        public void ShowHitEffect(int presentID, Vector3 dir)
        {
            // Present id 0 means no hit effect. Only the first effect entry supplies the particle
            // effect and the audio.
            if (presentID == 0)
                return;

            List<AnimationEffectItem> aniEffectItemList = AnimationEffectTable.Instance.GetAnimationEffect(presentID);
            AnimationEffectItem aniEffectItem = aniEffectItemList[0];

            if (aniEffectItem.Fx != string.Empty)
            {
                Vector3 pos = Model != null ? Model.transform.position : transform.position;
                // The spawn point is 0.5 along world forward and 0.5 up from the model, plus the
                // entry's attach offset. The particle effect faces dir unless dir is zero.
                pos = pos + Vector3.forward * 0.5f + Vector3.up * 0.5f;
                Quaternion rot = Quaternion.identity;
                if (dir != Vector3.zero)
                {
                    rot = Quaternion.LookRotation(dir, Vector3.up);          
                }
                // Entries with no positive duration get 0.5 s.
                float duration = aniEffectItem.FxDuration > 0 ? aniEffectItem.FxDuration : 0.5f;
                FxManager.Instance.Play(aniEffectItem.Fx, pos + aniEffectItem.FxAttachPointOffset, rot, Vector3.one, duration, (obj) =>
                    {
                        // The callback receives the spawned effect and mutes its audio when sound
                        // is off at spawn time.
                        if (!AudioManager.Instance.Sound)
                        {
                            AudioManager.Instance.MuteSound(obj as GameObject);
                        }
                    });
            }

            if (aniEffectItem.Audio != string.Empty && AudioManager.Instance.Sound == true)
            {
                AudioManager.Instance.Play(aniEffectItem.Audio, aniEffectItem.AudioCount, transform.audio);
            }
           
            // The first entry's camera shake wins. If it has none, the second entry's shake is
            // used when there is one.
            if (aniEffectItem.CameraShakeDuration > 0)
            {
                CameraManager.Instance.Shake(aniEffectItem.CameraShakeDuration, aniEffectItem.CameraShakeRange, aniEffectItem.CameraShakeFrequency);
            }
            else if (aniEffectItemList.Count > 1)
            {
                // fix multi-hit camera shake
                if (aniEffectItemList[1].CameraShakeDuration > 0)
                {
                    CameraManager.Instance.Shake(aniEffectItemList[1].CameraShakeDuration, aniEffectItemList[1].CameraShakeRange, aniEffectItemList[1].CameraShakeFrequency);
                }
            }
        }

        public void ShowHurtEffect()
        {
            // Cancelling the pending restore means rapid hits keep the hurt rim up until 0.2 s
            // after the last hit, not after the first.
            if (IsInvoking("RestoreMaterialColor"))
            {
                CancelInvoke("RestoreMaterialColor");
            }
            ModifyMaterailColor(RimConfig.Hurt);
            Invoke("RestoreMaterialColor", 0.2f);
        }

        public void ShowShakeEffect(Vector3 dir, float range = 0.2f, float duration = 0.2f)
        {
            // Runs as a plain coroutine, so only Clear, OnDisable or StopAllCoroutines end it
            // early.
            StartCoroutine(Shake(dir, range, duration));
        }

        /// <summary>
        /// 头顶上冒出飘字
        /// </summary>
        /// <param name="text">飘字内容</param>
        /// <param name="color">飘字颜色</param>
        public void ShowText(string text, Color color)
        {
            if (HUD != null)
                HUD.PopupText(text, color);
        }

        /// <summary>
        /// 显示飘血/怒气值/能量值
        /// </summary>
        /// <param name="value">飘血/怒气值/能量值</param>
        /// <param name="desc">飘血/怒气值/能量值/miss</param>
        public void ShowDamage(float value, string desc)
        {
            if (HUD != null)
                HUD.PopupNumeric(value, desc);
        }

        /// <summary>
        /// 显示头上图片
        /// </summary>
        /// <param name="id">图片id</param>
        public void ShowImage(int id)
        {
            // Only ids 4001 to 4015 inclusive reach the HUD. Anything else is ignored.
            if (id < 4001 || id > 4015)
                return;
            
            if (HUD != null)
                HUD.PopImage(id);
        }

        public Vector2 GetHorizontalPosition()
        {
            // World x and z become the Vector2's x and y, the form that SetPosition and the move
            // events use.
            return new Vector2(transform.position.x, transform.position.z);
        }

        public void SetPosition(Vector2 pos)
        {
            // The Vector2's y is written to the core position's Z, and the last move id goes with
            // it. The transform then snaps to the ground height at that point.
            FloatVector3 curPos = new FloatVector3();
            curPos.m_fX = pos.x;
            curPos.m_fZ = pos.y;
            CoreUnit.SetPosition(curPos, 0, m_dwCurMoveID);

            transform.position = SceneUtility.Instance.GetGroundPosition(pos.x, pos.y);
        }

        public Vector3 GetPosition()
        {
            // With a Reference bone, the bone's x and z are projected to the ground. The result
            // follows the model's horizontal offset but not its lift height.
            if (m_reference == null)
            {
                return transform.position;
            }
            else
            {
                Vector3 pos = m_reference.position;
                return SceneUtility.Instance.GetGroundPosition(pos.x, pos.z);
            }
        }

        public Transform FindTransform(string name)
        {
            // GetComponentsInChildren includes this transform itself and skips inactive children
            // by default. The first name match in traversal order is returned, or null if none
            // matches.
            Transform[] trans = GetComponentsInChildren<Transform>();

            foreach (Transform t in trans)
            {
                if (t.name == name)
                {
                    return t;
                }
            }

            return null;
        }

        public void SkillCastingBegin(uint time)
        {
            // Show caster progress slider;
            float duration = time / 1000.0f;
            // Time arrives in milliseconds; for example, 1500 gives 1.5 s. Zero starts no progress
            // display.
            if (duration > 0)
            {
                if (this == UserControl.Instance.CurrentHero)
                {
                    SkillButton sb = PVEState.Instance.GetSkillButton();
                    if (sb != null)
                        sb.SkillCastingBegin();
                }
               
                m_showCasterSlider = true;
                StartCoroutine(UpdateCastingProgress(duration));
            }
        }

        public IEnumerator UpdateCastingProgress(float duration)
        {
            float cur = 0;
            // For example, at 0.5 s into a 2 s cast the progress is 0.25. The loop ends without
            // sending 1.0 itself, so a full bar comes from the end handlers. The current hero
            // reports to its skill button; other roles report to the HUD and the boss bar.
            while (cur < duration && m_showCasterSlider)
            {
                float progress = Mathf.Min(1.0f, cur / duration);
                if (this == UserControl.Instance.CurrentHero)
                {
                    SkillButton sb = PVEState.Instance.GetSkillButton();
                    if (sb != null)
                        sb.UpdateCastingProgress(progress);
                }
                else
                {
                    if (HUD != null)
                        HUD.SetPercentCaster(progress);
                    if (BossHP != null)
                        BossHP.SetPercentCaster(progress);
                }

                cur += Time.deltaTime;
                yield return null;
            }
        }

        public void SkillCastingEnd()
        {
            // For the current hero with a skill button, the button handles the end and the method
            // returns. In every other case, the HUD and boss bar are set to full.
            m_showCasterSlider = false;
            if (this == UserControl.Instance.CurrentHero)
            {
                SkillButton sb = PVEState.Instance.GetSkillButton();
                if (sb != null)
                {
                    sb.SkillCastingEnd();
                    return;
                }
            }

            if (HUD != null)
                HUD.SetPercentCaster(1.0f);
            if (BossHP != null)
                BossHP.SetPercentCaster(1.0f);
        }

        public void SkillCastingCancelled()
        {
            // Same routing as SkillCastingEnd: the hero's skill button takes the cancel, otherwise
            // the overhead bars are filled.
            m_showCasterSlider = false;
            if (this == UserControl.Instance.CurrentHero)
            {
                SkillButton sb = PVEState.Instance.GetSkillButton();
                if (sb != null)
                {
                    sb.SkillCastingCancelled();
                    return;
                }
            }

            if (HUD != null)
                HUD.SetPercentCaster(1.0f);
            if (BossHP != null)
                BossHP.SetPercentCaster(1.0f);
        }

        public void SkillCastingInterrupted()
        {
            // Same routing again, for an interrupted cast.
            m_showCasterSlider = false;
            if (this == UserControl.Instance.CurrentHero)
            {
                SkillButton sb = PVEState.Instance.GetSkillButton();
                if (sb != null)
                {
                    sb.SkillCastingInterrupted();
                    return;
                }
            }

            if (HUD != null)
                HUD.SetPercentCaster(1.0f);
            if (BossHP != null)
                BossHP.SetPercentCaster(1.0f);
        }

        public int GetAttribute(EAttribute e)
        {
            // Returns 0 when no core unit is attached, so callers cannot tell this apart from a
            // real zero.
            if (CoreUnit == null)
                return 0;

            var Attributes = CoreUnit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
            return Attributes[e];
        }
		
		public void HandleEvent(GameCore.CEvent poEvent)
		{
			// Events arrive from the core. Move events are handled here, the listed no-op types
			// are swallowed, and anything else goes to RoleSkill.
			if (RoleSkillCaster == null)
				return;
			
			switch (poEvent.EventType) 
			{
			case GameCore.EEventType.EVENT_MOVETO:			
			{
				GameCore.CMoveToEvent moveToEvent = (GameCore.CMoveToEvent)poEvent;
				if (moveToEvent.MoveState == EMoveState.MOVE_STATE_STAND)				
				{
                    // Idle plays only when an AI manager exists, the unit is not in special status
                    // or casting, the Enter clip is not playing, and the unit is not dead.
                    if(CoreUnit.UnitAiMgr != null && !CoreUnit.UnitAiMgr.IsInSpecialStatus() && !CoreUnit.UnitAiMgr.IsCasting() && !m_aniPlayer.IsPlayAni(m_roleAni.Enter) && CoreUnit.UnitState != EUnitState.EUS_DEAD)
                    {
                        Idle();
                    }                  
				    Move.HandleStop();

                    // TickCount is in milliseconds. The core is set back to standing only if more
                    // than 100 ms have passed since m_nLockMoveTick.
                    if (System.Environment.TickCount - CoreUnit.m_nLockMoveTick > 100)
                    {
                        CoreUnit.SetMoveState(EMoveState.MOVE_STATE_STAND);
                    }

				    Move.AutoMove = false;
				}
				else if (moveToEvent.MoveState == EMoveState.MOVE_STATE_WALK)
				{
                    // During a cast the run clip is held back, but the position still moves.
                    if (!CoreUnit.UnitAiMgr.IsCasting())
                    {
					    Run();
                    }
				    Move.HandleMove(new Vector2(moveToEvent.DstPos.m_fX, moveToEvent.DstPos.m_fZ), moveToEvent.Speed);
				}
                else if (moveToEvent.MoveState == EMoveState.MOVE_STATE_SMALLJUMP)
                {
                    SmallJump();
                    Move.HandleMove(new Vector2(moveToEvent.DstPos.m_fX, moveToEvent.DstPos.m_fZ), moveToEvent.Speed);
                }
				else if (moveToEvent.MoveState == EMoveState.MOVE_STATE_CHARGE)
				{
					// The charge plays Roll and flags the move as a double-click move before
					// heading to the destination.
					Roll();
					Move.MoveByDoubleClick = true;
                    Move.HandleMove(new Vector2(moveToEvent.DstPos.m_fX, moveToEvent.DstPos.m_fZ), moveToEvent.Speed);
				}
				else if (moveToEvent.MoveState == EMoveState.MOVE_STATE_HITRUSH)
				{
				    Move.m_nHitRushStartTime = System.Environment.TickCount;
                    // The rush window ends ActionTime plus 50 ms from now; for example, 0.4 s
                    // gives 450 ms. The core is told the same end tick, and the hit-float and
                    // hit-down branches compare against it.
                    Move.m_nHitRushEndTime = System.Environment.TickCount + (int)(moveToEvent.ActionTime * 1000 + 50);
                    CoreProxy.SetJumpEndTick(CoreUnit, Move.m_nHitRushEndTime);
                    Move.m_nHitRushAddTime = (int)(moveToEvent.ActionTime * 1000 + 50);

                    Move.HandleMove(new Vector2(moveToEvent.DstPos.m_fX, moveToEvent.DstPos.m_fZ), moveToEvent.Speed);
                    Move.AutoMove = true;	
				}
                else if (moveToEvent.MoveState == EMoveState.MOVE_STATE_SKILLCHARGE)
                {
                    // Same timing as the hit rush, plus TriggerSkillMove, which holds the core's
                    // move lock for RunTime seconds.
                    StartCoroutine(TriggerSkillMove(moveToEvent.RunTime));
                    Move.m_nHitRushStartTime = System.Environment.TickCount;
                    Move.m_nHitRushEndTime = System.Environment.TickCount + (int)(moveToEvent.ActionTime * 1000 + 50);
                    CoreProxy.SetJumpEndTick(CoreUnit, Move.m_nHitRushEndTime);
                    Move.m_nHitRushAddTime = (int)(moveToEvent.ActionTime * 1000 + 50);

                    Move.HandleMove(new Vector2(moveToEvent.DstPos.m_fX, moveToEvent.DstPos.m_fZ), moveToEvent.Speed);
                    Move.AutoMove = true;
                } 
                else if (moveToEvent.MoveState == EMoveState.MOVE_STATE_HITFLY)
                {
                    StartCoroutine(TriggerSkillMove(moveToEvent.RunTime));
                    Move.m_nHitRushStartTime = System.Environment.TickCount;
                    Move.m_nHitRushEndTime = System.Environment.TickCount + (int)(moveToEvent.ActionTime * 1000 + 50);
                    CoreProxy.SetJumpEndTick(CoreUnit, Move.m_nHitRushEndTime);
                    Move.m_nHitRushAddTime = (int)(moveToEvent.ActionTime * 1000 + 50);

                    // Adds the hit-fly animation with lift over RunTime to the skill-charge
                    // timing.
                    HitFly(moveToEvent.RunTime);
                    Move.HandleMove(new Vector2(moveToEvent.DstPos.m_fX, moveToEvent.DstPos.m_fZ), moveToEvent.Speed);
                    Move.AutoMove = true;
                }
                else if (moveToEvent.MoveState == EMoveState.MOVE_STATE_HITFLOAT)
                {
                    StartCoroutine(TriggerSkillMove(moveToEvent.RunTime));
                    // Movement stops only if the previous rush window has already ended.
                    // PrepareStop follows the same check, or runs when the core is still in skill
                    // charge.
                    HitFloat(moveToEvent.RunTime, System.Environment.TickCount > Move.m_nHitRushEndTime);
                    Move.AutoMove = true;

                    if (System.Environment.TickCount > Move.m_nHitRushEndTime || CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_SKILLCHARGE)
                    {
                        Move.PrepareStop();
                    }
                }
                else if (moveToEvent.MoveState == EMoveState.MOVE_STATE_HITDOWN)
                {
                    StartCoroutine(TriggerSkillMove(moveToEvent.RunTime));
                    // Same rule as hit float, using the hit-down animation with no lift.
                    HitDown(moveToEvent.RunTime, System.Environment.TickCount > Move.m_nHitRushEndTime);
                    Move.AutoMove = true;
                    if (System.Environment.TickCount > Move.m_nHitRushEndTime || CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_SKILLCHARGE)
                    {
                        Move.PrepareStop();
                    }
                }
                else if (moveToEvent.MoveState == EMoveState.MOVE_STATE_HITBACK ||
                         moveToEvent.MoveState == EMoveState.MOVE_STATE_ROTATE)
                {
                    // Nothing to do. Script Will Deal That.
                }
                else if (moveToEvent.MoveState == EMoveState.EMoveState_HitTarget)
                {
                    Move.AutoMove = true;
                    // Moves under AutoMove without playing any clip.
                    Move.HandleMove(new Vector2(moveToEvent.DstPos.m_fX, moveToEvent.DstPos.m_fZ), moveToEvent.Speed);
                }
                else if (moveToEvent.MoveState == EMoveState.MOVE_STATE_DOUBLECLICK)
                {
                    Vector2 movePos = new Vector2(moveToEvent.DstPos.m_fX, moveToEvent.DstPos.m_fZ);
                    // The event's destination is an offset added to the current horizontal
                    // position.
                    Move.StartMoveByDoubleClick(movePos + GetHorizontalPosition(), true);
                }
	
                // Facing is applied for PVP-object NPCs, when the Enter clip is not playing, or
                // when ForceR is set. It also needs ChangeAngle and a unit that may rotate.
                if ((CoreUnit.UnitType == EUnitType.EUT_NPC && CoreUnit.NpcType == ENpcType.ENpcType_PVPObj) ||
                    !m_aniPlayer.IsPlayAni(m_roleAni.Enter) || moveToEvent.ForceR)
                {
                    if (moveToEvent.ChangeAngle && CoreUnit != null && !CoreUnit.RoleItem.NeverRotate)
                    {
                        // Joystick movement keeps the stick angle unless the state is rotate. Both
                        // the transform and the core's FaceTo get the same value.
                        if (Move.IsMoveByDir && moveToEvent.MoveState != EMoveState.MOVE_STATE_ROTATE)
                        {
                            transform.rotation = Quaternion.Euler(0, Move.JoystickAngle, 0);
                            CoreUnit.Position.FaceTo = Move.JoystickAngle;
                        }
                        else
                        {
                            transform.rotation = Quaternion.Euler(0, moveToEvent.FaceTo, 0);
                            CoreUnit.Position.FaceTo = moveToEvent.FaceTo;
                        }
                    }
                }

                // For rush, walk and skill charge, NoCrash is copied as given and so can be
                // cleared. Other states can only turn it on.
                if (moveToEvent.MoveState == EMoveState.MOVE_STATE_HITRUSH || 
                    moveToEvent.MoveState == EMoveState.MOVE_STATE_WALK || 
                    moveToEvent.MoveState == EMoveState.MOVE_STATE_SKILLCHARGE)
                {
                    Move.m_bNoCrash = moveToEvent.NoCrash;
                }

                if (moveToEvent.NoCrash)
                {
                    Move.m_bNoCrash = moveToEvent.NoCrash;
                }

				// Recorded last, so SetPosition calls that happen while handling this event still
				// carry the previous move id.
				m_dwCurMoveID = moveToEvent.MoveID;
				break;
			}
			case GameCore.EEventType.EVENT_START_MOVE:
			{
				GameCore.CStartMoveEvent startMoveEvent = (GameCore.CStartMoveEvent)poEvent;
                // IsSet means a teleport: movement stops and the role snaps to the destination.
                if (startMoveEvent.IsSet)
                {
                    Move.HandleStop();
                    Vector2 dstPt = new Vector2(startMoveEvent.DstPos.m_fX, startMoveEvent.DstPos.m_fZ);
                    SetPosition(dstPt);
                }
                else
                {
                    if (startMoveEvent.MoveState == EMoveState.MOVE_STATE_SKILLCHARGE)
                    {
                        Move.StartMoveByPoint(new Vector2(startMoveEvent.DstPos.m_fX, startMoveEvent.DstPos.m_fZ), false, true);
                    }
                    else if (startMoveEvent.MoveState == EMoveState.MOVE_STATE_SMALLJUMP)
                    {
                        Move.StartMoveByDoubleClick(new Vector2(startMoveEvent.DstPos.m_fX, startMoveEvent.DstPos.m_fZ), false, true);
                    }
                    else if (startMoveEvent.MoveState == EMoveState.MOVE_STATE_DIR)
                    {
                        Move.TryMoveByDir(startMoveEvent.Angle);
                    }
                    else
                    {
                        // On a plain point move, the role first snaps to StartPos when one is
                        // given and then walks to the destination.
                        if (startMoveEvent.StartPos != null)
                        {
                            SetPosition(new Vector2(startMoveEvent.StartPos.m_fX, startMoveEvent.StartPos.m_fZ));
                        }
                        Move.StartMoveByPoint(new Vector2(startMoveEvent.DstPos.m_fX, startMoveEvent.DstPos.m_fZ));
                    }
                    m_bNoCrashInWalk = startMoveEvent.NoCrash;
                }
				break;
			}
			case GameCore.EEventType.EVENT_CAST_SKILL:
			{
				break;
			}
			case GameCore.EEventType.EEventType_Stop:
			{
				break;
			}
			case GameCore.EEventType.EEventType_BreakMoveOver:
			{
			
				break;
			}
			case GameCore.EEventType.EEventType_NotifyDefaultCollision:
			{
				
				break;
			}
			default:
			{
				RoleSkillCaster.HandleEvent(poEvent);
				break;
			}
			}
		}

        void OnSignObjLoadCompleted(Object obj)
        {
            // The loaded object is cast to GameObject and kept, so it is repositioned, toggled and
            // destroyed with the role.
            m_signList.Add(obj as GameObject);
        }

        void UpdateSignObj()
        {
            foreach (GameObject go in m_signList)
            {
                // Every sign follows GetPosition, so it sits on the ground under the Reference
                // bone rather than at the lifted model.
                go.transform.position = GetPosition();
            }
        }

        void ShowSignObj(bool show)
        {
            foreach (GameObject go in m_signList)
            {
                go.SetActive(show);
            }
        }

        void DestroySignObj()
        {
            // Destroys each loaded sign object and empties the list.
            foreach (GameObject go in m_signList)
            {
                Destroy(go);
            }
            m_signList.Clear();
        }

        void RestoreMaterialColor()
        {
            // Reapplies the baseline rim, undoing the hurt tint.
            ModifyMaterailColor(m_rimConfig);
        }

        void ModifyMaterailColor(RimConfig config)
        {
            // Each property is written only if the material's shader declares it, so materials
            // with other shaders are left unchanged.
            foreach (Material mat in m_materials)
            {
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

        IEnumerator TriggerSkillMove(float runTime)
        {
            // Counts overlapping skill moves. A run time of zero or less unlocks at once, but only
            // if no other skill move is active.
            if (runTime <= 0)
            {
                if (Move.IsInSkillMove == 0)
                {
                    CoreProxy.UnlockUnitMove((uint)UnitID);
                }
                yield break;
            }
            // For example, moves of 1 s and 2 s that start together raise the count to 2. The
            // first one ending leaves 1, and the core unlocks only when the second one ends.
            Move.IsInSkillMove++;

            yield return new WaitForSeconds(runTime);

            Move.IsInSkillMove--;

            if (Move.IsInSkillMove == 0)
            {
                CoreProxy.UnlockUnitMove((uint)UnitID);
            }
        }

        IEnumerator Shake(Vector3 dir, float range, float duration)
        {
            while (duration > 0)
            {
                duration = duration - Time.deltaTime;

                // The world dir is rotated by the role's negative yaw, giving the model a local
                // offset of length range. Height is kept.
                Quaternion q = Quaternion.Euler(0, -transform.rotation.eulerAngles.y, 0);
                Vector3 offset = (q * dir).normalized * range;

                float y = Model.transform.localPosition.y;
                // The offset is the same every frame, so the model stays displaced for the whole
                // duration and then snaps back to x and z of zero.
                Model.transform.localPosition = new Vector3(offset.x, y, offset.z);
                yield return null;
            }

            float ly = Model.transform.localPosition.y;
            Model.transform.localPosition = new Vector3(0, ly, 0);
        }

        void CancelThreeStageHitPresent()
        {
            // The string overload of StopCoroutine stops only coroutines started by name, which is
            // why the hit methods start these two with strings.
            StopCoroutine("ThreeStageHitPresent");
            StopCoroutine("MoveModelUpAndDown");
        }



        IEnumerator ThreeStageHitPresent(ThreeStageParam param)
        {
            // presentID is the start clip, presentID + 1 the loop clip, and presentID + 2 the end
            // clip.
            int presentID = param.PresentID;
            float actionTime = param.ActionTime;
            float duration = param.Duration;
            float height = param.Height;

            float start = GetPresentDuration(presentID);
            float end = GetPresentDuration(presentID + 2);

            // With action time 0 the loop fills duration minus end and start. Otherwise it fills
            // action time minus start. Negative results become 0. For example, a 2 s hit-down with
            // a 0.4 s start and 0.6 s end loops for 1.0 s.
            float loop = Mathf.Max(0, actionTime == 0 ? duration - end - start : actionTime - start);       
            // Lift time is the duration minus the end clip, or the action time when one is set,
            // and it is 0 when height is 0. For example, a 3 s hit-fly lifts for 1.4 s, and with a
            // 0.5 s start it loops for 0.9 s.
            float moveupDuration = height > 0 ? (actionTime == 0 ? duration - end : actionTime) : 0;

            if (moveupDuration > 0)
            {
                MoveModelParam moveParam = new MoveModelParam();
                moveParam.Duration = moveupDuration;
                moveParam.Height = height;
                // A model that is already lifted gets a higher ceiling, so repeated hits stack in
                // the air. For example, y 1.3 with height 1.5 gives a maximum of 2.0.
                if (Model.transform.localPosition.y > 1.75f)
                {
                    moveParam.MaxHeight = height + 1.0f;
                }
                else if (Model.transform.localPosition.y > 1.5f)
                {
                    moveParam.MaxHeight = height + 0.75f;
                }
                else if (Model.transform.localPosition.y > 1.25f)
                {
                    moveParam.MaxHeight = height + 0.5f;
                }
                else if (Model.transform.localPosition.y > 1.0f)
                {
                    moveParam.MaxHeight = height + 0.25f;
                }
                else
                {
                    moveParam.MaxHeight = height;
                }
                StartCoroutine("MoveModelUpAndDown", moveParam);
            }

            // The start clip stops all layers. Present's dead check also applies to this clip and
            // to the loop and end clips.
            Present(presentID, false, 1, PlayMode.StopAll);

            if (loop > 0)
            {
                // Waits for the start clip, then plays the loop clip forced to loop for the loop
                // time, and the end clip plays afterwards.
                yield return new WaitForSeconds(start);
                Present(presentID + 1, true);

                yield return new WaitForSeconds(loop);
            }
            else if (moveupDuration > 0)
            {
                // With no loop time, the wait covers the lift, or the start clip when there is no
                // lift.
                yield return new WaitForSeconds(moveupDuration);
            }
            else
            {
                yield return new WaitForSeconds(start);
            }

            Present(presentID + 2);
        }

        IEnumerator MoveModelUpAndDown(MoveModelParam param)
        {
            float duration = param.Duration;
            float height = param.Height;
            float maxHeight = param.MaxHeight;
            float lastHeight = 0.3f;
            float fallingTime = 0.3f;

            // Launch with constant deceleration, chosen so the model would reach maxHeight in 0.3
            // s. For example, maxHeight 2 gives an acceleration of about 44.4 and a starting speed
            // of about 13.3.
            float acc = maxHeight * 2 / (fallingTime * fallingTime);
            float speed = acc * fallingTime;
            // The fall takes 0.3 s, or half the duration when the whole lift is 0.3 s or shorter.
            float downTime = duration > fallingTime ? fallingTime : duration/2;
            float upTime = duration - downTime;
            // The fast rise stops 0.3 below the target. The slower drift that follows climbs at
            // most 0.3 more, capped at maxHeight.
            float height1 = Mathf.Min(maxHeight - lastHeight, height + Model.transform.localPosition.y - lastHeight);
            float height2 = Mathf.Min(maxHeight, height1+lastHeight);
            float elapse = 0;
            float curHeight = Model.transform.localPosition.y;
            while (curHeight < height1)
            {
                curHeight = curHeight + speed * Time.deltaTime;
                curHeight = Mathf.Min(height1, curHeight);

                Model.transform.localPosition = new Vector3(0, curHeight, 0);

                speed = speed - acc * Time.deltaTime;
                elapse = elapse + Time.deltaTime;
                yield return null;
            }

            // Up time left after the fast rise is split evenly: first a constant-rate drift up
            // toward height2, then the same rate back down.
            float t2 = (upTime - elapse) / 2;
            if (t2 > 0)
            {
                float av = Mathf.Max(height2 - curHeight, 0) / t2;
                elapse = 0;
                while (elapse < t2)
                {
                    curHeight = curHeight + av * Time.deltaTime;
                    curHeight = Mathf.Min(height2, curHeight);

                    Model.transform.localPosition = new Vector3(0, curHeight, 0);
                    elapse = elapse + Time.deltaTime;

                    yield return null;
                }

                elapse = 0;
                while (elapse < t2)
                {
                    curHeight = curHeight - av * Time.deltaTime;

                    Model.transform.localPosition = new Vector3(0, curHeight, 0);
                    elapse = elapse + Time.deltaTime;

                    yield return null;
                }
            }

            speed = 0;
            // Acceleration is chosen to cover the current height within downTime, starting from
            // rest. Height is clamped at 0.
            acc = curHeight * 2 / (downTime * downTime);
            float curElapse = 0;
            while (curElapse < downTime)
            {
                curElapse = curElapse + Time.deltaTime;
                speed = acc * curElapse;
                curHeight = Model.transform.localPosition.y - speed * Time.deltaTime;
                curHeight = Mathf.Max(0, curHeight);
                Model.transform.localPosition = new Vector3(0, curHeight, 0);

                yield return null;
            }

            // The model is zeroed on every axis at the end, which also clears any Shake offset.
            Model.transform.localPosition = Vector3.zero;
        }

        IEnumerator FadeOut(float delay)
        {
            // Nothing happens without a positive delay and fade time. Destroy(delay) starts this
            // coroutine only with a positive delay.
            if (delay <= 0 || FadeOutTime <= 0)
                yield break;

            yield return new WaitForSeconds(delay);

            foreach (Material mat in m_materials)
            {
                // The transparent shader goes on before the alpha loop, so that _Color's alpha is
                // used.
                mat.shader = m_transparentShader;
            }
            float cur = FadeOutTime;
            Vector4 color = new Vector4(1, 1, 1, 1);
            while (cur > 0)
            {
                cur -= Time.deltaTime;
                // Alpha falls linearly from 1 to 0; for example, 1 s into a 2 s fade gives 0.5.
                // RGB is written as white on every material that has _Color.
                color.w = cur / FadeOutTime;
                foreach (Material mat in m_materials)
                {
                    if (mat.HasProperty("_Color"))
                        mat.SetVector("_Color", color);
                }

                yield return null;
            }
        }
    }
}
