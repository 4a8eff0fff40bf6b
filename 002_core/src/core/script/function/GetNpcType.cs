using GameCore;


namespace core.script.function
{
    /// <summary>
    /// Returns the NPC type of any unit passed in; there is no null check, so a null unit throws in
    /// Execute.
    /// </summary>
    [Document(
        Name = "GetNpcType",
        Prototype = "GetNpcType(var $npc)",
        Description = "获得目标NPC的类型",
        Return = "ENpcType枚举",
        Parameters = "npc: 要获取的目标",
        Example = "GetNpcType($target)")]
    public class GetNpcType : IFunction
    {
        private expression.IExpression[] parameters;
        private ENpcType unitType;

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

        public object Value
        {
            get 
            { 
                return unitType; 
            }
        }

        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam(parameters[0], out unit);
            // Dereferences the unit directly; callers must pass a resolved unit.
            unitType = unit.NpcType;
        }

        #endregion
    }
}
