/*
 * Runs one skill cast as a process whose timeline is scaled by an acceleration factor. Each cast
 * clones the skill manager's script runtime, so section scripts keep their own state. OnInit posts
 * begin messages, locks movement for non-movable skills and listens for player operations. Update
 * advances scaled time, counts down cast time and runs at most one due section per call; it
 * succeeds once the duration has passed and every section has run. When the process dies, the
 * state-change handler undoes that setup, posts the casting outcome and skill end messages, and
 * kills the effect timers it created.
 */
using GameCore;
using System;
using System.Collections.Generic;
using OBBENOR;

namespace core.process
{
    using core.message;
    using core.script;
    using core.script.function;
    using core.script.statement;
    using core.skill;
    using core.unit;

    public class CastSkillProcess : Process
    {
        private float scaleCoef = 1f;
        /// <summary>
        /// Scaled elapsed time at which the next section runs; it starts at 0, so section 0 runs on
        /// the first Update whatever its StartTime.
        /// </summary>
        private uint nextSectionTime;
        /// <summary>
        /// Nonzero once ScaleTime has accepted a request, which blocks any later request.
        /// </summary>
        private uint scaleTime;
        /// <summary>
        /// Sum of the acceleration-scaled frame times since the cast began.
        /// </summary>
        private uint elapsedTime;
        /// <summary>
        /// Effect timers started for this cast; the list is created on demand and every timer in it
        /// is killed when the process dies.
        /// </summary>
        private List<CTimer> timers;

        /// <summary>
        /// Client-driven cast: Source is set to Client whatever stage is passed, and acceleration
        /// comes from the caster's attributes when the skill allows it.
        /// </summary>
        public CastSkillProcess(CUnit caster, Skill skill, ushort level, ushort unmappedID, SkillSource stage)
        {
            this.Caster = caster;
            this.Skill = skill;
            this.SkillLevel = level;
            this.Runtime = this.Caster.Core.SkillManager.Runtime.Clone() as Runtime;
            this.CurrentSection = 0;
            this.Acceleration = 1f;
            this.UnmappedSkillID = unmappedID;
            this.Source = SkillSource.Client;
            this.Stage = stage;
            if (this.Skill.CanBeAccelerated)
            {
                IAttributes attributes = this.Caster.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                if (attributes != null)
                {
                    // The attribute is in ten-thousandths: 10000 gives 1.0, and 12000 gives 1.2,
                    // so time runs 20% faster. Without an attribute component, the value stays 1.
                    this.Acceleration = ((float)attributes[EAttribute.ATTR_SKILL_ACCELERATION]) / 10000f;
                }
            }
            base.OnStateChanged += new ProcessStateChangedEventHandler(this.CastSkillProcess_OnStateChanged);
            // A skill with no sections counts as not loaded, so it is logged and loaded through
            // the skill manager.
            if (this.Skill.SectionCount == 0)
            {
                CLogProcessor.Instance().LOG_CRI("Skill {0} is not loaded", new object[] { this.Skill.ID });
                this.Caster.Core.SkillManager.LoadSkill(this.Skill.ID);
            }
        }

        /// <summary>
        /// Server-driven cast that takes acceleration as given, with its own copy of the skill
        /// runtime.
        /// </summary>
        public CastSkillProcess(CUnit caster, Skill skill, ushort level, float acceleration)
        {
            this.Caster = caster;
            this.Skill = skill;
            this.SkillLevel = level;
            this.Runtime = this.Caster.Core.SkillManager.Runtime.Clone() as Runtime;
            this.CurrentSection = 0;
            this.Acceleration = acceleration;
            // The server path has no separate unmapped ID, so it reuses the skill's own ID.
            this.UnmappedSkillID = skill.ID;
            this.Source = SkillSource.Server;
            this.Stage = SkillSource.Client;
            base.OnStateChanged += new ProcessStateChangedEventHandler(this.CastSkillProcess_OnStateChanged);
        }

        private void CastSkillProcess_OnStateChanged(object sender, ProcessStateChangedEventArgs e)
        {
            // Takes the skill and level of a CastSkillProcess set as this one's Child, if there is
            // one; the level is 0 when there is none.
            Skill prevSkill = (this.Child != null) && (this.Child is CastSkillProcess) ? ((CastSkillProcess)this.Child).Skill : null;
            ushort prevSkillLevel = (prevSkill == null) ? ((ushort)0) : ((CastSkillProcess)this.Child).SkillLevel;
            Message message = new SkillStateChangedMessage(this.Caster, this.Skill, 1, e.OldState, e.NewState, prevSkill, this.Source, this.Stage);
            // Posted on every state transition, before the death cleanup below.
            this.Caster.Core.MessageDispatcher.PostMessage(message);
            // Cleanup runs once the process is dead. The new delegate still removes the handler
            // added in OnInit, because delegates compare equal by target and method.
            if (base.IsDead)
            {
                this.Caster.Core.MessageDispatcher.RemoveHandler(MessageType.PlayerOperate, new MessageHandlerDelegate(this.OnPlayerOperated));
                // Restores movement only for skills that locked it in OnInit.
                if (!this.Skill.Movable)
                {
                    this.Caster.CanMove = true;
                }
                this.Caster.UnitAiMgr.CanSmallJump = this.Skill.CanJumpAfter;
                // Rotation follows the chained skill's AutoSteering, or is turned back on when
                // nothing follows.
                if (prevSkill != null)
                {
                    this.Caster.RotateOnSkillStateChange = prevSkill.AutoSteering;
                }
                else
                {
                    this.Caster.RotateOnSkillStateChange = true;
                }
                // Sends an outcome message only while a cast time was still running: Failed gives
                // a cancel, Aborted gives an interrupt, and any other state gives an end. Update
                // already posts the end message when the cast time runs out and sets CastTimeLeft
                // to 0, so that message is not sent twice.
                if ((this.Skill.CastTime > 0) && (this.CastTimeLeft > 0))
                {
                    if (e.NewState == ProcessState.Failed)
                    {
                        SkillCastingCancelledMessage msg = new SkillCastingCancelledMessage(this.Caster, this.Skill, this.SkillLevel);
                        this.Caster.Core.MessageDispatcher.PostMessage(msg);
                    }
                    else if (e.NewState == ProcessState.Aborted)
                    {
                        SkillCastingInterruptedMessage message3 = new SkillCastingInterruptedMessage(this.Caster, this.Skill, this.SkillLevel);
                        this.Caster.Core.MessageDispatcher.PostMessage(message3);
                    }
                    else
                    {
                        SkillCastingEndMessage message4 = new SkillCastingEndMessage(this.Caster, this.Skill, this.SkillLevel);
                        this.Caster.Core.MessageDispatcher.PostMessage(message4);
                    }
                }
                SkillEndMessage message5 = new SkillEndMessage(this.Caster, this.Skill, this.SkillLevel, prevSkill, prevSkillLevel, this.Source, this.Stage);
                this.Caster.Core.MessageDispatcher.PostMessage(message5);
                // Kills every effect timer so that none fires after the cast is over.
                if (this.timers != null)
                {
                    for (int i = 0; i < this.timers.Count; i++)
                    {
                        this.Caster.Core.TimerMgr.KillTimer(this.timers[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Registers an EffectTimer that runs stmt in rt with the timer manager, and keeps it so
        /// the death cleanup can kill it.
        /// </summary>
        public void CreateEffectTimer(uint interval, uint count, uint offset, IStatement stmt, Runtime rt)
        {
            if (this.timers == null)
            {
                this.timers = new List<CTimer>();
            }
            EffectTimer item = new EffectTimer(stmt, rt);
            this.Caster.Core.TimerMgr.SetTimer(item, "EffectTimer", interval, count, offset);
            this.timers.Add(item);
        }

        /// <summary>
        /// Receives PlayerOperate messages for all units, so it acts only on the caster's. Walking
        /// breaks the chain of an interruptible, non-movable skill. Charging fails the cast if the
        /// skill is interruptible or its cast time is still running. Other move states are ignored.
        /// </summary>
        private void OnPlayerOperated(Message msg)
        {
            PlayerOperateMessage message = msg as PlayerOperateMessage;
            if (ReferenceEquals(message.Unit, this.Caster))
            {
                EMoveState moveState = message.MoveState;
                switch (moveState)
                {
                    case EMoveState.MOVE_STATE_WALK:
                        if (this.Skill.Interruptible && !this.Skill.Movable)
                        {
                            base.BreakChain();
                        }
                        return;

                    case EMoveState.MOVE_STATE_CHARGE:
                        break;

                    default:
                        return;
                }
                if (this.Skill.Interruptible || (this.CastTimeLeft > 0))
                {
                    base.Fail();
                }
            }
        }

        public override bool OnInit()
        {
            // A missing skill, caster or scene fails the process before any message is posted.
            if (((this.Skill == null) || (this.Caster == null)) || (this.Caster.Scene == null))
            {
                base.Fail();
                return false;
            }
            // CastTimeLeft starts from the skill's cast time and is then reduced by scaled frame
            // time.
            this.CastTimeLeft = this.Skill.CastTime;
            Message message = new SkillBeginMessage(this.Caster, this.Skill, this.SkillLevel, this.Acceleration, this.Source, this.Stage);
            this.Caster.Core.MessageDispatcher.PostMessage(message);
            if (this.CastTimeLeft > 0)
            {
                Message message2 = new SkillCastingBeginMessage(this.Caster, this.Skill, this.SkillLevel, this.CastTimeLeft);
                this.Caster.Core.MessageDispatcher.PostMessage(message2);
            }
            if (!this.Skill.Movable)
            {
                this.Caster.CanMove = false;
            }
            this.Caster.Core.MessageDispatcher.AddHandler(MessageType.PlayerOperate, new MessageHandlerDelegate(this.OnPlayerOperated));
            return true;
        }

        /// <summary>
        /// Accepts only the first request, and only in offline scenes. The values are stored on
        /// TAOHUA, OFFLINE_ARENA and ZHENGBA maps, but no message is posted there.
        /// </summary>
        public void ScaleTime(float scaleCoef, uint scaleDuration)
        {
            if ((this.scaleTime == 0) && this.Caster.Scene.IsOfflineScene)
            {
                this.scaleCoef = scaleCoef;
                this.scaleTime = scaleDuration;
                if (((this.Caster.Scene != null) && (this.Caster.Scene.MapCfg.MapType != EMapType.EMT_TAOHUA)) && ((this.Caster.Scene.MapCfg.MapType != EMapType.EMT_OFFLINE_ARENA) && (this.Caster.Scene.MapCfg.MapType != EMapType.EMT_ZHENGBA)))
                {
                    Message message = new ScaleSkillTimeMessage(this.Caster, this.Skill, scaleCoef, scaleDuration);
                    this.Caster.Core.MessageDispatcher.PostMessage(message);
                }
            }
        }

        public override void Update(uint elapsedMS)
        {
            if (((this.Skill == null) || (this.Caster == null)) || (this.Caster.Scene == null))
            {
                base.Fail();
            }
            else
            {
                // Frame time is scaled by acceleration and truncated, so 33 ms at 1.2 gives 39.
                uint interval = (uint)(elapsedMS * this.Acceleration);
                this.elapsedTime += interval;
                if (this.CastTimeLeft > 0)
                {
                    // With 100 left and 39 ms steps, the value goes 61, then 22, then 0; the end
                    // message is posted on the step that reaches 0.
                    if (this.CastTimeLeft <= interval)
                    {
                        this.CastTimeLeft = 0;
                        Message message3 = new SkillCastingEndMessage(this.Caster, this.Skill, this.SkillLevel);
                        this.Caster.Core.MessageDispatcher.PostMessage(message3);
                    }
                    else
                    {
                        this.CastTimeLeft -= interval;
                    }
                }
                // At most one section runs per Update, even when several are due. CurrentSection
                // advances even when GetSection returns null; nextSectionTime then stays
                // unchanged, so the next section is tried on the next call.
                if (this.elapsedTime >= this.nextSectionTime)
                {
                    SkillSection section = this.Skill.GetSection(this.CurrentSection);
                    this.CurrentSection++;
                    if (section != null)
                    {
                        // Each section runs inside its own runtime scope, entered before the call
                        // and left after it.
                        this.Runtime.Restart = true;
                        this.Runtime.EnterScope();
                        // In the simulator, script exceptions propagate; elsewhere they are logged
                        // and the cast goes on. The logged section number is already incremented,
                        // so the first section logs as 1.
                        if (CSingletonCore.Instance().IsSimulator)
                        {
                            this.Caster.Core.SkillManager.Parser.CallFunction<object>(section.Action as IFunction, this.Runtime, new object[] { this.Caster });
                        }
                        else
                        {
                            try
                            {
                                if (section.Action != null)
                                {
                                    this.Caster.Core.SkillManager.Parser.CallFunction<object>(section.Action as IFunction, this.Runtime, new object[] { this.Caster });
                                }
                            }
                            catch (Exception exception)
                            {
                                CLogProcessor.Instance().LOG_CRI("Something wrong in skill script (id: {0}, section: {1}): {2}\r\n{3}", new object[] { this.Skill.ID, this.CurrentSection, exception.ToString(), exception.StackTrace });
                            }
                        }
                        this.Runtime.LeaveScope();
                        // Reports the chained child's skill ID, or 0 when there is none, together
                        // with the frame start time.
                        ushort nextSkillID = (this.Child != null) && (this.Child is CastSkillProcess) ? ((CastSkillProcess)this.Child).Skill.ID : ((ushort)0);
                        Message message4 = new SkillSectionEndMessage(this.Caster, this.Skill, this.SkillLevel, nextSkillID, this.Caster.Core.FrameBeginTime);
                        this.Caster.Core.MessageDispatcher.PostMessage(message4);
                        // The next threshold is the following section's StartTime, or the skill's
                        // Duration after the last section.
                        if (this.CurrentSection < this.Skill.SectionCount)
                        {
                            this.nextSectionTime = this.Skill.GetSection(this.CurrentSection).StartTime;
                        }
                        else
                        {
                            this.nextSectionTime = this.Skill.Duration;
                        }
                    }
                }
                // Both conditions are needed. With Duration 1000 and sections at 0 and 400, the
                // cast succeeds only when scaled elapsed time reaches 1000, after both sections
                // have run.
                if ((this.elapsedTime >= this.Skill.Duration) && (this.CurrentSection >= this.Skill.SectionCount))
                {
                    base.Succeed();
                }
            }
        }

        public CUnit Caster { get; private set; }

        public float Acceleration { get; private set; }

        /// <summary>
        /// Remaining cast time in acceleration-scaled milliseconds; 0 once casting is over.
        /// </summary>
        public uint CastTimeLeft { get; private set; }

        public int CurrentSection { get; private set; }

        public SkillSource Source { get; private set; }

        public SkillSource Stage { get; private set; }

        public Skill Skill { get; private set; }

        public ushort SkillLevel { get; private set; }

        public Runtime Runtime { get; private set; }

        /// <summary>
        /// Publicly settable, unlike the other properties.
        /// </summary>
        public ushort UnmappedSkillID { get; set; }
    }
}
