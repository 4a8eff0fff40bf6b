/*
 * Plays Unity Animation clips from table-driven animation effect entries and adds effects, audio
 * and camera shake to them, plus standalone "present" effects. Play(int) looks up the entries for
 * an id, stores the playback settings in fields, then schedules the parameterless Play() through
 * Invoke or InvokeRepeating. Each of those calls purges the previous loop's effects and starts a
 * coroutine that crossfades the clip, then waits on the state's normalizedTime to fire each
 * entry's effect, sound and shake. FxManager load callbacks route effects into m_Fxs (zero
 * duration) or m_durationFxs, while PlayFx tracks its effects per id in m_presentFx. A static
 * counter shared by all instances caps how many zero-duration effects may be on screen.
 */
using UnityEngine;
using BRAVANIA.Data;
using System.Collections;
using System.Collections.Generic;

namespace BRAVANIA
{
    public class AnimationPlayer : MonoBehaviour
    {
        /// <summary>
        /// Null until Start runs; PlayDefault, IsPlayAni and PlayAnimation check for null before
        /// using it.
        /// </summary>
        protected Animation m_animation;
        private Role        m_role;                         // AnimationPlayer 所属的角色（如果有）, Start 时初始化
        public  float       AudioVolume          = 1.0f;        // 音效LABEL播放音量。

        private bool            m_isInDefaultState  = false;        // 是否处于默认状态，例如战斗模式/普通模式
        /// <summary>
        /// 0 means no table animation is active; Stop resets it, and the scheduled Play() reads it
        /// to fetch the entries again on every loop.
        /// </summary>
        private int             m_currentID         = 0;            // 当前播放的 ID
        /// <summary>
        /// State of the clip started by the latest coroutine run; ChangSpeed and RestoreSpeed
        /// change its speed.
        /// </summary>
        private AnimationState  m_animationState;                   // 动画状态
        /// <summary>
        /// Clamped to at least 0.1 by Play(int); it divides the loop interval, blend time, effect
        /// durations and shake durations.
        /// </summary>
        private float           m_playbackSpeed     = 1.0f;         // 动画回放倍率
        /// <summary>
        /// Starts at -1 so the first scheduled Play() raises it to 0; the coroutine adds it to each
        /// entry's normalized start time so later loops wait for later cycles.
        /// </summary>
        private int             m_loopCount         = -1;           // 动画循环播放次数
        private int             m_clipLayer         = 1;            // 当前播放的动画动作在哪层
        private PlayMode        m_playMode;                         // 动画方式

        /// <summary>
        /// Zero-duration effects of the current loop; PurgeAllFx caches or destroys them and
        /// subtracts their count from CurFxCountOnScreen.
        /// </summary>
        private List<GameObject>                m_Fxs               = new List<GameObject>();
        /// <summary>
        /// Effects with a non-zero duration; Stop leaves them alone, DestroyDurationFx destroys
        /// them and ClearDurationFx only forgets them.
        /// </summary>
        private List<GameObject>                m_durationFxs       = new List<GameObject>();
        /// <summary>
        /// Present effects from PlayFx keyed by id; the value stays null until the load callback
        /// stores the instance.
        /// </summary>
        private Dictionary<int, GameObject>     m_presentFx         = new Dictionary<int, GameObject>();
        /// <summary>
        /// Shared by all instances: raised once per zero-duration effect the coroutine starts,
        /// lowered by PurgeAllFx.
        /// </summary>
        public static int CurFxCountOnScreen         = 0;

        public static bool EnableCameraShake        = true;         // 是否允许产生镜头晃动
        public static bool EnableCameraShakeFilter  = true;         // 是否应检查角色类型来控制镜头晃动
        /// <summary>
        /// A value of 0 or less turns the limit off in IsFxLimit.
        /// </summary>
        public static int  MaxFxCountOnScreen      = 20;
        public static bool IsFxLimit()
        {
            if (MaxFxCountOnScreen <= 0)
                return false;
            // The comparison is strict: with the default 20, the check still passes at a count of
            // 20, so one more effect starts and the count reaches 21 before playback is refused.
            if (CurFxCountOnScreen > MaxFxCountOnScreen)
                return true;
            return false;
        }

        public static void ResetFxCount()
        {
            CurFxCountOnScreen = 0;
        }

        public static void IncreaseFxCount(int count)
        {
            if (count == 0)
                return;
            CurFxCountOnScreen += count;
        }

        public static void DecreaseFxCount(int count)
        {
            if (count == 0)
                return;
            CurFxCountOnScreen -= count;
            // Clamped so the count cannot go below zero if more effects are purged than were
            // counted.
            if (CurFxCountOnScreen < 0)
                CurFxCountOnScreen = 0;
        }

        // Use this for initialization
        void Start ()
        {
            // GetComponentInChildren checks this GameObject first, then its children.
            m_animation = GetComponentInChildren<Animation>();
            m_role = GetComponent<Role>();
        }
        void OnDestroy()
        {
            // Stop purges the per-loop effects and cancels the schedule; present effects are
            // destroyed only here, not on disable.
            Stop();
            ClearPresentFx();
        }
        void OnDisable()
        {
            // Effects that finish loading while disabled are destroyed by PurgeFx instead of being
            // tracked.
            Stop();
        }
        /// <summary>
        /// Checks run in order: global switch, filter off, no Role, current hero, then normal NPC
        /// or boss; any other role, including one without a CoreUnit, gets no shake.
        /// </summary>
        private bool ShouldEnableCameraShake()
        {
            if (!EnableCameraShake)
            {
                return false;
            }
            else if (!EnableCameraShakeFilter)
            {
                return true;
            }
            else if (m_role == null)
            {
                return true;
            }
            else if (m_role == UserControl.Instance.CurrentHero)
            {
                return true;
            }
            else if (m_role.CoreUnit != null)
            {
                if (m_role.CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC || m_role.CoreUnit.NpcType == ENpcType.ENT_BOSS)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 播放默认动作
        /// 默认动作是不被发送的临时动作，具有低优先级。只在停止其他非默认动作时播放
        /// </summary>
        public void PlayDefault(string ani)
        {
            // Only starts when nothing is playing, so a default clip never interrupts another one;
            // m_currentID is left unchanged.
            if (m_animation != null && !m_animation.isPlaying)
            {
                m_animation.CrossFade(ani,0.2f, PlayMode.StopAll);
                m_isInDefaultState = true;
            }
        }
        /// <summary>
        /// 是否正在播放某动画
        /// </summary>
        public bool IsPlayAni(int aniID)
        {
            // Returns false while a default clip is playing, even if aniID matches the last table
            // animation.
            return m_animation != null && m_currentID == aniID && !m_isInDefaultState && aniID > 0;
        }
        /// <summary>
        /// 是否处于停止状态
        /// </summary>
        public bool IsStop()
        {
            // True after Stop, after PlayAnimation (which leaves the id at 0), or while a default
            // clip plays.
            return (m_currentID <= 0) || (m_isInDefaultState);
        }
        /// <summary>
        /// 停止动画播放
        /// </summary>
        public void Stop()
        {
            m_currentID = 0;
            // CancelInvoke drops the pending or repeating Play() calls. StopAllCoroutines halts
            // effect timelines mid-wait, so their remaining entries never fire, and it also halts
            // pending RestoreSpeed coroutines. The clip in the Animation component is not stopped
            // here.
            CancelInvoke();
            StopAllCoroutines();
            PurgeAllFx();
        }
        /// <summary>
        /// 停止某ID动画播放
        /// 只有当前动画ID匹配时才会停止
        /// </summary>
        public void Stop(int id)
        {
            // Ignored when another id is current, so a late stop request cannot cut off a newer
            // animation.
            if (m_currentID == id)
            {
                Stop();
            }
        }

        /// <summary>
        /// Returns the first entry's clip length in seconds, without dividing by the playback
        /// speed.
        /// </summary>
        public float GetAnimationLength(int id)
        {
            if (id <= 0)
            {
                return 0;
            }

            List<AnimationEffectItem> effects = AnimationEffectTable.Instance.GetAnimationEffect(id);

            AnimationEffectItem effect = effects[0];

            if (effect.Clip == string.Empty)
            {
                return 0f;
            }

            return m_animation[effect.Clip].length;
        }

        /// <summary>
        /// 须全部播完的独立技能特效。技能结束或切换时不会中断
        /// </summary>
        /// <param name="id"></param>
        public void PlayFx(int id)
        {
            if (id <= 0)
            {
                return;
            }

            List<AnimationEffectItem> effects = AnimationEffectTable.Instance.GetAnimationEffect(id);
            if (effects == null || effects.Count == 0)
            {
                Logger.LogError(string.Format("Non-Exclusive skill present id \"{0}\" is invalid.", id));
                return;
            }

            AnimationEffectItem effect = effects[0];

            // Present effects use only the first entry; later entries are read only for the shake
            // fallback.
            if (effect.Fx != string.Empty)
            {
                // 可用于挂接特效的骨头节点
                Transform attachPoint = null;

                // Falls back to this transform when the named bone is absent or no name is given.
                if (effect.FxAttachPoint != string.Empty)
                {
                    attachPoint = FindTransform(transform, effect.FxAttachPoint);
                }
                if(attachPoint == null)
                {
                    attachPoint = transform;
                }

                // Type 0 passes the attach point and offset to FxManager; type 1 passes a world
                // position computed from the offset in this transform's space, plus the attach
                // point's rotation.
                if (effect.FxType == 0)
                {
                    GameObject oldFx;
                    // A repeat of the same id destroys the old instance but keeps the key. A new
                    // id gets a null placeholder, so OnPresentFxLoadFinish knows the effect is
                    // still wanted.
                    if (m_presentFx.TryGetValue(id, out oldFx))
                    {// 两帧内连续播放这个特效
                        if (oldFx != null)
                        {
                            Destroy(oldFx);
                        }
                    }
                    else
                    {
                        m_presentFx.Add(id, null);
                    }

                    // Copied into a local so the callback sees this entry's duration.
                    float duration = effect.FxDuration;
                    FxManager.Instance.Play(effect.Fx, attachPoint, effect.FxAttachPointOffset, effect.FxDuration, obj => OnPresentFxLoadFinish(id, (GameObject)obj, duration));
                    // 不应在知道 FxDuration 具体数值之前用 CancelInvoke/StopAllCoroutines 打断缓存的特效。
                }
                else if (effect.FxType == 1)
                {
                    GameObject oldFx;
                    if (m_presentFx.TryGetValue(id, out oldFx))
                    {// 两帧内连续播放这个特效
                        if (oldFx != null)
                        {
                            Destroy(oldFx);
                        }
                    }
                    else
                    {
                        m_presentFx.Add(id, null);
                    }

                    float duration = effect.FxDuration;
                    FxManager.Instance.Play(effect.Fx, transform.TransformPoint(effect.FxAttachPointOffset), attachPoint.rotation, Vector3.one, effect.FxDuration, 
                        obj => OnPresentFxLoadFinish(id, (GameObject)obj, duration)); // 不应在知道 FxDuration 具体数值之前用 CancelInvoke/StopAllCoroutines 打断缓存的特效
                }
            }
            if (effect.Audio != string.Empty && AudioManager.Instance.Sound)
            {
                AudioManager.Instance.Play(effect.Audio, effect.AudioCount, transform.audio, AudioVolume);
            }

            // The first entry's shake is used unscaled; if its duration is 0, the second entry's
            // shake is tried, e.g. entries with durations 0 and 0.4 shake for 0.4 s.
            if (ShouldEnableCameraShake())
            {   // we won't consider "yield" action in present animation, though it's possible
                if (effect.CameraShakeDuration > 0f)
                {
                    CameraManager.Instance.Shake(effect.CameraShakeDuration, effect.CameraShakeRange, effect.CameraShakeFrequency);
                }
                else
                {
                    if (effects.Count > 1)
                    {
                        if (effects[1].CameraShakeDuration > 0f)
                        {
                            CameraManager.Instance.Shake(effects[1].CameraShakeDuration, effects[1].CameraShakeRange, effects[1].CameraShakeFrequency);
                        }
                    }
                }
            }
        }

        public void StopFx(int id)
        {
            if (id <= 0)
            {
                return;
            }

            GameObject fx;
            if (m_presentFx.TryGetValue(id, out fx))
            {
                // Removing the key before the load finishes makes OnPresentFxLoadFinish destroy
                // the late instance.
                m_presentFx.Remove(id);
                if (fx != null)
                {
                    Destroy(fx);
                }
            }
        }

        /// <summary>
        /// Plays a clip by name without the table; since Stop clears m_currentID, IsStop reports
        /// true while this clip plays.
        /// </summary>
        public void PlayAnimation(string aniName, float blendTime)
        {
            if (aniName == string.Empty)
            {
                return;
            }

            if (m_animation == null)
            {
                return;
            }

            Stop();

            // A blend time of zero or less falls back to 0.2 s.
            if (blendTime > 0f)
            {
                m_animation.CrossFade(aniName, blendTime, PlayMode.StopAll);
            }
            else
            {
                m_animation.CrossFade(aniName, 0.2f, PlayMode.StopAll);
            }

            m_isInDefaultState = false;
        }

        /// <summary>
        /// 播放动画
        /// 动画ID>0 播放动画，ID<=0 时不做任何处理
        /// </summary>
        public void Play(int id, bool isForceLoop=false, float speed=1.0f, int layer = 1, PlayMode playMode = PlayMode.StopSameLayer)
        {
            if (id <= 0)
            {
                return;
            }

            List<AnimationEffectItem> effects = AnimationEffectTable.Instance.GetAnimationEffect(id);
            if (effects == null)
            {
                Logger.LogError("AnimationEffect ID {0} is invalid", id);
                return;
            }
            AnimationEffectItem effect = effects[0];

            if (effect.Clip == string.Empty)
            {
                Logger.LogError("Animation effect error, no clip. ID = " + id);
                return;
            }

            // isForceLoop can only turn looping on, never off.
            bool isLoop = isForceLoop ? true : effect.IsLoop;

            // 不 Stop, 不要反复清空 m_Fxs.
            if (id == m_currentID && isLoop)
            {
                return;
            }
            Stop();

            m_currentID = id;
            // A speed of 0.05 becomes 0.1; this also prevents division by zero below.
            m_playbackSpeed = Mathf.Max(0.1f, speed);  // 动作速度修改
            m_loopCount = -1;
            m_clipLayer = layer;
            m_playMode = playMode;

            // 非循环时间隔为0，只播放一次
            float gap = isLoop ? m_animation[effect.Clip].length : 0.0f;
            if (gap > 0f)
            {
                InvokeRepeating("Play", 0.0000001f, gap / m_playbackSpeed);	// 动画结尾不会正好对齐开头。因此专门设置错开的循环时间
            }
            else
            {
                // Deferred through Invoke rather than called directly, so CancelInvoke in a later
                // Stop can still cancel it.
                Invoke("Play", 0f);
            }
        }

        /// <summary>
        /// The objects stay in the scene; only the references are dropped.
        /// </summary>
        public void ClearDurationFx()
        {
            m_durationFxs.Clear();
        }

        public void DestroyDurationFx()
        {
            for (int i = 0; i < m_durationFxs.Count; i++)
            {
                // Entries already destroyed compare equal to null through Unity's overloaded
                // equality and are skipped.
                if (m_durationFxs[i] == null)
                {
                    continue;
                }

                Destroy(m_durationFxs[i]);
            }

            m_durationFxs.Clear();
        }

        /// <summary>
        /// 硬直，修改动作速度
        /// </summary>
        public void ChangSpeed(float factor, float duration)
        {
            // Only applies while the current table clip is playing; e.g. factor 0.5 at speed 1.2
            // gives 0.6, and RestoreSpeed resets it to 1.2 after duration seconds.
            if (m_currentID > 0 && m_animationState != null)
            {
                if (m_animation.IsPlaying(m_animationState.name))
                {
                    m_animationState.speed = m_playbackSpeed * factor;
                    StartCoroutine(RestoreSpeed(m_animationState, m_playbackSpeed, duration));
                }
            }
        }

        private IEnumerator RestoreSpeed(AnimationState state, float speed, float delay)
        {
            yield return new WaitForSeconds(delay);
            m_animationState.speed = speed;
        }
        private void Play()
        {
            ++m_loopCount;
            // Effects of the previous cycle are released before the next cycle spawns new ones.
            PurgeAllFx(); // 清除上一次循环的Fx。多人游戏帧间隔过长会导致累积，游戏替身时即会如此。

            List<AnimationEffectItem> effects = AnimationEffectTable.Instance.GetAnimationEffect(m_currentID);
            StartCoroutine(Play(effects, m_loopCount, m_clipLayer, m_playMode));
        }

        private IEnumerator Play(List<AnimationEffectItem> effects, int loopCount, int layer, PlayMode playMode)
        {
            if (effects.Count == 0)
            {
                yield break;
            }

            AnimationEffectItem effect = effects[0];

            if (effect.Clip == string.Empty)
            {
                yield break;
            }
            // The Animation indexer returns null for a clip name it does not contain.
            m_animationState = m_animation[effect.Clip];
            if (m_animationState == null)
            {
                Logger.LogError(string.Format("Error clip: {0}", effect.Clip));
                yield break;
            }
            // 重新开始播放动画
            if (m_animationState.wrapMode == WrapMode.Once && m_animation.IsPlaying(effect.Clip))
            {
                m_animation.Stop(effect.Clip);
            }
            m_animationState.speed = m_playbackSpeed;
            m_animationState.layer = layer;
            // The table blend time is scaled by speed, e.g. 0.3 at speed 1.5 gives 0.2; zero or
            // less uses 0.2.
            float blendTime = (effect.BlendTime > 0f) ? effect.BlendTime / m_playbackSpeed : 0.2f;
            m_animation.CrossFade(effect.Clip, blendTime, playMode);
            m_isInDefaultState = false;

            float duration;

            // Entry 0 is handled here as well, so its effect, sound and shake fire at its own
            // StartTime.
            for (int i = 0; i < effects.Count; i++)
            {
                effect = effects[i];

                if (effect.StartTime > 0f)
                {
                    // With loopCount 2, StartTime 0.5 and a 2 s clip, the loop waits until the
                    // state's normalizedTime reaches 2.25, checking once per frame.
                    float normalizedTime = loopCount + effect.StartTime / m_animationState.length;
                    while (normalizedTime > m_animationState.normalizedTime)
                    {
                        yield return null;
                    }
                }

                if (effect.Fx != string.Empty)
                {
                    // 可用于挂接特效的骨头节点
                    Transform attachPoint = null;

                    if (effect.FxAttachPoint != string.Empty)
                    {
                        attachPoint = FindTransform(transform, effect.FxAttachPoint);
                    }
                    if(attachPoint == null)
                    {
                        attachPoint = transform;
                    }

                    // The scaled value goes only to PurgeFx to pick a list; FxManager receives the
                    // unscaled FxDuration.
                    duration = effect.FxDuration / m_playbackSpeed;

                    if (effect.FxType == 0)
                    {
                        if (!IsFxLimit())
                        {
                            // Counts only zero-duration effects, the same ones PurgeFx puts into
                            // m_Fxs, where PurgeAllFx subtracts them again.
                            IncreaseFxCount((effect.FxDuration == 0 ? 1 : 0));
                            FxManager.Instance.Play(effect.Fx, attachPoint, effect.FxAttachPointOffset, effect.FxDuration, obj => PurgeFx((GameObject)obj, duration));
                        }
                    }
                    else if (effect.FxType == 1)
                    {
                        if (!IsFxLimit())
                        {
                            IncreaseFxCount((effect.FxDuration == 0 ? 1 : 0));
                            FxManager.Instance.Play(effect.Fx, transform.TransformPoint(effect.FxAttachPointOffset), attachPoint.rotation, Vector3.one, effect.FxDuration, obj => PurgeFx((GameObject)obj, duration));
                        }
                    }
                }
                if (effect.Audio != string.Empty && AudioManager.Instance.Sound)
                {
                    AudioManager.Instance.Play(effect.Audio, effect.AudioCount, transform.audio, AudioVolume);
                }

                if (ShouldEnableCameraShake())
                {
                    if (effect.CameraShakeDuration > 0f)
                    {
                        // Unlike PlayFx, each entry shakes on its own, with the duration scaled by
                        // speed and no fallback to other entries.
                        CameraManager.Instance.Shake(effect.CameraShakeDuration / m_playbackSpeed, effect.CameraShakeRange, effect.CameraShakeFrequency);
                    }
                }
            }
        }

        private void PurgeFx(GameObject fx, float duration)
        {
            // 特效与动作播放器可能比所在对象更早销毁(例如对象播放一个死亡效果，然后就此销毁)，则特效将永不被回收
            if (this == null || enabled == false)
            {
                Destroy(fx);
                return;
            }

            // During story playback, the parent's layer is copied onto every active transform
            // under the parent, the effect included, when the effect's layer differs.
            if (StoryPlayer.Instance.IsPlaying() && fx.transform.parent != null)
            {
                if (fx.layer != fx.transform.parent.gameObject.layer)
                {
                    foreach (Transform t in fx.transform.parent.GetComponentsInChildren<Transform>())
                    {
                        t.gameObject.layer = fx.transform.parent.gameObject.layer;
                    }
                }
            }

            if (duration == 0)
            {
                if (FxManager.EnableFxCache > 0 && fx.GetComponent<CachedInstance>() == null)
                {
                    ++FxManager.Instance.CacheCount;

                    CachedInstance cached = fx.AddComponent<CachedInstance>();

                    string name = fx.name;
                    int start = name.LastIndexOf("Clone");
                    cached.Key = start >= 0 ? name.Substring(0, start) : name;

                    cached.IsInCache = false;
                }

                m_Fxs.Add(fx);
            }
            else
            {
                m_durationFxs.Add(fx);
            }
        }

        private void PurgeAllFx()
        {
            // When the object is inactive in the hierarchy, effects are destroyed instead of
            // cached.
            if (FxManager.EnableFxCache > 0 && gameObject.activeInHierarchy)
            {
                for (int i=0; i<m_Fxs.Count; ++i)
                {
                    FxManager.Instance.MoveToCache(m_Fxs[i]);
                }
            }
            else
            {
                for (int i = 0; i < m_Fxs.Count; ++i)
                {
                    Destroy(m_Fxs[i]);
                }
            }

            // Subtracts the list size, matching the one increment made per zero-duration effect.
            DecreaseFxCount(m_Fxs.Count);
            m_Fxs.Clear();
        }

        private Transform FindTransform(Transform owner, string name)
        {
            // Returns the first name match in GetComponentsInChildren order, starting with the
            // owner; inactive children are not searched.
            foreach (Transform t in owner.GetComponentsInChildren<Transform>())
            {
                if (t.name == name)
                {
                    return t;
                }
            }
            return null;
        }

        private void OnPresentFxLoadFinish(int id, GameObject fx, float duration)
        {
            // Only zero-duration present effects are tracked; a missing key means StopFx already
            // ran, so the late instance is destroyed.
            if (duration == 0f)
            {
                if (m_presentFx.ContainsKey(id))
                {
                    m_presentFx[id] = fx;
                }
                else
                {
                    Destroy(fx);
                }
            }
        }

        private void ClearPresentFx()
        {
            // Destroys every tracked instance, including ids that were never passed to StopFx.
            foreach (GameObject fx in m_presentFx.Values)
            {
                Destroy(fx);
            }
            m_presentFx.Clear();
        }
    }
}
