/*
 * Script function that reports whether its single unit argument is dead. Execute resolves the
 * unit, fetches its attribute component and copies that component's IsDead flag into the result
 * Value returns.
 */
using System;
using GameCore;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "IsUnitDead",
        Prototype = "IsUnitDead(var $unit)",
        Description = "判断目标是否死亡",
        Return = "true: 是，false: 否",
        Parameters = "unit: 目标",
        Example = "IsUnitDead($target)")]
    public class IsUnitDead : IFunction
    {
        private bool result;
        private expression.IExpression[] parameters;

        #region IFunction 成员

        public bool Init(expression.IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            CUnit target;
            rt.GetParam(parameters[0], out target);

            // The answer follows the attribute component's IsDead at the moment Execute runs;
            // Value does not re-read it later.
            IAttributes attrs = target.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            result = attrs.IsDead;
        }

        public object Value
        {
            get { return result; }
        }

        #endregion
    }
}
