/*
 * Script function that adds skill energy to a unit. Execute skips work during a cast's server
 * stage, reads the unit and an amount, redirects bullets and traps to their owner, and adds the
 * amount through the learned skill component. Follower units are not redirected here. It has no
 * result, so reading Value throws.
 */
using System;

using core.script.statement;
using core.unit;
using GameCore;
using core.process;
using core.skill;
using core.script.expression;

namespace core.script.function
{
    [Document(Name = "AddSP",
        Prototype = "AddSP(var $unit, var $value)",
        Description = "增加技能能量值",
        Parameters = "unit: 目标，value: 能量值",
        Example = "AddSP($caster, 10)")]
    public class AddSP : IFunction, IExpression, IStatement
    {
        IExpression[] parameters;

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
            Process p = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            CastSkillProcess cp = p as CastSkillProcess;
            if (cp != null && cp.Stage == SkillSource.Server) // 战斗阶段不执行
            {
                return;
            }

            CUnit unit; 
            rt.GetParam<CUnit>(parameters[0], out unit);

            // The amount is read as double and cast to uint when added, so a fractional amount
            // like 10.9 adds 10.
            double value;
            rt.GetParam<double>(parameters[1], out value);

            // A null unit adds nothing; bullet and trap energy goes to the owner, and without an
            // owner nothing is added.
            if (unit == null)
            {
                return;
            }
            if (unit.NpcType == ENpcType.ENT_BULLET || unit.NpcType == ENpcType.ENT_TRAP)
            {
                if (unit.Owner == null)
                {
                    return;
                }
                unit = unit.Owner;
            }

            LearnedSkill skills = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            // Units lacking a learned skill component receive nothing.
            if (skills != null)
            {
                skills.AddSP((uint)value, 0);
            }
        }

        public object Value
        {
            get { throw new NotImplementedException(); }
        }
    }
}
