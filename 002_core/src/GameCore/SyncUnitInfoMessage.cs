/*
 * A SyncUnitInfo message that carries the unit to synchronize in a public field, set by the
 * constructor.
 */
using core.message;
using core.unit;

namespace GameCore
{
    /// <summary>
    /// 通知角色同步消息
    /// </summary>
    public class SyncUnitInfoMessage : core.message.Message
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public SyncUnitInfoMessage(CUnit oUnit)
            : base(MessageType.SyncUnitInfo)
        {
            m_oUnit = oUnit;
        }

		public CUnit m_oUnit;
    }
}
