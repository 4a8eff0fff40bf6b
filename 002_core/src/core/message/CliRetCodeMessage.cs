/*
 * Message that also carries a client return code fixed at construction; IsSuccess is true only for
 * ECRC_SUCCESS, and every other code counts as failure.
 */
namespace core.message
{
    public class CliRetCodeMessage : Message
    {
        private ECliRetCode m_eCliRetCode;

        public CliRetCodeMessage(MessageType eType, ECliRetCode eCliRetCode)
            : base(eType)
        {
            m_eCliRetCode = eCliRetCode;
        }

        public ECliRetCode Code
        {
            get
            {
                return m_eCliRetCode;
            }
        }

        /// <summary>
        /// 是否成功执行
        /// </summary>
        /// <returns></returns>
        public bool IsSuccess()
        {
            return m_eCliRetCode == ECliRetCode.ECRC_SUCCESS;
        }
    }
}
