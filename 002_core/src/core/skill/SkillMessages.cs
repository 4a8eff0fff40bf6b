/*
 * Defines the skill messages passed through the `core.message` dispatcher, and each one fixes its
 * `MessageType` in the base constructor. Most offer two constructors: one takes unit and skill
 * objects and marks the message as client-sourced. The other takes numeric IDs, chains into the
 * first after looking the IDs up through the `CSingletonCore` instance's `UnitFactory` and
 * `SkillManager`, and then marks it server-sourced. `SkillBeginMessage` and `SkillEndMessage` take
 * `Source` and `Stage` as arguments instead, and their ID constructors pass `Server` and `Client`.
 * `ScaleSkillTimeMessage` and `SkillStateChangedMessage` have no ID constructor and no fixed
 * source.
 */
using GameCore;
using core.script.function;
using core.process;
using System;
using core.message;

namespace core.skill
{
	/// <summary>
	/// 技能开始和技能结束流程是预留的两个入口，它们主要是供其它技能行为插入其中
	/// 极力避免对这两个流程的直接依赖
	/// </summary>

	/// <summary>
	/// 技能开始，主要是对冷却时间和其它一些公共属性（耗蓝等）控制
	/// </summary>
	public class SkillBeginMessage : core.message.Message
	{
        public SkillBeginMessage(CUnit caster, Skill skill, UInt16 level, float acceleration,
            SkillSource source, SkillSource stage)
			: base(MessageType.SkillBegin)
		{
			Caster = caster;
			Skill = skill;
			Level = level;
            Acceleration = acceleration;
            Source = source;
            Stage = stage;
		}

        /// <summary>
        /// Whatever `GetUnit` and `Find` return for these IDs is stored unchanged. They are
        /// resolved at construction, not when the message is handled.
        /// </summary>
        public SkillBeginMessage(UInt32 casterID, UInt16 skillID, UInt16 level, float acceleration)
            : this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(casterID),
            CSingletonCore.Instance().Core.SkillManager.Find(skillID), level, acceleration,
            SkillSource.Server, SkillSource.Client)
        {
        }

		public CUnit Caster { get; private set; }
		public Skill Skill { get; private set; }
		public UInt16 Level { get; private set; }
		public float Acceleration { get; private set; }
        /// <summary>
        /// These have public setters, unlike the other properties, so code that receives the
        /// message can retag where it came from and which stage it is in.
        /// </summary>
        public SkillSource Source { get; set; }
        public SkillSource Stage { get; set; }
	}

	/// <summary>
	/// 技能结束，主要负责对连招情况的控制
	/// </summary>
	public class SkillEndMessage : core.message.Message
	{
        public SkillEndMessage(CUnit caster, Skill skill, UInt16 level, Skill nextSkill, ushort nextLevel,
            SkillSource source, SkillSource stage)
			: base(MessageType.SkillEnd)
		{
			Caster = caster;
			Skill = skill;
			Level = level;
			NextSkill = nextSkill;
			NextLevel = nextLevel;
            Source = source;
            Stage = stage;
		}

        /// <summary>
        /// The next skill is looked up by ID the same way as the current skill. The next level is
        /// passed through as given.
        /// </summary>
        public SkillEndMessage(UInt32 casterID, UInt16 skillID, UInt16 level, UInt16 nextSkillID, UInt16 nextLevel)
            : this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(casterID),
            CSingletonCore.Instance().Core.SkillManager.Find(skillID), level,
            CSingletonCore.Instance().Core.SkillManager.Find(nextSkillID), nextLevel,
            SkillSource.Server, SkillSource.Client)
        {
        }

		public CUnit Caster { get; private set; }
		public Skill Skill { get; private set; }
		public UInt16 Level { get; private set; }
		public Skill NextSkill { get; private set; }
		public UInt16 NextLevel { get; private set; }
        public SkillSource Source { get; set; }
        public SkillSource Stage { get; set; }
	}

    /// <summary>
    /// 技能命中目标
    /// </summary>
    public class SkillHitMessage : core.message.Message
    {
        public SkillHitMessage(CUnit caster, CUnit target, Skill skill, UInt16 level, int damage,
            EDamageType type, Int32 presentID, ESkillResult result)
            : base(MessageType.SkillHit)
        {
            Caster = caster;
            // The ID is filled only when a unit is present, so a null caster leaves `CasterID` at
            // 0 in this constructor.
            if (caster != null)
            {
                CasterID = caster.UnitID;
            }
            Target = target;
            if (target != null)
            {
                TargetID = target.UnitID;
            }
            Skill = skill;
            Level = level;
            Damage = damage;
            DamageType = type;
            PresentID = presentID;
            Result = result;
            // Defaults to `Client`. The ID constructor runs after this one and switches it to
            // `Server`.
            Source = SkillSource.Client;
        }

        public SkillHitMessage(UInt32 casterID, UInt32 targetID, UInt16 skillID, UInt16 level,
            int damage, EDamageType type, int presentID, ESkillResult result)
            : this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(casterID),
            CSingletonCore.Instance().Core.UnitFactory.GetUnit(targetID),
            CSingletonCore.Instance().Core.SkillManager.Find(skillID),
            level, damage, type, presentID, result)
        {
            Source = SkillSource.Server;
            // Reassigns the raw IDs after chaining, so `CasterID` and `TargetID` hold the
            // requested values even when the lookup gave no unit.
            CasterID = casterID;
            TargetID = targetID;
        }

        public CUnit Caster { get; private set; }
        public UInt32 CasterID { get; private set; }
        public CUnit Target { get; private set; }
        public UInt32 TargetID { get; private set; }
        public Skill Skill { get; private set; }
        public UInt16 Level { get; private set; }
        public int Damage { get; private set; }
        public EDamageType DamageType { get; private set; }
        public Int32 PresentID { get; private set; }
        public ESkillResult Result { get; private set; }
        public SkillSource Source { get; private set; }
    }

    /// <summary>
    /// 技能持续时间调整
    /// </summary>
    public class ScaleSkillTimeMessage : core.message.Message
    {
        /// <summary>
        /// Carries the caster, the skill, a scaling coefficient and a duration, with no source tag.
        /// </summary>
        public ScaleSkillTimeMessage(CUnit caster, Skill skill, float coef, UInt32 duration)
            : base(MessageType.ScaleSkillTime)
        {
            Caster = caster;
            Skill = skill;
            Coef = coef;
            Duration = duration;
        }

        public CUnit Caster { get; private set; }
        public Skill Skill { get; private set; }
        public float Coef { get; private set; }
        public UInt32 Duration { get; private set; }
    }

	/// <summary>
    /// 技能受击
	/// </summary>
	public class SkillHurtMessage : core.message.Message
	{
        public SkillHurtMessage(CUnit caster, CUnit target)
            : base(MessageType.SkillHurt)
        {
            Caster = caster;
            // The hurt target is stored under the name `Entity`, not `Target`.
            Entity = target;
            Source = SkillSource.Client;
        }

        public SkillHurtMessage(UInt32 casterID, UInt32 targetID)
            :this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(casterID),
            CSingletonCore.Instance().Core.UnitFactory.GetUnit(targetID))
        {
            // Set after the chained constructor has set `Client`, so ID-built messages end up
            // tagged `Server`.
            Source = SkillSource.Server;
        }

        public CUnit Caster { get; private set; }
        public CUnit Entity { get; private set; }
        public SkillSource Source { get; private set; }
	}
	
    public class SkillStateChangedMessage : core.message.Message
    {
        /// <summary>
        /// Records both the old and the new process state, so a handler can react to a specific
        /// transition. `Source` and `Stage` are passed in rather than fixed.
        /// </summary>
        public SkillStateChangedMessage(CUnit caster, Skill skill, UInt16 level, ProcessState oldState,
            ProcessState newState, Skill nextSkill, SkillSource source, SkillSource stage)
            : base(MessageType.SkillStateChanged)
        {
            Caster = caster;
            Skill = skill;
            Level = level;
            OldState = oldState;
            NewState = newState;
            NextSkill = nextSkill;
            Source = source;
            Stage = stage;
        }

        public CUnit Caster { get; private set; }
        public Skill Skill { get; private set; }
        public UInt16 Level { get; private set; }
        public ProcessState OldState { get; private set; }
        public ProcessState NewState { get; private set; }
        public Skill NextSkill { get; private set; }
        public SkillSource Source { get; set; }
        public SkillSource Stage { get; set; }
    }

    public class SkillHealMessage : core.message.Message
    {
        public SkillHealMessage(CUnit healer, CUnit patient, Int32 healValue, Int32 presentID, 
            EHealSource healSource, ushort healSourceID)
            : base(MessageType.SkillHeal)
        {
            Healer = healer;
            Patient = patient;
            HealValue = healValue;
            PresentID = presentID;
            Source = SkillSource.Client;
            HealSource = healSource;
            HealSourceID = healSourceID;
        }

        /// <summary>
        /// The ID constructor assumes a buff as the heal source and fixes the source ID at 0.
        /// </summary>
        public SkillHealMessage(UInt32 healerID, UInt32 patientID, Int32 healValue, Int32 presentID)
            : this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(healerID), CSingletonCore.Instance().Core.UnitFactory.GetUnit(patientID),
            healValue, presentID, EHealSource.Buff, 0)
        {
            Source = SkillSource.Server;
        }

        public CUnit Healer { get; private set; }
        public CUnit Patient { get; private set; }
        public Int32 HealValue { get; private set; }
        public Int32 PresentID { get; private set; }
        public SkillSource Source { get; private set; }
        public EHealSource HealSource { get; private set; }
        public UInt16 HealSourceID { get; private set; }
    }

    public class SkillHitBackMessage : core.message.Message
    {
        /// <summary>
        /// `Destination` and `Duration` are stored as given. The object constructor tags the
        /// message `Client`, and the ID constructor retags it `Server`.
        /// </summary>
        public SkillHitBackMessage(CUnit caster, CUnit target, FloatVector3 destination, float duration)
            : base(MessageType.SkillHitBack)
        {
            Caster = caster;
            Target = target;
            Destination = destination;
            Duration = duration;
            Source = SkillSource.Client;
        }

        public SkillHitBackMessage(UInt32 casterID, UInt32 targetID, FloatVector3 destination, float duration)
            : this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(casterID), CSingletonCore.Instance().Core.UnitFactory.GetUnit(targetID),
            destination, duration)
        {
            Source = SkillSource.Server;
        }

        public CUnit Caster { get; private set; }
        public CUnit Target { get; private set; }
        public FloatVector3 Destination { get; private set; }
        public float Duration { get; private set; }
        public SkillSource Source { get; private set; }
    }
}
