/*
 * Script function that looks up the unit the owner's AI is currently targeting. Execute reads the
 * owner from its single argument, picks the AI controller that matches the owner's AI type, and
 * resolves that controller's TargetUnitID through the owner's scene; Value returns the result.
 */
using GameCore;


namespace core.script.function
{
    /// <summary>
    /// Returns the current target of the owner's auto-attack or NPC AI; other AI types give null.
    /// </summary>
    public class GetSelectedUnit : IFunction
    {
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

        CUnit target;
        public void Execute(Runtime rt)
        {
            CUnit owner;
            rt.GetParam(parameters[0], out owner);
            // Clearing target first is what makes the unmatched branches produce null instead of
            // the previous run's unit.
            target = null;
            if (owner.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK)
            {
                if (owner.UnitAiMgr.AutoAttackAiCtrl != null)
                {
                    // Whatever Scene.GetUnit returns for the stored ID is passed through unchanged
                    // as Value.
                    target = owner.Scene.GetUnit(owner.UnitAiMgr.AutoAttackAiCtrl.TargetUnitID);
                }
            }
            else if (owner.UnitAiMgr.AiType == EAiType.EAT_NPC)
            {
                if (owner.UnitAiMgr.NpcAiCtrl != null)
                {
                    target = owner.Scene.GetUnit(owner.UnitAiMgr.NpcAiCtrl.TargetUnitID);
                }
            }
        }

        public object Value
        {
            get { return target; }
        }
        #endregion

    }
}
