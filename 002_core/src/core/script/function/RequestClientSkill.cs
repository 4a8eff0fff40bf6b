/*
 * Script function that asks a caster's LearnedSkill component to cast a given skill. Execute
 * returns early during a server-stage skill cast, then resolves the caster and the skill ID and
 * calls CastSkill on the component; Value is always null.
 */
using GameCore;
using core.process;
using core.unit;
using core.skill;

namespace core.script.function
{
    [Document(
        Name = "RequestClientSkill",
        Prototype = "RequestClientSkill(var $caster, var $skillID)",
        Description = "请求客户端释放技能，客户端会在当前技能放完后再放",
        Parameters = "caster: 施法者，skillID: 技能ID",
        Example = "RequestClientSkill($caster, 100)")]
    public class RequestClientSkill : IFunction
    {
        private expression.IExpression[] parameters;

        #region IFunction 成员

        public bool Init(expression.IExpression[] parameters)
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
            // While the core's current process is a CastSkillProcess at the Server stage no
            // request is made; any other process, or none, goes ahead.
            if (p is CastSkillProcess && (p as CastSkillProcess).Stage ==
                SkillSource.Server)
            {
                return;
            }

            CUnit caster;
            // A null caster or a missing LearnedSkill component is ignored.
            rt.GetParam(parameters[0], out caster);
            if (caster == null)
            {
                return;
            }
            ushort skillID;
            // The skill ID is read as a ushort only after the caster check, so with a null caster
            // the second argument is never read.
            rt.GetParam(parameters[1], out skillID);

            LearnedSkill learnedSkill = caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;

            if (learnedSkill != null)
            {
                learnedSkill.CastSkill(skillID);
            }
        }

        public object Value
        {
            get { return null; }
        }

        #endregion
    }
}
