/*
 * Keeps one unit's learned skills with their levels, SP pools and use counts, and turns cast
 * requests into CastSkillProcess objects. A local cast first passes CanCast, which checks the
 * mapped skill, exclusivity, learning, SP, life, status, move state, cooldowns and use limits.
 * Server-driven casts skip those checks and deduct SP afterwards. The single exclusive process
 * lives in ExclusiveSkill and the others in InclusiveSkills, and SkillProcess_OnStateChanged keeps
 * both in step, counts uses and refunds SP on failed casts. Init must run before PostInit, which
 * learns skills from the role item and hero skill groups and subscribes to unit, status and
 * attribute events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;
using GameCore;
using core.unit;
using core.buff;
using core.message;

namespace core.skill
{
    /// <summary>
    /// One instance serves one unit: Owner is set in Init, and Owner.Owner, the parent unit when
    /// there is one, is where SP gains and attack notifications are passed on to.
    /// </summary>
    public class LearnedSkill : IUnitComponent
    {
        public EUnitComponentType Type
        {
            get
            {
                return EUnitComponentType.LearnedSkill;
            }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public GameCore.CUnit Owner { get; private set; }

        /// <summary>
        /// 排他技能
        /// </summary>
        public core.process.CastSkillProcess ExclusiveSkill { get; private set; }
        /// <summary>
        /// 非排他技能
        /// </summary>
        public List<core.process.CastSkillProcess> InclusiveSkills { get; private set; }

        /// <summary>
        /// Entries are created only by LearnSkill and keyed by the ID it was given. SP, level and
        /// use count are looked up by the resolved skill's own ID, so a mapped replacement skill
        /// only has them if that ID was learned too.
        /// </summary>
        private Dictionary<ushort, SkillInfo> skillMap = new Dictionary<ushort, SkillInfo>();    // id到原始技能的映射
        /// <summary>
        /// Written by MapSkill and removed by UnmapSkill. GetRealSkill follows one hop only, so
        /// mapping A to B and B to C still resolves A to B.
        /// </summary>
        private Dictionary<ushort, ushort> skillIDMap = new Dictionary<ushort, ushort>();         // id到现在技能id的映射
        /// <summary>
        /// Holds unit IDs for which OnKill has already fired. The whole set is emptied by a
        /// KilledUnitsCleaner process attached after each kill, so repeated hits on one dead target
        /// before that process runs raise OnKill once.
        /// </summary>
        private HashSet<uint> killedUnits = new HashSet<uint>();
        /// <summary>
        /// Stores one pending cast request that CastSkill could not start, with 0 meaning none. A
        /// newer request overwrites an older one. It is retried when a process dies with no child,
        /// or when stun, sleep, silence or freeze ends, and it is dropped on leaving a scene.
        /// </summary>
        private ushort serverRequestID;
        /// <summary>
        /// Gate for chaining a regular auto-attack in CastNextSkill(id). It is set by the
        /// parameterless CastNextSkill, cleared by every exclusive cast, and also cleared by each
        /// CastNextSkill(id) call that gets past the gate.
        /// </summary>
        private bool canCastNext;

        /// <summary>
        /// Frame time used as the start of every skill's InitCoolDown. It stays 0 until the first
        /// scene entry, and on battlefield maps it is reset on every entry.
        /// </summary>
        private uint firstEnterSceneTime = 0;

        public LearnedSkill()
        {
            // Created here, not in Init, so FindSkillProcess, CancelSkill and the state handler
            // can iterate it on an instance that has not been initialised.
            this.InclusiveSkills = new List<core.process.CastSkillProcess>();
        }

        /// <summary>
        /// Sets the static flag back so the next Init call registers the message handlers again,
        /// this time on that unit's dispatcher.
        /// </summary>
        public static void SetFirstInit()     
        {
            LearnedSkill.firstInit = true;
        }


        #region 检查技能是否能够释放

        /// <summary>
        /// 是否能释放技能
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CanCast(ushort id)
        {
            // The requested ID is resolved through skillIDMap first. Every later check uses the
            // resolved skill's ID, so a mapped skill is judged by its own learning, SP, cooldown
            // and limits. An unknown ID is logged and refused.
            Skill skill = this.GetRealSkill(id);
            //技能存在
            if (skill == null)
            {
                CLogProcessor.Instance().LOG_CRI("Skill {0} not found", id);
                return false;
            }

            #region 动作是否有冲突
            // An exclusive skill is refused only while the running exclusive process is not
            // interruptible. With an interruptible one running, the check passes and CastSkill
            // chains the new process as its Child instead of replacing it.
            if (skill.Exclusive)
            {
                //上个技能是否可以中断，不能则下个排他性技能不能释放
                if (this.ExclusiveSkill != null && !this.ExclusiveSkill.Skill.Interruptible)
                {
                    return false;
                }
            }
            #endregion	

            //已经习得技能
            if (NeedToLearnedSkill(skill.ID) && !this.HasLearnedSkill(skill.ID))
            {
                // Skills marked NeedToLearn must have a level above 0 in skillMap. Skills without
                // that flag may be cast unlearned, and then get level 0.
                return false;
            }
            //检查SP能量不够不能释放技能
            if(!_CheckSP(skill.ID))
            {
                return false;
            }
            // The remaining checks are shared with CastNextSkill(id), which calls _CanCastNext
            // directly and so skips the exclusivity, learning and SP checks above.
            return _CanCastNext(skill);
        }

        private bool _CanCastNext(Skill skill)
        {
            ushort id = skill.ID;
            // The attribute component is used without a null test here, so every caster is
            // expected to have one.
            IAttributes attr = this.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;

            //如果已经死亡且不在死亡过程中，则不能释放技能
            if (attr.IsDead && !attr.IsDying)
            {
                // A dead unit that is still in its dying phase passes this check. Only a unit that
                // is dead and past dying is refused.
                return false;
            }
            //检查物理状态和移动物理状态
            if (!this._CheckStatus(skill) || !this._CheckMoveState(skill))
            {
                // Status is checked before move state; either one failing refuses the cast.
                return false;
            }
            //检查是否冷却中, IsCooling包含检查技能共享CD逻辑
            if (this._IsCooling(id))
            {
                // Uses the resolved ID, so cooldowns set on the mapped skill are the ones that
                // apply.
                return false;
            }
            //检查技能是否次数已经使用完
            if (this._CastLimitsLeft(skill) == 0)
            {
                // Only an exact 0 refuses. The -1 returned for unlimited, unknown or unlearned
                // skills passes.
                return false;
            }
            return true;
        }

        private bool _CheckStatus(Skill skill)
        {
            // With no status component on the owner, no status can block a cast.
            UnitStatus unitStatus = this.Owner.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (unitStatus != null)
            {                
                // Stun, sleep, dread and freeze are tested only for skills with CheckStatus set;
                // other skills may be cast under all four.
                if (skill.CheckStatus)
                {
                    if (unitStatus[EUnitStatus.Stun])
                    {
                        return false;
                    }

                    if (unitStatus[EUnitStatus.Sleep])
                    {
                        return false;
                    }

                    if (unitStatus[EUnitStatus.Dread])
                    {
                        return false;
                    }

                    if (unitStatus[EUnitStatus.Freeze])
                    {
                        return false;
                    }

                }

                //不检测技能检测物理状态，默认检测沉默
                if (skill.CheckSilence && unitStatus[EUnitStatus.Silence] && !skill.IsRegular)
                {
                    // Silence is tested apart from the CheckStatus flag above, through its own
                    // CheckSilence flag. Regular skills are never blocked by silence.
                    return false;
                }
            }
            return true;
        }

        private bool _CheckMoveState(Skill skill)
        {
            // Only hit-fly, hit-float and hit-down block a cast, and only for skills with
            // CheckMoveState set. Every other move state passes.
            if (skill.CheckMoveState)
            {
                EMoveState moveState = this.Owner.GetMoveState();
                switch (moveState)
                {
                    case EMoveState.MOVE_STATE_HITFLY:
                    case EMoveState.MOVE_STATE_HITFLOAT:
                    case EMoveState.MOVE_STATE_HITDOWN:
                        return false;
                }
            }
            return true;
        }

        private bool _CheckSP(ushort id)
        {
            //检测能量, 角色和宠物都有能量池，不只检查角色的
            uint totalSP = this.TotalSP(id);
            // The skill's SP value is the cost and the learned entry's SP is the pool. Example:
            // cost 100 with pool 60 is refused, and pool 100 or more passes. A cost of 0 always
            // passes, an unlearned ID has a pool of 0, and in the simulator the check is skipped.
            uint currentSP = this.CurrentSP(id);
            if (!CSingletonCore.Instance().IsSimulator && totalSP > 0 && currentSP < totalSP)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否处于已经激活状态, 在某个buff下才触发条件
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsActivated(ushort id)
        {
            // Skills not marked Activable always count as activated. An activable skill needs a
            // buff with its ActivatedBuffID on the owner, and an owner with no buff list counts as
            // activated.
            Skill skill = this.GetRealSkill(id);
            //技能存在
            if (skill == null)
            {
                CLogProcessor.Instance().LOG_CRI("Skill {0} not found", id);
                return false;
            }

            if (skill.Activable)
            {
                BuffList buffList = this.Owner.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (buffList != null)
                {
                    return buffList.FindBuffByID(skill.ActivatedBuffID) != null;
                }
            }
            return true;
        }

        #endregion

        #region 检查CD是否完成
        
        /// <summary>
        /// 检查CD是否完成
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsCooling(ushort id)
        {
            // Resolves the mapping before checking. An unknown ID is logged and reported as not
            // cooling, so callers cannot tell it apart from a ready skill.
            Skill skill = this.GetRealSkill(id);
            //技能存在
            if (skill == null)
            {
                CLogProcessor.Instance().LOG_CRI("Skill {0} not found", id);
                return false;
            }

            return this._IsCooling(skill.ID);
        }

        private bool _IsCooling(ushort id)
        {
            // Looks up the ID as given, without mapping; public callers resolve it first.
            Skill skill = this.Owner.Core.SkillManager.Find(id);
            //技能未找到
            if (skill == null)
            {
                return false;
            }
            
            // Without a cooldown list the skill is never cooling. That includes the entry cooldown
            // below, because this return comes first.
            CoolDownList coolDownList = this.Owner.GetComponent(EUnitComponentType.CoolDownList) as CoolDownList;
            if (coolDownList == null)
            {
                return false;
            }

            //检查技能自身CD
            if (coolDownList.IsCooling(skill.CoolDownID))
            {
                // The skill's own cooldown is checked first, then the shared group cooldown, then
                // the scene-entry cooldown; the first active one answers.
                return true;
            }  

            //检查技能共享CD
            if (coolDownList.IsCooling(skill.SharedCoolDownID))
            {
                return true;
            }  

            // 检查进入场景的初始CD
            if ((uint)(this.Owner.Core.FrameBeginTime - (uint)this.firstEnterSceneTime) <= skill.InitCoolDown)
            {
                // Elapsed time is an unsigned difference and the bound is inclusive. Example:
                // entry at 5000, now 7000, InitCoolDown 3000 gives 2000 ≤ 3000, so it is cooling,
                // and at 8000 it is still cooling. A frame time earlier than the entry wraps to a
                // large value and reads as not cooling.
                return true;
            }

            return false;
        }

        /// <summary>
        /// return total cd time
        /// </summary>
        /// <returns></returns>
        public int GetCDTotalTime(ushort id)
        {
            // Picks whichever cooldown has the most time left and returns that cooldown's full
            // length, so a UI can show progress against the right total.
            Skill skill = this.GetRealSkill(id);
            //技能存在
            if (skill == null)
            {
                CLogProcessor.Instance().LOG_CRI("Skill {0} not found", id);
                return 0;
            }

            CoolDownList coolDownList = this.Owner.GetComponent(EUnitComponentType.CoolDownList) as CoolDownList;
            if (coolDownList == null)
            {
                return 0;
            }

            //检查技能自身CD
            int leftCD = coolDownList.LeftTime(skill.CoolDownID);

            //检查技能共享CD
            int leftSharedCD = coolDownList.LeftTime(skill.SharedCoolDownID);

            // Remaining entry cooldown, counted only when time has passed since entry. Example:
            // entry 5000, now 6000, InitCoolDown 3000 gives 3000 − 1000 = 2000. Once the elapsed
            // time reaches InitCoolDown it stays 0.
            int leftInitCD = 0;
            if (skill.InitCoolDown > 0 && this.Owner.Core.FrameBeginTime > this.firstEnterSceneTime)
            {
                uint timeout = this.Owner.Core.FrameBeginTime - this.firstEnterSceneTime;
                if ((int)timeout < skill.InitCoolDown)
                {
                    leftInitCD = (int)skill.InitCoolDown - ((int)timeout);
                }
            }

            // Fetched before the comparisons because both the first branch and the leftCD < 0
            // fallback return it.
            int totalTime = coolDownList.TotalTime(skill.CoolDownID);
            //注意：0也视为冷却中，而-1表示根本不在冷却中
            if (leftCD > leftSharedCD && leftCD > leftInitCD)
            {
                return totalTime;
            }
            else if (leftSharedCD > leftCD && leftSharedCD > leftInitCD)
            {
                return coolDownList.TotalTime(skill.SharedCoolDownID);
            }
            else if (leftInitCD > leftCD && leftCD >= 0)
            {
                // Reached only while the own cooldown is at least 0. Example: leftCD −1, shared
                // −1, entry 1500 fails this test on leftCD >= 0 and falls to the next branch,
                // which returns the own cooldown's total.
                return skill.InitCoolDown;
            }
            else if (leftCD < 0)
            {
                return totalTime;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 剩余CD时间
        /// </summary>
        /// <returns></returns>
        public int GetCDLeftTime(ushort id)
        {
            // Uses the same selection as GetCDTotalTime but returns time left. The final branch
            // returns leftCD unchanged, which may be −1.
            Skill skill = this.GetRealSkill(id);
            //技能存在
            if (skill == null)
            {
                CLogProcessor.Instance().LOG_CRI("Skill {0} not found", id);
                return 0;
            }

            CoolDownList coolDownList = this.Owner.GetComponent(EUnitComponentType.CoolDownList) as CoolDownList;
            if (coolDownList==null)
            {
                return 0;
            }
            
            //检查技能自身CD
            int leftCD = coolDownList.LeftTime(skill.CoolDownID);

            //检查技能共享CD
            int leftSharedCD = coolDownList.LeftTime(skill.SharedCoolDownID);


            // Same entry-cooldown arithmetic as in GetCDTotalTime. Example: entry 5000, now 5500,
            // InitCoolDown 2000 gives 1500.
            int leftInitCD = 0;
            if (skill.InitCoolDown > 0 && this.Owner.Core.FrameBeginTime > this.firstEnterSceneTime)
            {
                uint timeout = this.Owner.Core.FrameBeginTime - this.firstEnterSceneTime;
                if ((int)timeout < skill.InitCoolDown)
                {
                    leftInitCD = (int)skill.InitCoolDown - ((int)timeout);
                }
            }

            //注意：0也视为冷却中，而-1表示根本不在冷却中
            if (leftCD > leftSharedCD && leftCD > leftInitCD)
            {
                return leftCD;
            }
            else if (leftSharedCD > leftCD && leftSharedCD > leftInitCD)
            {
                return leftSharedCD;
            }
            else if (leftInitCD > leftCD && leftCD >= 0)
            {
                // As in GetCDTotalTime, the entry cooldown wins only while leftCD is at least 0.
                // With leftCD −1, shared −1 and entry 1500, the method returns −1.
                return leftInitCD;
            }
            else
            {
                return leftCD;
            }
        }

        #region 技能次数

        /// <summary>
        /// 技能还能使用的次数
        /// </summary>
        /// <returns></returns>
        public int CastLimitsLeft(ushort id)
        {
            // Resolves the mapping and passes a null skill through, which _CastLimitsLeft reports
            // as −1.
            Skill skill = this.GetRealSkill(id);
            return this._CastLimitsLeft(skill);
        }

        private int _CastLimitsLeft(Skill skill)
        {
            SkillInfo info;
            // -1 means unlimited: the skill is unknown, has no CastLimits, or is not in skillMap.
            // Only a result of exactly 0 blocks a cast in _CanCastNext. A CastCount at or above
            // the limit gives 0.
            if (skill !=null && skill.CastLimits > 0 && this.skillMap.TryGetValue(skill.ID, out info))
            {
                int leftCount = skill.CastLimits - info.CastCount;
                return leftCount < 0 ? 0 : leftCount;
            }
            return -1;
        }

        #endregion

        #endregion
 
        #region 释放技能
        
        #region 客户端本地释放技能

        /// <summary>
        /// 客户端本地释放技能
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public core.process.CastSkillProcess CastSkill(ushort id)
        {
            //判断技能是否可以释放
            if (!this.CanCast(id))
            {
                return null;
            }

            // Fetched again because CanCast does not hand its resolved skill back; CanCast has
            // already refused a null here.
            Skill skill = this.GetRealSkill(id);
            if (skill == null)
            {
                return null;
            }

            if (skill.Exclusive)
            {
                // An exclusive cast closes the chaining gate, so a pending auto-attack follow-up
                // cannot chain onto it without a fresh CastNextSkill() call.
                this.canCastNext = false;
            }

            // The level is read under the resolved ID and is 0 when a skill without NeedToLearn
            // was never learned.
            ushort refLevel = this.GetSkillLevel(skill.ID);
            // Processes started outside an online scene are marked ClientOffline, and
            // CastNextServerSkill refuses to chain server skills onto such parents.
            SkillSource skillSource = this.Owner.Scene != null && this.Owner.Scene.IsOnlineScene ? SkillSource.Client : SkillSource.ClientOffline;
            core.process.CastSkillProcess skillProcess = new core.process.CastSkillProcess(this.Owner, skill, refLevel, id, skillSource);
            // Every process gets this handler, which registers it on Ready to Running, removes it
            // on death, counts uses and refunds SP.
            skillProcess.OnStateChanged += SkillProcess_OnStateChanged;

            // The process is attached to the process manager when nothing exclusive is running or
            // the new skill is inclusive. An exclusive one is stored in ExclusiveSkill at once,
            // before it starts running.
            if (this.ExclusiveSkill == null || !skill.Exclusive)
            {                
                this.Owner.Core.ProcessManager.Attach(skillProcess);
                if (skill.Exclusive)
                {
                    this.ExclusiveSkill = skillProcess;
                }
            }
            //排他性技能不能中断，只能被链式引用
            else
            {
                // The process is not attached here; it is reachable only as the running exclusive
                // process's Child. Any child queued earlier is replaced.
                this.ExclusiveSkill.Child = skillProcess;
            }

            return skillProcess;
        }

        /// <summary>
        /// 释放上一个技能的后继技能
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public core.process.CastSkillProcess CastNextSkill(ushort id)
        {
            // Unlike CastSkill, this path skips CanCast, so learning, SP and exclusivity are not
            // checked. Only _CanCastNext runs, and only when a new child has to be built.
            Skill skill = this.GetRealSkill(id);
            if (skill == null)
            {
                return null;
            }

            // Prefers the process manager's current process when it is a skill cast, and falls
            // back to ExclusiveSkill.
            core.process.CastSkillProcess currentSkillProcess = this.Owner.Core.ProcessManager.CurrentProcess as core.process.CastSkillProcess;
            if (currentSkillProcess == null)
            {
                currentSkillProcess = this.ExclusiveSkill;
            }
            if(currentSkillProcess == null)
            {
                return null;
            }

            //排他技能是否失败
            if (currentSkillProcess.IsDead)
            {
                // A parent that has already finished cannot take a successor.
                return null;
            }

            //下面是普通一击判出
            if (!CSingletonCore.Instance().IsSimulator && currentSkillProcess.Skill.IsRegular && Owner.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK)
            {
                // Outside the simulator, a regular attack run by auto-attack AI chains only after
                // CastNextSkill() has opened the gate.
                if (canCastNext == false)
                {
                    return null;
                }
            }

            // The gate is closed on every call that reaches here, so one CastNextSkill() allows
            // one chained attack.
            this.canCastNext = false;
            // If a child was already queued, for example by CastSkill during an exclusive process,
            // that child is used and the requested ID is not built. The later Exclusive test still
            // uses the requested skill.
            if (currentSkillProcess.Child == null)
            {
                //判断技能是否可以释放
                if (!this._CanCastNext(skill))
                {
                    return null;
                }

                ushort refLevel = this.GetSkillLevel(skill.ID);
                SkillSource skillSource = this.Owner.Scene != null && this.Owner.Scene.IsOnlineScene ? SkillSource.Client : SkillSource.ClientOffline;
                core.process.CastSkillProcess skillProcess = new core.process.CastSkillProcess(this.Owner, skill, refLevel, id, skillSource);
                skillProcess.OnStateChanged += SkillProcess_OnStateChanged;
                currentSkillProcess.Child = skillProcess;
            }

            if (currentSkillProcess.Child != null)
            {
                // The parent is marked succeeded only after its Child is set, so the successor is
                // attached to it at that point.
                currentSkillProcess.Succeed();

                core.process.CastSkillProcess child = currentSkillProcess.Child as core.process.CastSkillProcess;
                if (skill.Exclusive)
                {
                    this.ExclusiveSkill = child;
                }
                return child;
            }
            return null;
        }

        /// <summary>
        /// 立即释放技能
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public core.process.CastSkillProcess CastSkillImmediately(ushort id)
        {
            // Runs the same checks and chaining as CastSkill but starts the process through
            // RunImmediately. It also clears the chaining gate for inclusive skills as well as
            // exclusive ones.
            if (!this.CanCast(id))
            {
                return null;
            }

            Skill skill = this.GetRealSkill(id);
            if (skill == null)
            {
                return null;
            }

            this.canCastNext = false;

            ushort refLevel = this.GetSkillLevel(skill.ID);
            SkillSource skillSource = this.Owner.Scene != null && this.Owner.Scene.IsOnlineScene ? SkillSource.Client : SkillSource.ClientOffline;
            core.process.CastSkillProcess skillProcess = new core.process.CastSkillProcess(this.Owner, skill, refLevel, id, skillSource);
            skillProcess.OnStateChanged += SkillProcess_OnStateChanged;

            if (this.ExclusiveSkill == null || !skill.Exclusive)
            {
                // ExclusiveSkill is set before RunImmediately, so it is already in place while
                // that call runs.
                if (skill.Exclusive)
                {
                    this.ExclusiveSkill = skillProcess;
                }
                this.Owner.Core.ProcessManager.RunImmediately(skillProcess);
            }
            //排他性技能不能中断，只能被链式引用
            else
            {
                this.ExclusiveSkill.Child = skillProcess;
            }

            return skillProcess;
        }

        #endregion

        #region 服务器返回释放技能

        /// <summary>
        /// 
        /// 1.SourceSkillProcess表示释放技能进程
        /// 2.HitSkillProcess表示击中技能进程
        /// 无法先行释放击中技能进程SP的问题！！，服务器会依次释放SourceSkillProcess和HitSkillProcess
        /// 1.如果发现HitSkillProcess进程存在，说明SourceSkillProcess = HitSkillProcess
        /// 2.如果发现领先服务器的客户端SourceSkillProcess成功释放，根据技能引用关系释放HitSkillProcess
        /// 
        /// ！！客户端在SourceSkillProcess释放之前发送的第一个请求都要放在HitSkillProcess释放之前，都要设置为ClientSkillProcessChild之后发送请求。
        ///     1.技能等级的发送
        ///     2.第一个技能动作覆盖动作发生的时间
        ///     3.第一个技能确定发生时的动作时间
        /// </summary>
        public core.process.CastSkillProcess CastServerSkill(ushort id, ushort level, float acceleration)
        {
            // Server casts use the raw ID with no mapping and no CanCast checks. Level and
            // acceleration come from the caller instead of skillMap.
            Skill skill = this.Owner.Core.SkillManager.Find(id);
            if (skill == null)
            {
                return null;
            }

            if (skill.Exclusive)
            {
                this.canCastNext = false;
            }

            core.process.CastSkillProcess skillProcess = new core.process.CastSkillProcess(this.Owner, skill, level, acceleration);
            skillProcess.OnStateChanged += SkillProcess_OnStateChanged;

            if (skill.Exclusive)
            {
                if (this.ExclusiveSkill != null)
                {
                    // The same exclusive skill already running is treated as a duplicate and
                    // ignored. A different one aborts the current exclusive process before taking
                    // its place.
                    if (skill.ID != this.ExclusiveSkill.Skill.ID)
                    {
                        this.InterruptSkill();
                    }
                    else
                    {
                        return null;
                    }
                }

                this.ExclusiveSkill = skillProcess;
            }

            // Init is called instead of attaching to the process manager. SP is deducted
            // afterwards and only if the pool covers the whole cost, so a short pool leaves SP
            // untouched and the cast still goes ahead.
            skillProcess.Init();

            //消耗SP
            this.ConsumeSP(id);
            return skillProcess;            
        }

        public core.process.CastSkillProcess FindSkillProcess(ushort id)
        {
            // Searches the exclusive process first, then the inclusive list in order, and returns
            // the first process whose skill ID matches.
            if (this.ExclusiveSkill != null && this.ExclusiveSkill.Skill.ID == id)
            {
                return this.ExclusiveSkill;
            }

            for (int i = 0; i < this.InclusiveSkills.Count; ++i)
            {
                if (this.InclusiveSkills[i].Skill.ID == id)
                {
                    return this.InclusiveSkills[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 释放上一个技能的后继技能
        /// </summary>
        /// <param name="currentID"></param>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="acceleration"></param>
        /// <returns></returns>
        public core.process.CastSkillProcess CastNextServerSkill(ushort currentID, ushort id, ushort level, float acceleration)
        {
            Skill skill = this.Owner.Core.SkillManager.Find(id);
            if (skill == null)
            {
                return null;
            }

            // The parent is found by its skill ID among tracked processes only, so a parent that
            // has not reached Running yet is not found.
            core.process.CastSkillProcess currentSkillProcess = this.FindSkillProcess(currentID);
            if (currentSkillProcess == null)
            {
                return null;
            }

            //原因是这种情况，客户端不发送下一个技能，服务器发送下一个技能，此时releasedID=includeID的问题
            if (currentSkillProcess.Source == SkillSource.ClientOffline)
            {
                // Refused with a log, because an offline client cast has no server-side
                // counterpart to chain onto.
                CLogProcessor.Instance().LOG_CRI("Current client skill {0}, next server skill {1}", currentID, id);
                return null;
            }
            
            if (skill.Exclusive)
            {
                this.canCastNext = false;
            }

            core.process.CastSkillProcess skillProcess = new core.process.CastSkillProcess(this.Owner, skill, level, acceleration);
            skillProcess.OnStateChanged += SkillProcess_OnStateChanged;
            // The child is set before the parent's Succeed, in the same order as CastNextSkill,
            // and the parent is succeeded without any cast checks.
            currentSkillProcess.Child = skillProcess;
            currentSkillProcess.Succeed();

            if (skill.Exclusive)
            {
                this.ExclusiveSkill = skillProcess;
            }

            skillProcess.Init();

            //消耗SP
            this.ConsumeSP(id);
            return skillProcess;            
        }

        public void ResponseServerRequest(ushort id)
        {
            // A refused local cast is remembered and retried later from the state and status
            // handlers.
            if (this.CastSkill(id) == null)
            {
                this.serverRequestID = id;
            }
        }

        public void CastNextSkill()
        {
            // Opens the gate that CastNextSkill(id) checks for auto-attacking regular skills. It
            // stays open until the next exclusive cast or chain.
            this.canCastNext = true;
        }

        /// <summary>
        /// 如果技能结束，如果有后续技能，则释放后继技能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SkillProcess_OnStateChanged(object sender, core.process.ProcessStateChangedEventArgs e)
        {
            // A dead process is removed from whichever slot its skill type uses. An exclusive
            // death clears ExclusiveSkill without checking that the field still holds this
            // process.
            core.process.CastSkillProcess skillProcess = sender as core.process.CastSkillProcess;
            Skill skill = skillProcess.Skill;
            if (skillProcess.IsDead)
            {
                if (skill.Exclusive)
                {
                    this.ExclusiveSkill = null;
                }
                else
                {
                    this.InclusiveSkills.Remove(skillProcess);
                }

                if (e.NewState == core.process.ProcessState.Failed && skillProcess.CastTimeLeft > 0 && skill.SP > 0)
                {
                    // Half the cost is refunded with integer division when a cast fails with cast
                    // time still left. Example: cost 101 refunds 50. The refund goes through
                    // _AddSP, so recovery percent and the MaxSP cap apply.
                    this.AddSP(skill.ID, skill.SP / 2);
                }

                /*
                 * 如果当前有技能的引导时间,则会延迟发送后续技能请求,
                 * 那么后续技能对应的服务器消息回来时也会延迟,从而导致
                 * kMsgSkillEnd消息时可能该技能已经没了
                 */
                if ((skillProcess.Child == null) && (0 != this.serverRequestID))
                {
                    // The pending request is retried only when the dead process has no successor
                    // queued, and it is cleared whether or not this retry succeeds.
                    this.CastSkill(this.serverRequestID);
                    this.serverRequestID = 0;
                }
            }
            else
            {
                // Registration happens on Ready to Running, so queued children and server
                // processes enter the tracking lists only once they actually start.
                if (e.OldState == core.process.ProcessState.Ready && e.NewState == core.process.ProcessState.Running)
                {    
                    if(skill.Exclusive)
                    {                    
                        this.ExclusiveSkill = skillProcess;
                    }
                    else
                    {
                        this.InclusiveSkills.Add(skillProcess);
                    }

                    SkillInfo skillInfo;
                    // The use count is taken when the process first goes from Ready to Running,
                    // not when it is requested. A cast rejected before it starts does not consume
                    // a use.
                    if (this.skillMap.TryGetValue(skill.ID, out skillInfo))
                    {
                        ++skillInfo.CastCount;
                    }
                    if (this.OnSkillStarted != null)
                    {
                        // Subscribers get the process right after it is registered and its use
                        // counted.
                        this.OnSkillStarted(skillProcess);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 打断技能
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CancelSkill(ushort id)
        {
            // Fails the first matching process, exclusive first. The return value tells whether
            // one was found.
            if (this.ExclusiveSkill != null && this.ExclusiveSkill.Skill.ID == id)
            {
                this.ExclusiveSkill.Fail();
                return true;
            }

            for (int i = 0; i < this.InclusiveSkills.Count; ++i)
            {
                if (this.InclusiveSkills[i].Skill.ID == id)
                {
                    this.InclusiveSkills[i].Fail();
                    return true;
                }
            }
            return false;
        }

        public void SkillSucceed(ushort id)
        {
            // Succeeds the first matching process, exclusive first, and does nothing when none
            // matches.
            if (this.ExclusiveSkill != null && this.ExclusiveSkill.Skill.ID == id)
            {
                this.ExclusiveSkill.Succeed();
                return;
            }

            for (int i = 0; i < this.InclusiveSkills.Count; ++i)
            {
                if (this.InclusiveSkills[i].Skill.ID == id)
                {
                    this.InclusiveSkills[i].Succeed();
                    return;
                }
            }
        }


        /// <summary>
        /// 取消技能
        /// </summary>
        /// <returns></returns>
        public bool CancelSkill()
        {
            // Fails the exclusive process, while InterruptSkill aborts it. The state handler
            // refunds SP only when the new state is Failed.
            if (this.ExclusiveSkill != null)
            {
                this.ExclusiveSkill.Fail();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// 立刻中断技能
        /// </summary>
        /// <returns></returns>
        public bool InterruptSkill()
        {
            if (this.ExclusiveSkill != null)
            {
                // Used for stun, sleep, freeze, silence, dying, leaving a scene and server
                // overrides; inclusive processes are left running.
                this.ExclusiveSkill.Abort();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 中止后继技能
        /// </summary>
        /// <returns></returns>
        public bool CancelNextSkill()
        {
            if (this.ExclusiveSkill != null)
            {
                // Affects only the exclusive process's chain; inclusive processes keep their
                // successors.
                this.ExclusiveSkill.BreakChain();
                return true;
            }
            return false;
        }
        
        #endregion

        #region 消息处理

        private static void OnDied(Message msg)
        {
        }

        private static void OnHurt(Message msg)
        {
        }

        private static void OnSkillEnd(Message msg)
        {
            CUnit caster = (msg as SkillEndMessage).Caster;
            Skill skill = (msg as SkillEndMessage).Skill;
            if (caster != null)
            {
            }
        }

        private static void OnHitBack(Message msg)
        {
            // Moves the target toward Destination over Duration; the caster plays no part.
            SkillHitBackMessage sMsg = msg as SkillHitBackMessage;
            if (sMsg.Target != null)
            {
                sMsg.Target.Core.PathMgr.RequestHitBack(sMsg.Target, new CGeometry2D.CPoint(sMsg.Destination), sMsg.Duration, false);
            }
        }

        private static void OnHitFly(Message msg)
        {
            SkillHitFlyMessage sMsg = msg as SkillHitFlyMessage;
            if (sMsg.Target != null)
            {
                //计算仇恨角度
                float angle = CGeometry2D.GetAngleByFaceVec(new CGeometry2D.CPoint(sMsg.Target.Position.Coordinate.m_fX - sMsg.Destination.m_fX
                    , sMsg.Target.Position.Coordinate.m_fZ - sMsg.Destination.m_fZ));
                //休正角度
                sMsg.Target.Core.PathMgr.RequestRotate(sMsg.Target, angle, false);
                sMsg.Target.Core.PathMgr.RequestHitFly(sMsg.Target, new CGeometry2D.CPoint(sMsg.Destination), sMsg.MoveDuration, sMsg.TotalDuration, false);
            }
        }

        private static void OnCharge(Message msg)
        {
            SkillChargeMessage sMsg = msg as SkillChargeMessage;
            // A free charge needs only a caster and passes the inverse of CheckBoundingBox. Any
            // other charge type needs both caster and target, and a free charge with no caster
            // does nothing.
            if (sMsg.Caster != null && sMsg.ChargeType == ESkillChargeType.ESCT_FREE)
            {
                sMsg.Caster.UnitAiMgr.StartFreeCharge(sMsg.TargetSkillID, !sMsg.CheckBoundingBox, sMsg.SpeedOrTime, sMsg.MaxTime);
            }
            else if (sMsg.Caster != null && sMsg.Target != null)
            {
                sMsg.Caster.UnitAiMgr.StartSkillCharge(sMsg.Target.UnitID, sMsg.TargetSkillID, sMsg.CheckBoundingBox, sMsg.SpeedOrTime, sMsg.ChargeType, sMsg.MaxTime);
            }
        }

        private static void OnDown(Message msg)
        {
            SkillDownMessage sMsg = msg as SkillDownMessage;
            if (sMsg.Target != null)
            {
                if (sMsg.Caster != null)
                {
                    // The target is turned to face the caster (caster minus target) only when a
                    // caster is known; the hit-down is applied either way.
                    float angle = CGeometry2D.GetAngleByFaceVec(new CGeometry2D.CPoint(sMsg.Caster.Position.Coordinate.m_fX - sMsg.Target.Position.Coordinate.m_fX,
                        sMsg.Caster.Position.Coordinate.m_fZ - sMsg.Target.Position.Coordinate.m_fZ));                    
                    sMsg.Target.Core.PathMgr.RequestRotate(sMsg.Target, angle, false);
                }
                sMsg.Target.Core.PathMgr.RequestHitDown(sMsg.Target, sMsg.Duration, false);
            }
        }

        private static void OnFloat(Message msg)
        {
            SkillFloatMessage sMsg = msg as SkillFloatMessage;
            if (sMsg.Target != null)
            {
                if (sMsg.Caster != null)
                {
                    // Same facing rule as OnDown: turn toward the caster if known, then float for
                    // Duration.
                    float angle = CGeometry2D.GetAngleByFaceVec(new CGeometry2D.CPoint(sMsg.Caster.Position.Coordinate.m_fX - sMsg.Target.Position.Coordinate.m_fX,
                        sMsg.Caster.Position.Coordinate.m_fZ - sMsg.Target.Position.Coordinate.m_fZ));  
                    
                    sMsg.Target.Core.PathMgr.RequestRotate(sMsg.Target, angle, false);
                }
                sMsg.Target.Core.PathMgr.RequestHitFloat(sMsg.Target, sMsg.Duration, false);
            }
        }

        private static void OnForward(Message msg)
        {
            SkillForwardMessage sMsg = msg as SkillForwardMessage;
            if (sMsg.Caster != null)
            {
                // Unlike the other movement handlers, this one moves the caster itself, rushing
                // toward Destination.
                sMsg.Caster.Core.PathMgr.RequestHitRush(sMsg.Caster, new CGeometry2D.CPoint(sMsg.Destination), sMsg.Duration, sMsg.ForwardThrough);
            }
        }

        #endregion

        #region 初始化和反初始化
        
        /// <summary>
        /// Shared by all instances, so the handlers are registered once, on the dispatcher of
        /// whichever unit initialises first after the flag is set.
        /// </summary>
        private static bool firstInit = true;

        public bool Init(GameCore.CUnit unit)
        {
            // Owner must be set before any other member runs, since almost every method reaches
            // the core through it.
            this.Owner = unit;

            if (LearnedSkill.firstInit)
            {
                core.message.Dispatcher dispatcher = this.Owner.Core.MessageDispatcher;
                dispatcher.AddHandler(MessageType.SkillEnd, new core.message.MessageHandlerDelegate(LearnedSkill.OnSkillEnd));
                dispatcher.AddHandler(MessageType.SkillHitBack, new core.message.MessageHandlerDelegate(LearnedSkill.OnHitBack));
                dispatcher.AddHandler(MessageType.SkillHitFly, new core.message.MessageHandlerDelegate(LearnedSkill.OnHitFly));
                dispatcher.AddHandler(MessageType.SkillCharge, new core.message.MessageHandlerDelegate(LearnedSkill.OnCharge));
                dispatcher.AddHandler(MessageType.SkillDown, new core.message.MessageHandlerDelegate(LearnedSkill.OnDown));
                dispatcher.AddHandler(MessageType.SkillFloat, new core.message.MessageHandlerDelegate(LearnedSkill.OnFloat));
                dispatcher.AddHandler(MessageType.SkillForward, new core.message.MessageHandlerDelegate(LearnedSkill.OnForward));
                LearnedSkill.firstInit = false;
            }

            return true;
        }

        /// <summary>
        /// Learns the regular, role and assist skills at level 1, then hero skill-group skills at
        /// their group level. LearnSkill ignores equal or lower levels. Example: a skill learned at
        /// 1 from the role item rises to 3 if its group level is 3, while group level 1 leaves it
        /// unchanged.
        /// </summary>
        public void PostInit()
        {
            /*--------------------------------------------------习得技能---------------------------------*/
            RoleItem roleItem = this.Owner.RoleItem;

            /*----------------------------------普通技能只有一个ID----------------------------------------*/
            this.LearnSkill((ushort)roleItem.RegularSkill, 1);
            for (int i = 0; i < roleItem.Skill.Count; ++i)
            {
                this.LearnSkill((ushort)roleItem.Skill[i], 1);
            }

            //辅助技能
            this.LearnSkill((ushort)roleItem.AssistSkill, 1);


            /*-------------------------------------技能组技能-----------------------------------------*/
            //添加英雄技能组的技能
            if (this.Owner.HeroInfo != null)
            {
                for (int i = 0; i < this.Owner.HeroInfo.m_oSkillLevel.Count; ++i)
                {
                    global::SkillInfo skillInfo = this.Owner.HeroInfo.m_oSkillLevel[i];
                    SkillGroupConf conf = this.Owner.Core.TableMgr.SkillGroupTable.GetSkillGroupConf(skillInfo.m_wSkillGroupID);
                    if ((conf != null))
                    {
                        for (int j = 0; j < conf.m_oSkillIDs.Count; ++j)
                        {
                            this.LearnSkill(conf.m_oSkillIDs[j], skillInfo.m_wSkillLevel);
                        }
                    }
                }
            }


            /*---------------------------------------注册事件--------------------------------------------*/
            IAttributes attr = this.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null)
            {
                // The dying event aborts the exclusive cast through attr_OnDying.
                attr.OnDying += new core.unit.DyingHandler(this.attr_OnDying);
            }
    
            UnitStatus unitStatus = this.Owner.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (unitStatus!=null)
            {
                unitStatus.OnStatusChanged += status_OnStatusChanged;
            }

            // Entering a scene sets the entry-cooldown clock and restores saved SP and use counts;
            // leaving saves them.
            this.Owner.OnEnteredScene += new GameCore.CUnit.EnteredSceneHandler(Owner_OnEnteredScene);
            this.Owner.OnLeavingScene += new GameCore.CUnit.LeavingSceneHandler(this.Caster_OnLeavingScene);
            this.Owner.OnRevived += Owner_OnRevived;
        }

        void Owner_OnRevived(CUnit obj)
        {
            //如果是本组复活，则将记录删除
            if (this.Owner.AccountID == this.Owner.Core.Account.GetAccountID())
            {
                System.Collections.Generic.SortedDictionary<uint, HeroAttributes> heroList = null;
                switch (this.Owner.Core.Scene.MapCfg.m_eMapType)
                {
                    case EMapType.EMT_GUILD_WAR:
                        heroList = this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oHeroAttributes;
                        break;
                    case EMapType.EMT_GUILD_BOSS:
                        heroList = this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHeroAttributes;
                        break;
                    case EMapType.EMT_SUMMON_BOSS:
                        // Summon boss maps share the guild boss hero list.
                        heroList = this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHeroAttributes;
                        break;
                    default:
                        heroList = null;
                        break;
                }

                if (heroList != null)
                {
                    heroList.Remove(this.Owner.RoleItem.ID);
                }
            }
        }

        void Owner_OnEnteredScene(CUnit unit, CScene scene)
        {
            // The clock is set on the first entry only, except on battlefield maps, where every
            // entry restarts all entry cooldowns.
            if (firstEnterSceneTime == 0 || scene.MapCfg.m_eMapType == EMapType.EMT_BATTLE_FIELD)
            {
                firstEnterSceneTime = this.Owner.Core.FrameBeginTime;
            }

            if (this.Owner.AccountID == this.Owner.Core.Account.GetAccountID())
            {
                HeroAttributes skillInfo = null;
                switch (scene.MapCfg.m_eMapType)
                {
                    case EMapType.EMT_GUILD_BOSS:
                        // The saved record is chosen by map type. Elite match keeps it nested in a
                        // per-hero saved entry, and other map types restore nothing.
                        this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHeroAttributes.TryGetValue(this.Owner.RoleItem.ID, out skillInfo);
                        break;
                    case EMapType.EMT_CAMP_WAR:                        
                            this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_oHeroAttributes.TryGetValue(this.Owner.RoleItem.ID, out skillInfo);
                        break;
                    case EMapType.EMT_GUILD_WAR:
                        this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oHeroAttributes.TryGetValue(this.Owner.RoleItem.ID, out skillInfo);
                        break;
                    case EMapType.EMT_ELITE_MATCH:
                        UnitSavedInfo saveInfo = null;
                        if (this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oEliteMatchHeroList.m_oHeroInfo.TryGetValue(this.Owner.RoleItem.ID, out saveInfo))
                        {
                            skillInfo = saveInfo.m_oSkillInfo;
                        }
                        break;
                    default:
                        skillInfo = null;
                        break;
                }

                if (skillInfo != null)
                {
                    // Use counts are restored before SP. Both apply only to IDs already in
                    // skillMap, and restored SP is not capped to MaxSP here.
                    this.LoadCastCount(skillInfo.m_oSkillCastCount);
                    SkillInfo info = null;
                    foreach (KeyValuePair<ushort, uint> pair in skillInfo.m_oSkillSP)
                    {
                        info = null;
                        if (this.skillMap.TryGetValue(pair.Key, out info))
                        {
                            info.SP = pair.Value;
                        }
                    }
                }
            }
        }

        void status_OnStatusChanged(UnitStatus status, EUnitStatus type, bool value)
        {
            // A gained stun, sleep or freeze aborts the exclusive cast. Silence aborts it only for
            // non-regular skills, and rigid, dread and solid change nothing.
            if (value)
            {
                switch (type)
                {
                    //要中断
                    case EUnitStatus.Stun:
                    {
                        this.InterruptSkill();
                        break;
                    }
                    case EUnitStatus.Sleep:
                    {
                        this.InterruptSkill();
                        break;
                    }
                    //只有这个才是中断非普通技能
                    case EUnitStatus.Silence:
                    {
                        if (this.ExclusiveSkill != null && !this.ExclusiveSkill.Skill.IsRegular)
                        {
                            InterruptSkill();
                        }
                        break;
                    }
                    //霸体不影响
                    case EUnitStatus.Rigid:
                    {
                        break;
                    }
                    //恐惧不影响
                    case EUnitStatus.Dread:
                    {
                        break;
                    }
                    case EUnitStatus.Solid:
                    {
                        break;
                    }
                    case EUnitStatus.Freeze:
                    {
                        this.InterruptSkill();
                        break;
                    }
                }
            }
            else
            {
                switch (type)
                {
                    //如果请求连击的技能在被眩晕，那么等到突然消失时可以不用等待
                    //施放或过期，尝试重放请求
                    case EUnitStatus.Stun:
                    {
                        // When a blocking status ends, the pending request is retried and cleared
                        // only if the cast now starts; otherwise it waits for the next chance.
                        if (serverRequestID != 0)
                        {
                            if (this.CastSkill(serverRequestID) != null)
                            {
                                serverRequestID = 0;
                            }                            
                        }
                    }
                    break;
                    case EUnitStatus.Sleep:
                    {
                        if (serverRequestID != 0)
                        {
                            if (this.CastSkill(serverRequestID) != null)
                            {
                                serverRequestID = 0;
                            }
                        }
                        break;
                    }
                    case EUnitStatus.Silence:
                    {
                        if (serverRequestID != 0)
                        {
                            if (this.CastSkill(serverRequestID) != null)
                            {
                                serverRequestID = 0;
                            }
                        }
                        break;
                    }
                    //霸体不影响
                    case EUnitStatus.Rigid:
                    {
                        break;
                    }
                    //恐惧不影响
                    case EUnitStatus.Dread:
                    {
                        break;
                    }
                    case EUnitStatus.Solid:
                    {
                        break;
                    }
                    case EUnitStatus.Freeze:
                    {
                        if (serverRequestID != 0)
                        {
                            if (this.CastSkill(serverRequestID) != null)
                            {
                                serverRequestID = 0;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 死亡中断技能
        /// </summary>
        /// <param name="unit"></param>
        private void attr_OnDying(GameCore.CUnit unit)
        {
            // Aborts rather than fails, so no SP refund follows.
            this.InterruptSkill();
        }

        private void Caster_OnLeavingScene(GameCore.CUnit unit, GameCore.CScene scene)
        {
            // Only local-account heroes are saved. Camp war also sets the hero's HP entry to 0,
            // adding it if missing.
            if (this.Owner.AccountID == this.Owner.Core.Account.GetAccountID())
            {
                System.Collections.Generic.SortedDictionary<uint, HeroAttributes> heroList = null;
                switch (scene.MapCfg.m_eMapType)
                {                    
                    case EMapType.EMT_CAMP_WAR:
                        heroList = this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_oHeroAttributes;
                        if (this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_oHP.ContainsKey(this.Owner.RoleItem.ID))
                        {
                            this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_oHP[this.Owner.RoleItem.ID] = 0;
                        }
                        else
                        {
                            this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_oHP.Add(this.Owner.RoleItem.ID, 0);
                        }                       
                        break;
                    case EMapType.EMT_GUILD_WAR:
                        heroList = this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oHeroAttributes;
                        break;
                    case EMapType.EMT_GUILD_BOSS:
                        heroList = this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHeroAttributes;
                        break;
                    case EMapType.EMT_SUMMON_BOSS:
                        heroList = this.Owner.Core.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHeroAttributes;
                        break;
                    default:
                        heroList = null;
                        break;
                }

                if (heroList!=null)
                {
                    HeroAttributes skillInfo = null;
                    if (!heroList.TryGetValue(this.Owner.RoleItem.ID, out skillInfo))
                    {
                        // A missing record is created so the counts and SP can be written;
                        // Owner_OnEnteredScene reads them back.
                        skillInfo = new HeroAttributes();
                        heroList[this.Owner.RoleItem.ID] = skillInfo;
                    }
                    this.SaveCastCount(skillInfo.m_oSkillCastCount);
                    this.SaveSP(skillInfo.m_oSkillSP);
                }
            }

            // Runs for every unit whatever its account: the exclusive cast is aborted and the
            // pending request is dropped.
            this.InterruptSkill();
            this.serverRequestID = 0;
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public void UnInit()
        {
            // The exclusive process is failed before the maps are cleared, so a refund triggered
            // by that failure can still find its skill entry.
            this.CancelSkill();

            this.skillMap.Clear();
            this.skillIDMap.Clear();

            this.Owner.OnLeavingScene -= new GameCore.CUnit.LeavingSceneHandler(this.Caster_OnLeavingScene);
            this.Owner.OnEnteredScene-=new GameCore.CUnit.EnteredSceneHandler(Owner_OnEnteredScene);

            UnitStatus unitStatus = this.Owner.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (unitStatus != null)
            {
                unitStatus.OnStatusChanged -= status_OnStatusChanged;
            }

            IAttributes attr = this.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null)
            {
                attr.OnDying -= new DyingHandler(this.attr_OnDying);
            }
        }

        #endregion

        #region 习得技能

        /// <summary>
        /// Per-skill record. SP is the current pool, and CastCount is the number of casts that
        /// reached Running, adjusted by LoadCastCount and DecCastCount.
        /// </summary>
        private class SkillInfo
        {
            public Skill Skill { get; set; }
            public ushort Level { get; set; }
            public uint SP { get; set; }
            public Int32 CastCount { get; set; }
        }

        /// <summary>
        /// Returns true when the skill is new or its level rises. Either way the pool is refilled
        /// to the full cost. Example: an entry at level 2 learned again at 3 becomes level 3 with
        /// SP equal to the skill's SP. An unknown ID stores nothing.
        /// </summary>
        public bool LearnSkill(ushort id, ushort level)
        {
            //首先查询技能信息
            SkillInfo skillInfo;
            if (this.skillMap.TryGetValue(id, out skillInfo))
            {
                //当前技能等级高则返回
                if (skillInfo.Level >= level)
                {
                    return false;
                }
            }
            //否则新建技能
            else
            {
                Skill skill = this.Owner.Core.SkillManager.Find(id);
                if (skill == null)
                {
                    return false;
                }

                skillInfo = new SkillInfo();
                skillInfo.Skill = skill;
                this.skillMap[id] = skillInfo;
            }

            //设置技能等级
            skillInfo.Level = level;
            skillInfo.SP = skillInfo.Skill.SP;
            return true;
        }

        /// <summary>
        /// Sets every pool to value, capped at the cost (TotalSP) rather than MaxSP. Example: value
        /// 500 with cost 300 gives 300.
        /// </summary>
        public void ResetSkillSP(uint value)
        {
            foreach (SkillInfo info in this.skillMap.Values)
            {
                info.SP = value;
                uint maxSP = this.TotalSP(info.Skill.ID);
                if (info.SP > maxSP)
                {
                    info.SP = maxSP;
                }
            }
        }

        /// <summary>
        /// Level 0 does nothing and leaves both outputs null. Otherwise old skill levels are
        /// snapshotted and every skill and passive buff is set to level. The count covers skills
        /// and buffs that changed, and oldBuffLevels stays null without a buff list.
        /// </summary>
        public int ResetSkillLevel(ushort level, out SortedDictionary<ushort, ushort> oldSkillLevels, out SortedDictionary<ushort, ushort> oldBuffLevels)
        {
            oldSkillLevels = null;
            oldBuffLevels = null;

            if (level == 0)
            {
                return 0;
            }

            oldSkillLevels = new SortedDictionary<ushort, ushort>(this.skillMap.ToDictionary(k => k.Key, v => v.Value.Level));

            int count = 0;
            foreach (SkillInfo info in this.skillMap.Values)
            {
                if (info.Level != level)
                {
                    info.Level = level;
                    ++count;
                }
            }

            BuffList buffList = this.Owner.GetComponent(EUnitComponentType.BuffList) as BuffList;
            if (buffList != null)
            {
                oldBuffLevels = new SortedDictionary<ushort, ushort>();

                foreach (IBuffWrapper wrap in buffList)
                {
                    if (wrap.SourceType == EBuffSource.PassiveBuff && wrap.Level != level)
                    {
                        oldBuffLevels[wrap.Buff.ID] = wrap.Level;
                        wrap.Reset(wrap.Level, level);
                        ++count;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Skills missing from skillLevels or mapped to 0 keep their level. oldSkillLevels is
        /// always a full snapshot, and oldBuffLevels stays null unless buffLevels has entries and a
        /// buff list exists.
        /// </summary>
        public int ResetSkillLevel(SortedDictionary<ushort, ushort> skillLevels, SortedDictionary<ushort, ushort> buffLevels, out SortedDictionary<ushort, ushort> oldSkillLevels, out SortedDictionary<ushort, ushort> oldBuffLevels)
        {
            oldSkillLevels = new SortedDictionary<ushort, ushort>(this.skillMap.ToDictionary(k => k.Key, v => v.Value.Level));
            oldBuffLevels = null;

            int count = 0;
            if (skillLevels != null && skillLevels.Count > 0)
            {
                foreach (KeyValuePair<ushort, SkillInfo> pair in this.skillMap)
                {
                    ushort id = pair.Key;
                    ushort level = 1;
                    if (skillLevels.TryGetValue(id, out level) && level != 0 && level != pair.Value.Level)
                    {
                        pair.Value.Level = level;
                        ++count;
                    }
                }
            }

            BuffList buffList = this.Owner.GetComponent(EUnitComponentType.BuffList) as BuffList;
            if (buffList != null && buffLevels != null && buffLevels.Count > 0)
            {
                oldBuffLevels = new SortedDictionary<ushort, ushort>();

                foreach (IBuffWrapper wrap in buffList)
                {
                    ushort id = wrap.Buff.ID;
                    ushort oldLevel = wrap.Level;
                    ushort newLevel = oldLevel;
                    // Only passive buffs whose listed level differs are reset; the old level is
                    // recorded before Reset changes it.
                    if (wrap.SourceType == EBuffSource.PassiveBuff && buffLevels.TryGetValue(id, out newLevel) && oldLevel != newLevel)
                    {
                        oldBuffLevels[id] = oldLevel;
                        wrap.Reset(oldLevel, newLevel);
                        ++count;
                    }
                }
            }
            return count;
        }

        #region 技能映射

        /// <summary>
        /// 添加映射
        /// </summary>
        /// <param name="oldID"></param>
        /// <param name="newID"></param>
        public void MapSkill(ushort oldID, ushort newID)
        {
            // Overwrites any existing mapping and posts a message even when the target is
            // unchanged.
            this.skillIDMap[oldID] = newID;
            MapSkillMessage msg = new MapSkillMessage(this.Owner, oldID, newID);
            this.Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        /// <summary>
        /// 去除映射
        /// </summary>
        /// <param name="id"></param>
        public void UnmapSkill(ushort id)
        {
            ushort mappedID;
            // The message carries the target that was removed; an ID with no mapping posts
            // nothing.
            if (this.skillIDMap.TryGetValue(id, out mappedID))
            {
                this.skillIDMap.Remove(id);
                UnmapSkillMessage msg = new UnmapSkillMessage(this.Owner, id, mappedID);
                this.Owner.Core.MessageDispatcher.PostMessage(msg);
            }
        }
        
        /// <summary>
        /// 查询已映射的技能
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Skill GetRealSkill(ushort id)
        {
            // Falls back to the ID itself when it has no mapping, then looks it up; the result is
            // null if the skill is unknown.
            ushort realID = id;
            if (!this.skillIDMap.TryGetValue(id, out realID))
            {
                realID = id;
            }
            return this.Owner.Core.SkillManager.Find(realID);
        }

        #endregion

        #region 技能等级
        
        /// <summary>
        /// 得到某个技能的等级,0 == 未习得技能
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ushort GetSkillLevel(ushort id)
        {
            // Uses the ID as given with no mapping; 0 means not learned.
            SkillInfo skillInfo;
            if (this.skillMap.TryGetValue(id, out skillInfo))
            {
                return skillInfo.Level;
            }
            return 0;
        }

        #endregion
        
        /// <summary>
        /// 是否已经习得某个技能,通过检查技能等级是否为0来判定
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool HasLearnedSkill(ushort id)
        {
            return this.GetSkillLevel(id) > 0;
        }

        /// <summary>
        /// 是否需要学习某个技能
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool NeedToLearnedSkill(ushort id)
        {
            // An unknown ID counts as needing to be learned.
            Skill skill = this.Owner.Core.SkillManager.Find(id);
            return skill == null || skill.NeedToLearn;
        }

        #endregion

        /// <summary>
        /// 当SP初始值为0时，无限制，总是需要连击
        /// </summary>
        #region SP

        public uint CurrentSP(ushort id)
        {
            // Unlearned IDs report 0, which fails the SP check for any skill with a cost.
            SkillInfo skillInfo;
            if (this.skillMap.TryGetValue(id, out skillInfo))
            {
                return skillInfo.SP;
            }
            return 0;
        }

        /// <summary>
        /// The skill's SP acts as the cost and the refill amount, while MaxSP below is the ceiling
        /// for gains. A pool can therefore hold more than one cost's worth.
        /// </summary>
        public uint TotalSP(ushort id)
        {
            Skill skill = this.Owner.Core.SkillManager.Find(id);
            if (skill != null)
            {
                return skill.SP;
            }
            return 0;
        }

        public uint MaxSP(ushort id)
        {
            Skill skill = this.Owner.Core.SkillManager.Find(id);
            if (skill != null)
            {
                return skill.MaxSP;
            }
            return 0;
        }


        /// <summary>
        /// 增加所有技能的SP, 只在客户端增加
        /// </summary>
        /// <param name="value"></param>
        public void AddSP(uint value, int depth = 0)
        {
            // Adds to every learned skill, then repeats on the parent unit's component with depth
            // + 1. Calls stop once depth passes 5, so at most six levels receive SP, and each
            // level applies its own recovery percent.
            if (depth > 5)
            {
                return;
            }

            if (value == 0)
            {
                return;
            }

            foreach (SkillInfo info in this.skillMap.Values)
            {
                this._AddSP(info.Skill.ID, value, info);
            }
            
            if (this.Owner.Owner != null)
            {
                LearnedSkill ls = this.Owner.Owner.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                if (ls != null)
                {
                    ls.AddSP(value, depth + 1);
                }
            }
        }

        /// <summary>
        /// Credits every learned skill without attribute scaling and without passing anything to
        /// the parent unit.
        /// </summary>
        public void AddSPByServer(uint value)
        {
            if (value == 0)
            {
                return;
            }

            foreach (SkillInfo info in this.skillMap.Values)
            {
                this._AddSP(info.Skill.ID, value, info, true);
            }
        }

        /// <summary>
        /// 增加技能的SP
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        public void AddSP(ushort id, uint value)
        {
            // Credits one learned skill with scaling; unlearned IDs and 0 are ignored.
            if (value == 0)
            {
                return;
            }

            SkillInfo info;
            if (!this.skillMap.TryGetValue(id, out info))
            {
                return;
            }

            this._AddSP(id, value, info);
        }

        private void _AddSP(ushort id, uint value, SkillInfo info, bool ignoreAttr = false)
        {
            //属性影响
            if (!ignoreAttr)
            {
                IAttributes attr = this.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                // 属性影响
                if (attr != null && attr[EAttribute.ATTR_SP_RECOVER_PERCENT] != 10000)
                {
                    // Recovery percent is in units where 10000 leaves the value unchanged.
                    // Example: 200 at 15000 gives 200 × 15000 / 10000 = 300, with the integer
                    // division truncating.
                    value *= (uint)attr[EAttribute.ATTR_SP_RECOVER_PERCENT];
                    value /= 10000u;
                }
            }

            info.SP += value;
            uint maxSP = this.MaxSP(id);
            // The cap comes from MaxSP of the ID passed in, so an ID the skill manager does not
            // know caps the pool at 0.
            if (info.SP > maxSP)
            {
                info.SP = maxSP;
            }
        }

        /// <summary>
        /// 扣除SP
        /// </summary>
        /// <returns></returns>
        public bool ConsumeSP(ushort id)
        {
            SkillInfo info;
            if (this.skillMap.TryGetValue(id, out info))
            {
                uint totalSP = this.TotalSP(id);
                // All or nothing. Example: pool 250 with cost 100 leaves 150 and returns true,
                // while pool 80 is left unchanged and returns false. A cost of 0 succeeds without
                // change, and unlearned IDs return false.
                if (info.SP >= totalSP)
                {
                    info.SP -= this.TotalSP(id);
                    return true;
                }
            }
            return false;
        }

        public void SaveSP(SortedDictionary<ushort, uint> sp)
        {
            foreach (KeyValuePair<ushort, SkillInfo> pair in this.skillMap)
            {
                // Overwrites matching keys in the caller's dictionary and leaves other keys as
                // they are.
                sp[pair.Key] = pair.Value.SP;
            }
        }

        #endregion
                                                           
        #region 事件
                 
        /// <summary>前置伤害处理事件</summary>
        public event Action<CUnit> OnBeforeHit;
        /// <summary>伤害事件</summary>
        public event Action<SkillHitMessage> OnHit;
        /// <summary>前置受击事件</summary>
        public event Action<CUnit> OnBeforeBeHit;
        /// <summary>受击事件</summary>
        public event Action<SkillHitMessage> OnBeHit;
        /// <summary>击杀事件</summary>
        public event Action<CUnit> OnKill;
        /// <summary>被击杀事件</summary>
        public event Action<CUnit> OnBeKilled;

        /// <summary>
        /// Raised from SkillProcess_OnStateChanged when a process moves from Ready to Running.
        /// </summary>
        public event Action<core.process.CastSkillProcess> OnSkillStarted;

        /// <summary>前置伤害处理事件</summary>
        public void OnBeforeAttack(CUnit target)
        {
            if (this.OnBeforeHit != null)
            {
                this.OnBeforeHit(target);
            }
        }

        /// <summary>OnAttack事件传播是会自上而下自动传播</summary>
        public void OnAttack(SkillHitMessage msg, int depth = 0)
        {
            // The depth limit caps how far a hit climbs the parent-unit chain, as in AddSP.
            if (depth > 5)
            {
                return;
            }

            if (this.OnHit != null)
            {
                this.OnHit(msg);
            }
            IAttributes targetAttr = msg.Target.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // A kill is recorded only when OnKill has subscribers, and each level of the chain
            // keeps its own set. Every recorded kill attaches another cleaner process, and
            // whichever runs first empties the whole set.
            if (targetAttr != null && targetAttr.IsDead && this.OnKill != null && !this.killedUnits.Contains(msg.Target.UnitID))
            {
                this.OnKill(msg.Target);
                this.killedUnits.Add(msg.Target.UnitID);
                KilledUnitsCleaner cleaner = new KilledUnitsCleaner(this);
                core.process.ActionProcess clearer = new core.process.ActionProcess(() => cleaner.Clear());
                this.Owner.Core.ProcessManager.Attach(clearer);
            }

            CUnit owner = this.Owner.Owner;
            if (owner != null)
            {
                LearnedSkill ls = owner.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                if (ls != null)
                {
                    ls.OnAttack(msg, depth + 1);
                }
            }
        }

        public void OnBeforeBeAttacked(CUnit caster)
        {
            if (this.OnBeforeBeHit != null)
            {
                this.OnBeforeBeHit(caster);
            }
        }

        /// <summary>受击处理，目标死亡时触发被击杀事件</summary>
        public void OnBeAttacked(SkillHitMessage msg)
        {
            // Not passed to the parent unit, and OnBeKilled has no duplicate guard, so every hit
            // on a dead target raises it with the caster.
            if (this.OnBeHit != null)
            {
                this.OnBeHit(msg);
            }

            IAttributes targetAttr = msg.Target.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (targetAttr != null && targetAttr.IsDead && this.OnBeKilled != null)
            {
                this.OnBeKilled(msg.Caster);
            }
        }

        #endregion

        #region 技能次数持久化
        public void SaveCastCount(SortedDictionary<ushort, int> castCount)
        {
            foreach (KeyValuePair<ushort, SkillInfo> pair in this.skillMap)
            {
                // Like SaveSP, writes every learned skill's count into the caller's dictionary.
                castCount[pair.Key] = pair.Value.CastCount;
            }
        }

        public void LoadCastCount(SortedDictionary<ushort, int> castCount)
        {
            SkillInfo info = null;
            foreach (KeyValuePair<ushort, int> pair in castCount)
            {

                // Counts for IDs not in skillMap are ignored.
                if (this.skillMap.TryGetValue(pair.Key, out info))
                {
                    info.CastCount = pair.Value;
                }
            }
        }

        #endregion

        #region 技能次数控制接口

        /// <summary>
        /// 减去技能次数
        /// </summary>
        public void DecCastCount(ushort id)
        {
            SkillInfo info;
            // Gives back one use and never goes below 0. Example: CastLimits 3 with CastCount 3
            // drops to 2, so CastLimitsLeft reports 1.
            if (this.skillMap.TryGetValue(id, out info) && info.CastCount > 0)
            {
                info.CastCount--;
            }
        }
        #endregion

        #region KilledUnitsCleaner
        /// <summary>
        /// Holds the component so the ActionProcess lambda can reach its private killedUnits set;
        /// Clear empties the whole set, not one unit.
        /// </summary>
        private class KilledUnitsCleaner
        {
            private LearnedSkill learnedSkill;

            public KilledUnitsCleaner(LearnedSkill learnedSkill)
            {
                this.learnedSkill = learnedSkill;
            }

            public void Clear()
            {
                this.learnedSkill.killedUnits.Clear();
            }
        }
        #endregion
    }
}
