/*
 * Script function that makes a unit cast a skill at once through its learned skill component. Init
 * requires exactly two arguments, the caster and the skill ID. Execute reads both into fields and
 * returns on a null caster; it does nothing when the unit has no learned skill component. No
 * result of the cast is returned, and reading Value throws.
 */
using System;

using core.skill;
using core.unit;
using core.script.statement;
using core.script.expression;

namespace core.script.function
{
    [Document(Name = "CastSkillImmediately",
        Prototype = "CastSkillImmediately(var $caster, var $skillID)",
        Description = "立即释放技能（一般用在死亡触发放技能，平时就用CastSkill好了），如果正在施放不可中断的独占技能，则会失败",
        Parameters = "caster: 施法者，skillID: 技能ID",
        Example = "CastSkillImmediately($caster, 100)")]
    public class CastSkillImmediately : IFunction, IExpression, IStatement
    {
        private GameCore.CUnit caster;
        private ushort skillID;
        private IExpression[] parameters;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="rt"></param>
        public void Execute(Runtime rt)
        {
            rt.GetParam<GameCore.CUnit>(parameters[0], out this.caster);
            // The skill ID is read as ushort, so script values must convert to that type.
            rt.GetParam<ushort>(parameters[1], out this.skillID);
            if (caster == null)
            {
                return;
            }
            LearnedSkill ls = caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                // The component decides whether the cast actually happens, and this function does
                // not report the outcome.
                ls.CastSkillImmediately(this.skillID);
            }
        }

        /// <summary>
        /// 不提供返回值
        /// </summary>
        public object Value
        {
            get { throw new NotImplementedException(); }
        }
    }
}
