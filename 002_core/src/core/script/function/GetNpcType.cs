using GameCore;


namespace core.script.function
{
    /// <summary>
    /// Returns the NPC type of any unit passed in; a null unit yields ENT_INVALID_NPC in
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
            // Reads the unit's type; an unresolved unit yields the invalid type.
            unitType = unit != null ? unit.NpcType : ENpcType.ENT_INVALID_NPC;
        }

        #endregion
    }
}
