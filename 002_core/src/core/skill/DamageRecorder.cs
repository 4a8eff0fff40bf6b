/*
 * Tracks combat statistics for one unit: damage taken and dealt, kills, hero kills, deaths, and
 * the first and last attacker by unit ID and by account ID. Init binds the owner and registers
 * static UnitDied and KillUnit handlers on the shared dispatcher. PostInit then subscribes to the
 * owner's skill-hit and DOT component events and to scene entry, which adds or removes the
 * dispatcher handlers for SkillHit and BuffDOT. Because the handlers are static, each one finds
 * the recorders it updates through the units named in the message. Damage counts as taken on the
 * target and as output on the source and its chain of owners.
 */
using System;

namespace core.skill
{
    public class DamageRecorder : unit.IUnitComponent
    {
        #region IUnitComponent Members

        public unit.EUnitComponentType Type
        {
            get { return unit.EUnitComponentType.DamageRecorder; }
        }

        public GameCore.CUnit Owner
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the first attacker ID recorded since Init; zero means none yet, and _SetAttacker
        /// writes it only while it is still zero.
        /// </summary>
        public uint FirstAttackerID
        {
            get;
            private set;
        }

        public uint LastAttackerID
        {
            get;
            private set;
        }
        /// <summary>
        /// Looked up by ID on every read rather than stored, so the result follows the unit
        /// factory's current state.
        /// </summary>
        public GameCore.CUnit FirstAttacker
        {
            get { return Owner.Core.UnitFactory.GetUnit(FirstAttackerID); }
        }
        public GameCore.CUnit LastAttacker
        {
            get { return Owner.Core.UnitFactory.GetUnit(LastAttackerID); }
        }

        /// <summary>
        /// Account of the topmost owner reached from the first attacker whose unit could be
        /// resolved; see _SetAttacker.
        /// </summary>
        public ulong FirstAttackerAccountID
        {
            get;
            private set;
        }

        public ulong LastAttackerAccountID
        {
            get;
            set;
        }

		/// <summary>
		/// Sums only positive hit and DOT damage aimed at the owner, cast from int to uint.
		/// </summary>
		public uint TotalDamageTaken 
        {
            get;
            private set;
        }

		/// <summary>
		/// Also grows when a unit owned by this one, several levels down, deals damage.
		/// </summary>
		public uint TotalDamageOutput
        {
            get;
            private set;
        }

        public uint TotalKilled
        {
            get;
            private set;
        }

        public uint TotalKilledHero
        {
            get;
            private set;
        }

        public uint TotalDeaths 
        {
            get;
            private set;
        }

        /// <summary>
        /// Resets the attacker fields but not the totals. The return value reflects only whether
        /// unit is non-null; the dispatcher handlers are registered either way.
        /// </summary>
        public bool Init(GameCore.CUnit unit)
        {
            Owner = unit;
            FirstAttackerID = 0;
            LastAttackerID = 0;
            FirstAttackerAccountID = 0;
            LastAttackerAccountID = 0;

            core.message.Dispatcher dispatcher = GameCore.CSingletonCore.Instance().Core.MessageDispatcher;
            dispatcher.AddHandler(message.MessageType.UnitDied, OnDied);
            dispatcher.AddHandler(message.MessageType.KillUnit, OnKill);

            return (Owner != null);
        }

        /// <summary>
        /// Must run after Init because it dereferences Owner; the LearnedSkill and BuffList
        /// components are optional and skipped when absent.
        /// </summary>
        public void PostInit()
        {
            Owner.OnEnteredScene += Owner_OnEnteredScene;
            skill.LearnedSkill learnskill = Owner.GetComponent(unit.EUnitComponentType.LearnedSkill) as skill.LearnedSkill;
            if (learnskill != null)
            {
                learnskill.OnHit += new Action<skill.SkillHitMessage>(ls_OnHit);
            }
            buff.BuffList buffList = Owner.GetComponent(unit.EUnitComponentType.BuffList) as buff.BuffList;
            if (buffList != null)
            {
                buffList.OnDOT += new Action<buff.BuffDOTMessage>(bl_OnDOT);
            }
        }

        /// <summary>
        /// Entering an offline scene removes the dispatcher handlers for SkillHit and BuffDOT,
        /// which leaves the component events wired in PostInit; any other scene adds them.
        /// </summary>
        void Owner_OnEnteredScene(GameCore.CUnit unit, GameCore.CScene scene)
        {
            core.message.Dispatcher dispatcher = GameCore.CSingletonCore.Instance().Core.MessageDispatcher;
            if (scene.IsOfflineScene)
            {
                dispatcher.RemoveHandler(message.MessageType.SkillHit, OnHit);
                dispatcher.RemoveHandler(message.MessageType.BuffDOT, OnDOT);
            }
            else
            {
                dispatcher.AddHandler(message.MessageType.SkillHit, OnHit);
                dispatcher.AddHandler(message.MessageType.BuffDOT, OnDOT);
            }
        }

        /// <summary>
        /// Forwards component events into the same static handler that the dispatcher calls.
        /// </summary>
        void bl_OnDOT(buff.BuffDOTMessage msg)
        {
            OnDOT(msg);
        }

        void ls_OnHit(skill.SkillHitMessage msg)
        {
            OnHit(msg);
        }

        /// <summary>
        /// Counts a death on the dying unit's own recorder; messages of any other type are ignored.
        /// </summary>
        static void OnDied(message.Message obj)
        {
            unit.UnitDiedMessage msg = obj as unit.UnitDiedMessage;
            if (msg != null)
            {
                DamageRecorder recorder = msg.Unit.GetComponent(unit.EUnitComponentType.DamageRecorder) as DamageRecorder;
                if (recorder != null)
                {
                    ++ recorder.TotalDeaths;
                }
            }
        }

        /// <summary>
        /// Credits the killer's recorder. Kills with no killer and self-kills are not counted, and
        /// a hero victim raises both TotalKilled and TotalKilledHero.
        /// </summary>
        static void OnKill(message.Message obj)
        {
            unit.KillUnitMessage msg = obj as unit.KillUnitMessage;
            if (msg != null)
            {
                if (msg.Killer == null || msg.Killer == msg.Dead)
                {
                    return;
                }
                DamageRecorder recorder = msg.Killer.GetComponent(unit.EUnitComponentType.DamageRecorder) as DamageRecorder;
                if (recorder != null)
                {
                    ++recorder.TotalKilled;
                    if (msg.Dead.RoleItem.nUnitType == EUnitType.EUT_HERO)
                    {
                        ++recorder.TotalKilledHero;
                    }
                }
            }
        }

        /// <summary>
        /// Zero or negative damage is ignored. The target records the damage and its attacker, then
        /// the caster and each unit above it through Owner gain output; for example, a summon owned
        /// by a hero credits both.
        /// </summary>
        static void OnHit(message.Message obj)
        {
            SkillHitMessage msg = obj as SkillHitMessage;
            if (msg != null && msg.Damage > 0)
            {
                DamageRecorder recorder = msg.Target.GetComponent(core.unit.EUnitComponentType.DamageRecorder) as DamageRecorder;
                if (recorder != null)
                {
                    recorder.TotalDamageTaken += (uint)msg.Damage;
                    recorder._SetAttacker(msg.CasterID);
                }
                GameCore.CUnit unit = msg.Caster;
                int times = 0;
                // times reaches 10 on the tenth check, so at most nine units are credited even
                // when the Owner chain is longer.
                while (unit != null && ++times < 10)
                {
                    recorder = unit.GetComponent(core.unit.EUnitComponentType.DamageRecorder) as DamageRecorder;
                    if (recorder != null)
                    {
                        recorder.TotalDamageOutput += (uint)msg.Damage;
                    }
                    unit = unit.Owner;
                }
            }
        }

        /// <summary>
        /// Mirrors OnHit for damage-over-time ticks and uses the same nine-unit owner walk.
        /// </summary>
        static void OnDOT(message.Message obj)
        {
            buff.BuffDOTMessage msg = obj as buff.BuffDOTMessage;
            if (msg != null && msg.Damage > 0)
            {
                // The buff's owner is the unit taking the damage, and the output walk below
                // starts from the unit named by AddByUnitID.
                DamageRecorder recorder = msg.BuffWrapper.Owner.GetComponent(core.unit.EUnitComponentType.DamageRecorder) as DamageRecorder;
                if (recorder != null)
                {
                    recorder.TotalDamageTaken += (uint)msg.Damage;
                    recorder._SetAttacker(msg.BuffWrapper.AddByUnitID);
                }
                GameCore.CUnit unit = msg.BuffWrapper.AddByUnit;
                int times = 0;
                while (unit != null && ++times < 10)
                {
                    recorder = unit.GetComponent(core.unit.EUnitComponentType.DamageRecorder) as DamageRecorder;
                    if (recorder != null)
                    {
                        recorder.TotalDamageOutput += (uint)msg.Damage;
                    }
                    unit = unit.Owner;
                }
            }
        }

        /// <summary>
        /// Detaches the component and scene-entry events that PostInit attached; Owner must still
        /// be set.
        /// </summary>
        public void UnInit()
        {
            skill.LearnedSkill learnskill = Owner.GetComponent(unit.EUnitComponentType.LearnedSkill) as skill.LearnedSkill;
            if (learnskill != null)
            {
                learnskill.OnHit -= new Action<skill.SkillHitMessage>(ls_OnHit);
            }
            buff.BuffList buffList = Owner.GetComponent(unit.EUnitComponentType.BuffList) as buff.BuffList;
            if (buffList != null)
            {
                buffList.OnDOT -= new Action<buff.BuffDOTMessage>(bl_OnDOT);
            }
            Owner.OnEnteredScene -= Owner_OnEnteredScene;
        }

        /// <summary>
        /// Records the ID as the last attacker, and as the first if none is stored yet. To find the
        /// account it climbs at most five Owner links from the attacker, stopping at a unit with no
        /// owner, and uses that unit's AccountID; for example, a pet owned by a hero yields the
        /// hero's account. If the ID resolves to no unit, the account fields stay unchanged.
        /// </summary>
        private void _SetAttacker(uint attackerID)
        {
            LastAttackerID = attackerID;

            if (FirstAttackerID == 0)
            {
                FirstAttackerID = attackerID;
            }

            GameCore.CUnitFactory factory = Owner.Core.UnitFactory;
            GameCore.CUnit attacker = factory.GetUnit(attackerID);
            if (attacker != null)
            {
                for (int i = 0; i < 5; ++i)
                {
                    if (attacker.Owner == null)
                    {
                        break;
                    }
                    attacker = attacker.Owner;
                }

                LastAttackerAccountID = attacker.AccountID; 
                if (FirstAttackerAccountID == 0)
                {
                    FirstAttackerAccountID = LastAttackerAccountID;
                }
            }
        }

        #endregion

        public enum EDamageRecorderType
        {
            Skill = 0,
            Buff = 1,
            Other = 2,
        }
    }
}
