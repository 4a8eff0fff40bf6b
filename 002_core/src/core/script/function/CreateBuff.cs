/*
 * Configures a buff from three script arguments: an id, a duration function and an effect
 * function. Init checks the count. Execute looks the buff up by id in the core's BuffManager and
 * sets its Duration and Action to the given functions. Value returns that buff.
 */
using core.buff;
using GameCore;
using core.script;
using core.script.expression;
using System;

namespace core.script.function
{
    /// <summary>
    /// 创建Buff
    /// </summary>
    [Document(Name = "CreateBuff", Prototype = "CreateBuff(var $id, var $duration, var $effect)", Description = "创建Buff",
        Return = "Buff对象",
        Parameters = "id: buff的id；duration: 持续时间函数；effect: 效果函数", Example = "CreateBuff(1, <>(){return 1000;}, <>(){})")]
    class CreateBuff : IFunction
    {
        private IExpression[] parameters;
        private core.buff.Buff buff;

        public bool Init(core.script.expression.IExpression[] parameters)
        {
            if (parameters.Length != 3)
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
                return buff;
            }
        }

        public void Execute(core.script.Runtime rt)
        {
            buff = null;

            ushort id = 0;
            rt.GetParam<ushort>(parameters[0], out id);

            IFunction duration;
            rt.GetParam<IFunction>(parameters[1], out duration);

            IFunction effect;
            rt.GetParam<IFunction>(parameters[2], out effect);

            // The buff comes from GetBuff rather than being constructed here, so Duration and
            // Action are assigned on whatever object GetBuff returns for that id, replacing any
            // values it already held.
            buff = CSingletonCore.Instance().Core.BuffManager.GetBuff(id);
            buff.Duration = duration;
            buff.Action = effect;
        }
    }
}
