/*
 * Script function CastNextSkill: Init accepts exactly two argument expressions, and Execute
 * evaluates them as caster and skill ID, then asks the caster's LearnedSkill component to cast the
 * next stage of that skill.
 */
using System;
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;
using core.script;
using core.process;

namespace core.script.function
{
    [Document(Name = "CastNextSkill", Prototype = "CastNextSkill(var $caster, var $skillID)", Description = "释放下一阶段技能，如果正在施放独占技能，则会等待当前阶段结束再放", Parameters = "caster: 施法者，skillID: 技能ID", Example = "CastNextSkill($caster, 100)")]
    public class CastNextSkill : IFunction
    {
        private CUnit caster;
        private double skillID;

        private IExpression[] parameters;

        /// <summary>
        /// Returning false rejects calls with any other argument count; the expressions are kept
        /// unevaluated until Execute.
        /// </summary>
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            // 获取参数
            rt.GetParam<CUnit>(parameters[0], out this.caster);
            // The ID arrives as a double and is narrowed to ushort below, so 100.0 becomes 100 and
            // any fraction is dropped.
            rt.GetParam<double>(parameters[1], out this.skillID);

            // Units without a LearnedSkill component are skipped silently; a null caster is
            // skipped as well.
            if (caster == null)
            {
                return;
            }
            LearnedSkill learnedSkill = caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (learnedSkill != null)
            {
                learnedSkill.CastNextSkill((ushort)skillID);
            }
        }

        public object Value
        {
            get { throw new NotImplementedException(); }
        }
    }
}
