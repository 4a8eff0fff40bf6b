/*
 * Script function yielding the caster of the current skill-casting process, read on each Execute;
 * Init ignores its parameters.
 */
using core.script;
using core.script.expression;
using GameCore;

namespace core.script.function
{
    public class GetSkillCaster : IFunction
    {
        CUnit caster;
        public bool Init(IExpression[] parameters)
        {
            return true;
        }

        public void Execute(Runtime rt)
        {
            var p = GameCore.CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // Otherwise caster is unchanged: Value keeps the previous caster, null if none yet.
            if (p is core.process.CastSkillProcess)
            {
                caster = (p as core.process.CastSkillProcess).Caster;
            }
        }

        public object Value { get { return caster; } }
    }
}
