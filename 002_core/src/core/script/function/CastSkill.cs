/*
 * Script function CastSkill: after Init accepts exactly two argument expressions, Execute
 * evaluates caster and skill ID and passes the ID to the caster's LearnedSkill component to start
 * the cast.
 */
using System;
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;

namespace core.script.function
{
    [Document(Name = "CastSkill", Prototype = "CastSkill(var $caster, var $skillID)", Description = "释放技能，如果正在施放不可中断的独占技能，则会失败", Parameters = "caster: 施法者，skillID: 技能ID", Example = "CastSkill($caster, 100)")]
    public class CastSkill : IFunction
    {
        private CUnit caster;
        private UInt16 skillID;

        private IExpression[] parameters;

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
            // The ID is requested directly as UInt16 from the runtime, with no conversion from
            // double.
            rt.GetParam<UInt16>(parameters[1], out this.skillID);
            if (caster == null)
            {
                return;
            }

            // A null caster, or one without a LearnedSkill component, leaves the call with no
            // effect.
            LearnedSkill learnedSkill = caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (learnedSkill != null)
            {
                learnedSkill.CastSkill(skillID);
            }
        }

        public object Value
        {
            get { throw new NotImplementedException(); }
        }
    }
}
