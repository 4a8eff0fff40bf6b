using System;

namespace core.unit
{
    /// <summary>
    /// 属性值正在发生变化的事件参数
    /// </summary>
    public class AttributeChangingArg : EventArgs
    {
        /// <summary>
        /// 获取正在发生变化的属性
        /// </summary>
        public EAttribute Attribute
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取正在发生变化的属性值原值
        /// </summary>
        public int OldValue
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取或设置正在发生变化的属性值
        /// </summary>
        public int NewValue
        {
            // Writable so a handler can change the value that will be applied.
            get;
            set;
        }

        /// <summary>
        /// 获取或设置此变化事件是否要被取消
        /// </summary>
        public bool Cancel
        {
            get;
            set;
        }

        /// <summary>
        /// 创建属性值正在发生变化的事件参数的新实例
        /// </summary>
        /// <param name="attribute">正在发生变化的属性</param>
        /// <param name="oldValue">正在发生变化的属性值原值</param>
        /// <param name="newValue">将要变化至的属性值</param>
        public AttributeChangingArg(EAttribute attribute, int oldValue, int newValue)
        {
            // Cancel starts false; handlers may set it or rewrite NewValue before the change is
            // applied.
            this.Attribute = attribute;
            this.OldValue = oldValue;
            this.NewValue = newValue;
            this.Cancel = false;
        }

    }

}
