/*
 * Periodic timers that drive the player hero's automatic behaviour. CPlayerAiTimer owns one
 * instance of each timer. Init binds three of them, the jump timer to the core's path manager and
 * the others to the core, and schedules them with the core's TimerMgr; UnInit kills those three.
 * The cast-buffer timer is scheduled separately by SetCastBufferTimer, which first records the
 * hero's unit ID so the timer can stop if the hero changes. Each OnTimer reads the scene, account
 * and hero afresh and returns early while one of them is missing.
 */
using System;
using OBBENOR;
using core.unit;

namespace GameCore
{
    /// <summary>
    /// define the Timers contained in C-Male
    /// </summary>
    public class CRotateUnitTimer : OBBENOR.CTimer
    {
        /// <summary>
        /// Dereferenced without a null check in OnTimer, so Bind must run before the timer is
        /// scheduled, as Init does.
        /// </summary>
        private CCore m_pCore;
        /// <summary>
        /// Zero means there is no skill to face: OnTimer does nothing until SetSkill supplies a
        /// nonzero ID.
        /// </summary>
        private ushort m_wSkillID;

        public CRotateUnitTimer()
        {
            m_pCore = null;
        }

        /// <summary>
        /// Also resets the skill to 0, so SetSkill has to be called after Bind, not before it.
        /// </summary>
        public void Bind(CCore pCore)
        {
            m_pCore = pCore;
            m_wSkillID = 0;
        }

        public void SetSkill(ushort skillID)
        {
            m_wSkillID = skillID;
        }

        /// <summary>
        /// Runs on every tick rather than once, re-applying the rotation for the stored skill for
        /// as long as the hero stays in auto-attack outside EMT_HOME maps.
        /// </summary>
        public override void OnTimer()
        {
            if (m_wSkillID == 0)
            {
                return;
            }

            if (m_pCore.Scene == null)
            {
                return;
            }

            if (m_pCore.Scene.MapCfg.MapType == EMapType.EMT_HOME)
            {
                return;
            }

            if (m_pCore.Account == null)
            {
                return;
            }

            if (m_pCore.Account.CurHero == null)
            {
                return;
            }

            if (m_pCore.Account.CurHero.UnitAiMgr == null)
            {
                return;
            }

            if (m_pCore.Account.CurHero.UnitAiMgr.AiType != EAiType.EAT_AUTOATTACK) //如果不是自动战斗就不处理朝向
            {
                return;
            }

            if (m_pCore.Account.CurHero.UnitAiMgr.AutoAttackAiCtrl == null)
            {
                return;
            }
            m_pCore.Account.CurHero.UnitAiMgr.RotateBeforeRealCastSkillTimer(m_wSkillID);
        }
    }

    public class CSetJoyStickTimer : OBBENOR.CTimer
    {
        private CCore m_pCore;

        public CSetJoyStickTimer()
        {
            m_pCore = null;
        }

        public void Bind(CCore pCore)
        {
            m_pCore = pCore;
        }

        /// <summary>
        /// Clears the hero's joystick flag on each tick, so a true value set elsewhere lasts only
        /// until the next tick unless it is set again. Maps of type EMT_HOME are skipped.
        /// </summary>
        public override void OnTimer()
        {
            if (m_pCore.Scene == null)
            {
                return;
            }

            if (m_pCore.Scene.MapCfg.MapType == EMapType.EMT_HOME)
            {
                return;
            }

            if (m_pCore.Account == null)
            {
                return;
            }

            if (m_pCore.Account.CurHero == null)
            {
                return;
            }

            if (m_pCore.Account.CurHero.UnitAiMgr == null)
            {
                return;
            }
            m_pCore.Account.CurHero.UnitAiMgr.IsJoyStickNow = false;
        }
    }

    public class CCastBufferAttackTimer : OBBENOR.CTimer
    {
        private CCore m_pCore;
        /// <summary>
        /// Filled from a ushort skill ID in SetCastBufferTimer and cast back to ushort for
        /// GetRealSkill.
        /// </summary>
        private uint m_dwSkillID;
        private uint m_dwTarget;
        /// <summary>
        /// Counts ticks since the last Bind. Bind resets it, so each SetCastBufferTimer call
        /// restarts the ten-tick count.
        /// </summary>
        private uint m_dwCount;

        public CCastBufferAttackTimer()
        {
            m_pCore = null;
        }

        public void Bind(CCore pCore, uint a, uint b)
        {
            m_pCore = pCore;
            m_dwSkillID = a;
            m_dwTarget = b;
            m_dwCount = 0;
        }

        public override void OnTimer()
        {
            // Missing state ends the timer only on the 10th tick. Earlier ticks return and wait
            // for the next tick.
            m_dwCount++;
            if (m_pCore.Scene == null)
            {
                if (m_dwCount == 10)
                {
                    LastTimer();
                }
                return;
            }

            if (m_pCore.Scene.MapCfg != null && m_pCore.Scene.MapCfg.MapType == EMapType.EMT_HOME && m_dwCount == 10)
            {
                LastTimer();
                return;
            }

            if (m_pCore.Account == null)
            {
                if (m_dwCount == 10)
                {
                    LastTimer();
                }
                return;
            }

            if (m_pCore.Account.CurHero == null)
            {
                if (m_dwCount == 10)
                {
                    LastTimer();
                }
                return;
            }

            if (m_pCore.Account.CurHero.UnitAiMgr == null)
            {
                if (m_dwCount == 10)
                {
                    LastTimer();
                }
                return;
            }

            Skill pSkill = m_pCore.Account.CurHero.GetRealSkill((ushort)m_dwSkillID);
            if (pSkill == null)
            {
                if (m_dwCount == 10)
                {
                    LastTimer();
                }
                return;
            }

            // m_dwPreCastHeroUnitID is recorded by SetCastBufferTimer. If the player has switched
            // hero since then, the pending cast is dropped at once instead of waiting for tick 10.
            if (m_pCore.Account.CurHero.UnitID != m_pCore.PlayerAiTimer.m_dwPreCastHeroUnitID)
            {
                m_pCore.TimerMgr.KillTimer(this);
                return;
            }

            BoundingBox pBBox = m_pCore.Account.CurHero.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            // The gap is the distance to the target minus the hero's own bounding radius, so it is
            // measured from the hero's edge. Example: a distance of 3.2 and a radius of 0.5 give
            // 2.7, and if GetLeastAiDistance returns 3 the skill is cast. While the target stays
            // out of range, the check repeats on the next tick.
            if (m_pCore.Account.CurHero.UnitAiMgr.GetUnitDistance(m_dwTarget) - pBBox.Radius
                < m_pCore.Account.CurHero.UnitAiMgr.GetLeastAiDistance(pSkill.AiDistance))
            {
                if (m_pCore.Account.CurHero.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK && m_pCore.Account.CurHero.UnitAiMgr.AutoAttackAiCtrl != null)
                {
                    m_pCore.PathMgr.StopMove(m_pCore.Account.CurHero, true);
                    m_pCore.Account.CurHero.UnitAiMgr.AutoAttackAiCtrl.CastSkill(m_dwSkillID, m_dwTarget);
                }
                // Reached on any in-range tick, so the timer ends whether or not the cast
                // happened. Casting also needs auto-attack mode with a controller.
                m_pCore.TimerMgr.KillTimer(this);
            }
        }

        /// <summary>
        /// Kills the timer only when the account, the hero and the AI manager all exist. If any of
        /// them is missing it returns, and the timer stays scheduled.
        /// </summary>
        public void LastTimer()
        {
            if (m_pCore.Account == null)
            {
                return;
            }

            if (m_pCore.Account.CurHero == null)
            {
                return;
            }

            if (m_pCore.Account.CurHero.UnitAiMgr == null)
            {
                return;
            }

            m_pCore.TimerMgr.KillTimer(this);
        }
    }

    public class CJumpTimeRecoverTimer : OBBENOR.CTimer
    {
        private CPathmgr m_pPathMgr;
        /// <summary>
        /// Reference time for the next recovery, in FrameBeginTime units. It is 0 after
        /// OnEnterScene or when the path manager has no core.
        /// </summary>
        private UInt32 m_nSetTick;
        public CJumpTimeRecoverTimer()
        {
            m_pPathMgr = null;
        }

        public void Bind(CPathmgr pPathMgr)
        {
            m_pPathMgr = pPathMgr;
        }

        /// <summary>
        /// With the reference at 0, the first tick in a new scene that has jumps used recovers one
        /// jump at once if FrameBeginTime already exceeds 10000.
        /// </summary>
        public void OnEnterScene()
        {
            m_nSetTick = 0;
        }

        public void SetTick()
        {
            if (m_pPathMgr.Core == null)
            {
                m_nSetTick = 0;
            }
            else
            {
                m_nSetTick = m_pPathMgr.Core.FrameBeginTime;
            }
        }
        public UInt32 GetTick()
        {
            return m_nSetTick;
        }
        public override void OnTimer()
        {
            if (m_pPathMgr.Core.Scene == null)
            {
                return;
            }

            UInt32 dwNowTick = m_pPathMgr.Core.FrameBeginTime;
            //如果当前已跳跃次数为0，不再进行恢复跳跃次数的动作
            if (m_pPathMgr.JumpedTimes == 0)
            {
                return;
            }
            // One jump is restored per 10000 of frame time. The reference advances by exactly
            // 10000 rather than to the current time, so a long gap is caught up one jump per tick.
            // Example: a reference of 0 and a current time of 35000 restore a jump and move the
            // reference to 10000, and the next two ticks restore two more, ending at 30000.
            if (dwNowTick > 10000u + m_nSetTick)
            {
                m_pPathMgr.JumpedTimes -= 1;
                m_nSetTick += 10000u;
            }
        }
    }

    public class CPlayerAiTimer
    {

        //pre cast timer
        public UInt32 m_dwPreCastHeroUnitID;
        public bool m_bIsCastbufferRunning = false;
        private CCore m_pCore;
        public CCore Core { get { return m_pCore; } }
     
        /// <summary>
        /// Guards Init and UnInit, so repeated calls neither schedule the timers twice nor kill
        /// them twice.
        /// </summary>
        public bool m_bIsStart;

        public CPlayerAiTimer(CCore pCore)
        {
            m_pCore = pCore;
        }
        public CRotateUnitTimer m_pRotateUnitTimer = new CRotateUnitTimer();
        public CSetJoyStickTimer m_pSetJoyStickTimer = new CSetJoyStickTimer();
        public CCastBufferAttackTimer m_pCastTimer = new CCastBufferAttackTimer();
        public CJumpTimeRecoverTimer m_pJumpTimeRecoverTimer = new CJumpTimeRecoverTimer();


        /// <summary>
        /// The rotate and jump timers are scheduled with 100 as the third argument and the joystick
        /// timer with 50. The cast timer is not started here.
        /// </summary>
        public void Init()
        {
            if (m_bIsStart)
            {
                return;
            }
            m_pRotateUnitTimer.Bind(m_pCore);

            m_pCore.TimerMgr.SetTimer(m_pRotateUnitTimer, "CPlayerAiTimer::CRotateUnitTimer Init",
                100u, 268435455u, 0);

            m_pSetJoyStickTimer.Bind(m_pCore);

            m_pCore.TimerMgr.SetTimer(m_pSetJoyStickTimer, "CUnitAiMgr::CSetJotStickTimer Init",
                50u, 268435455u, 0);

            m_pJumpTimeRecoverTimer.Bind(m_pCore.PathMgr);
            m_pCore.TimerMgr.SetTimer(m_pJumpTimeRecoverTimer, "CPathMgr::CJumpTimeRecoverTimer Init",
                100u, 268435455u, 0);

            m_bIsStart = true;
        }

        public void UnInit()
        {
            if (!m_bIsStart)
            {
                return;
            }

            // m_pCastTimer is not killed here; it ends through its own checks.
            m_pCore.TimerMgr.KillTimer(m_pRotateUnitTimer);
            m_pCore.TimerMgr.KillTimer(m_pSetJoyStickTimer);
            m_pCore.TimerMgr.KillTimer(m_pJumpTimeRecoverTimer);

            m_bIsStart = false;


        }

        /// <summary>
        /// Records the hero first, then rebinds the cast timer held by the core's PlayerAiTimer
        /// with the new skill and target and schedules it. Every call reuses that one timer object,
        /// so only the latest skill and target are used.
        /// </summary>
        public void SetCastBufferTimer(uint curUnitID, ushort skillID, uint targetID)
        {
            this.m_dwPreCastHeroUnitID = curUnitID;
            m_pCore.PlayerAiTimer.m_pCastTimer.Bind(m_pCore, skillID, targetID);
            m_pCore.TimerMgr.SetTimer(m_pCore.PlayerAiTimer.m_pCastTimer, "CPlayerAiTimer::CCastBufferAttackTimer SetCastBufferTimer ", 10u, 50, 0);
        }
    }

}
