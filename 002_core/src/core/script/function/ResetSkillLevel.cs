/*
 * Asks a unit's LearnedSkill component to reset skill levels to a given level, keeping the
 * previous levels so they can be restored. Do reads unit and level and receives maps of the old
 * skill and buff levels from the component; Undo passes those maps back; Clone copies them so a
 * copy can undo on its own. Value is always null.
 */
using System.Collections.Generic;
using System.Linq;
using core.script.expression;
using core.unit;
using GameCore;
using core.skill;

namespace core.script.function
{
    [Document(
        Name = "ResetSkillLevel",
        Prototype = "ResetSkillLevel(var $unit, var $level)",
        Description = "重置目标的技能等级（可恢复）",
        Parameters = "unit: 目标，level: 技能等级",
        Example = "ResetSkillLevel($caster, 10)")]
    public class ResetSkillLevel : UndoableFunction
    {
        private IExpression[] parameters;

        /// <summary>
        /// Both maps are keyed by ushort and filled by LearnedSkill.ResetSkillLevel through out
        /// parameters; they stay null until a Do reaches that call.
        /// </summary>
        private SortedDictionary<ushort, ushort> oldSkillLevels;
        private SortedDictionary<ushort, ushort> oldBuffLevels;
        private CUnit unit;
        
        public override object Value
        {
            get { return null; }
        }

        public override object Clone()
        {
            // The saved level maps are copied so the clone's Undo does not share state; maps that
            // are unset stay unset in the clone.
            return new ResetSkillLevel()
            {
                oldSkillLevels = oldSkillLevels == null ? null : new SortedDictionary<ushort, ushort>(oldSkillLevels.ToDictionary(e => e.Key, e => e.Value)),
                oldBuffLevels = oldBuffLevels == null ? null : new SortedDictionary<ushort, ushort>(oldBuffLevels.ToDictionary(e => e.Key, e => e.Value)),
                unit = this.unit,
            };
        }

        public override void Do(Runtime rt)
        {
            // Clearing unit first means that when the argument resolves to null, Undo finds no
            // unit and does nothing.
            this.unit = null;
            // Level starts at 1 before GetParams fills it together with unit from the two argument
            // expressions.
            ushort level = 1;
            rt.GetParams(parameters, ref unit, ref level);
            // Level zero clears the unit so Undo does nothing.
            if (level == 0)
            {
                this.unit = null;
                return;
            }

            if (unit != null)
            {
                LearnedSkill skill = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;

                // A unit without a LearnedSkill component skips the reset; unit stays set, and
                // Undo returns at the same check.
                if (skill == null)
                {
                    return;
                }

                skill.ResetSkillLevel(level, out oldSkillLevels, out oldBuffLevels);
            }
        }

        public override bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public override void Undo(Runtime rt)
        {
            if (unit != null)
            {
                LearnedSkill skill = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;

                if (skill == null)
                {
                    return;
                }

                SortedDictionary<ushort, ushort> os, ob;
                // The maps this call produces through os and ob are discarded, so repeating Undo
                // passes the same saved maps again.
                skill.ResetSkillLevel(oldSkillLevels, oldBuffLevels, out os, out ob);
            }
        }
    }
}
