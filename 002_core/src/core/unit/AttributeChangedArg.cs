using System;

namespace core.unit
{
    /// <summary>
    /// 属性值已经发生变化的事件参数
    /// </summary>
    public class AttributeChangedArg : EventArgs
    {
        /// <summary>
        /// 获取已经发生变化的属性
        /// </summary>
        public EAttribute Attribute
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取已经发生变化的属性值原值
        /// </summary>
        public int OldValue
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取已经发生变化的属性值
        /// </summary>
        public int NewValue
        {
            get;
            private set;
        }
        /// <summary>
        /// 创建属性值已经发生变化的事件参数的新实例
        /// </summary>
        /// <param name="attribute">已经发生变化的属性</param>
        /// <param name="oldValue">已经发生变化的属性值原值</param>
        /// <param name="newValue">变化后的属性值</param>
        public AttributeChangedArg(EAttribute attribute, int oldValue, int newValue)
        {
            // All values are fixed at construction because the change has already happened.
            this.Attribute = attribute;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

    }
}
