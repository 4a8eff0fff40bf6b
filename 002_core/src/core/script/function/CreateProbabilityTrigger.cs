/*
 * Builds a ProbabilityTrigger from one script argument, the probability as a double. Init requires
 * exactly one argument. Execute evaluates it and constructs a new trigger on each call, so Value
 * holds the latest.
 */
using core.script.expression;
using core.trigger;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 创建概率触发器
    /// </summary>
    [Document(Name = "CreateProbabilityTrigger", Prototype = "CreateProbabilityTrigger(var $probability)", Description = "创建概率触发器",
        Return = "触发器对象", Parameters = "probability: 概率，小数，取值范围(0,1]",
        Example = "CreateProbabilityTrigger(0.8)")]
    public class CreateProbabilityTrigger : IFunction
    {
        private IExpression[] parameters;
        private core.trigger.Trigger trigger;

        public bool Init(IExpression[] parameters)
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
            get { return trigger; }
        }

        public void Execute(Runtime rt)
        {
            double probability;
            // The value goes to the trigger as read; the documented range (0,1], such as 0.8, is
            // not checked here.
            rt.GetParam(parameters[0], out probability);

            trigger = new ProbabilityTrigger(probability);
        }
    }
}
