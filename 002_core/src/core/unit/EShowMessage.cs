/*
 * Whether absorb messages are shown; Yes is 0, the default value.
 */
using System.ComponentModel;

namespace core.unit
{
    [Description("显示吸收消息")]
    public enum EShowMessage
    {
        [Description("显示吸收消息")]
        Yes = 0,
        [Description("不显示吸收消息")]
        No = 1
    }
}
