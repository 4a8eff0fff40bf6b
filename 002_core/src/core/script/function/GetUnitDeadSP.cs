/*
 * Script function that gives the SP awarded for killing a unit. Execute reads the unit's template
 * DeadSP, then reduces it when the core's current scene is an arena map, and Value hands the
 * integer back boxed as a double.
 */
using GameCore;

namespace core.script.function
{
    [Document(
        Name = "GetUnitDeadSP",
        Prototype = "GetUnitDeadSP(var $unit)",
        Description = "获得目标死亡时攻击者可以获得的SP值",
        Return = "SP数值",
        Parameters = "unit: 死亡的目标",
        Example = "GetUnitDeadSP($target)")]
    public class GetUnitDeadSP : IFunction
    {
        private int sp;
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

            sp = target.UnitTemplate.DeadSP;

            switch (CSingletonCore.Instance().Core.Scene.MapCfg.MapType)
            {
                case EMapType.EMT_OFFLINE_ARENA:
                case EMapType.EMT_REAL_ARENA:
                    // Both arena map types halve with integer division, so a DeadSP of 7 gives 3
                    // and 1 gives 0; other map types keep the template value.
                    sp /= 2;
                    break;
                default:
                    break;
            }
        }

        public object Value
        {
            get { return (double)sp; }
        }

        #endregion
    }
}
