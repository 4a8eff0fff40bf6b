using core.message;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// 场景时间到
    /// </summary>
    public class SceneTimeoutMessage : Message
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public SceneTimeoutMessage()
            : base(MessageType.SceneTimeout)
        {

        }
    }
}
