/*
 * Script function that attaches a trigger to a buff. Execute reads the buff wrapper and goes on
 * only if the wrapper exists and is not resetting. In that case it reads the trigger and installs
 * it. Value is always null.
 */
using core.buff;
using core.script.expression;
using core.script.statement;
using core.trigger;

namespace core.script.function
{
    [Document(
        Name = "InstallBuffTrigger",
        Prototype = "InstallBuffTrigger(var $buff, var $trigger)",
        Description = "安装Buff触发器",
        Parameters = "buff: 要安装到的Buff；trigger: 触发器",
        Example = "InstallBuffTrigger($buff, CreateTrigger(CreateTimerTrigger(0), -1, 0, -1, null, <>(){}))")]
    public class InstallBuffTrigger : IFunction
    {
        private IExpression[] parameters;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return null; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            IBuffWrapper buff = null;
            rt.GetParam(parameters[0], out buff);
            // A resetting buff gets no trigger, and the trigger argument is not even evaluated.
            if (buff != null && !buff.Resetting)
            {
                Trigger trigger;
                rt.GetParam(parameters[1], out trigger);
                // A null trigger is skipped rather than installed.
                if (trigger != null)
                    buff.InstallTrigger(trigger);
            }
        }
        #endregion
    }
}
