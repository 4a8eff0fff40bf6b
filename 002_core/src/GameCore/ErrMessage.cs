/*
 * Message types that carry the results of client requests: an error code with its text, a rename,
 * a head image change, a sex change and a guild contribution change. Each constructor passes its
 * own MessageType to the base class and stores the values once. They are then read back through
 * getter-only properties. The contribution message is the one that computes a value: it subtracts
 * the cost from the contribution and floors the result at zero.
 */
using System;
using core.message;

namespace GameCore
{
    /// <summary>
    /// Adds only the error text to the return code the base class already carries under
    /// MessageType.PrintErrCode.
    /// </summary>
    public class PrintErrCodeMessage : CliRetCodeMessage
    {
        string m_strErrorMessage;
        public PrintErrCodeMessage(ECliRetCode eCode, String strErrorMessage)
            : base(MessageType.PrintErrCode, eCode)
        {
            m_strErrorMessage = strErrorMessage;
        }

        public string ErrMessage
        {
            get
            {
                return m_strErrorMessage;
            }
        }
    }

    public class RenameAccountMessage : Message
    {
        /// <summary>
        /// The name is passed in together with the result code, so a reader gets the result of the
        /// rename request and the name it refers to.
        /// </summary>
        string m_strAccountName;
        ECliRetCode m_eResult;
        public RenameAccountMessage(String strAccountName, ECliRetCode eResult)
            : base(MessageType.RenameAccount)
        {
            m_strAccountName = strAccountName;
            m_eResult = eResult;
        }

        public string AccountName
        {
            get
            {
                return m_strAccountName;
            }
        }

        public ECliRetCode ErrCode
        {
            get
            {
                return m_eResult;
            }
        }
    }

    public class SetHeadImageMessage : Message
    {
        /// <summary>
        /// The head image id the request was for, paired with m_eResult so a handler can tell
        /// whether that id was applied.
        /// </summary>
        uint m_dwHeadImageID;
        ECliRetCode  m_eResult;

        public SetHeadImageMessage(uint dwHeadImageID, ECliRetCode eResult)
            : base(MessageType.SetHeadImageID)
        {
            m_dwHeadImageID = dwHeadImageID;
            m_eResult = eResult;
        }

        public uint HeadImageID
        {
            get
            {
                return m_dwHeadImageID;
            }
        }

        public ECliRetCode ErrCode
        {
            get
            {
                return m_eResult;
            }
        }
    }

    public class SetSexMessage : Message
    {
        /// <summary>
        /// The requested sex, kept next to the result code in the same way as the other setter
        /// messages here.
        /// </summary>
        ESex m_eSex;
        ECliRetCode m_eResult;

        public SetSexMessage(ESex eSex, ECliRetCode eResult)
            : base(MessageType.SetSex)
        {
            m_eSex = eSex;
            m_eResult = eResult;
        }

        public ESex Sex
        {
            get
            {
                return m_eSex;
            }
        }

        public ECliRetCode ErrCode
        {
            get
            {
                return m_eResult;
            }
        }
    }

    /// <summary>
    /// Reports the contribution left after a cost. Only the net value is stored; the two inputs are
    /// not kept.
    /// </summary>
    public class AccountGuildContributionChangeMessage : Message
    {
        public AccountGuildContributionChangeMessage(uint contributionValue, uint contributionCost)
            : base(core.message.MessageType.AccountGuildContributionChange) 
        {
            // Both values are uint, so subtracting a larger cost would wrap to a huge number.
            // Instead it is clamped: value 50 with cost 80 gives 0, and value 80 with cost 50
            // gives 30.
            if (contributionValue < contributionCost)
            {
                Contribution = 0;
            }
            else
            {
                Contribution = contributionValue - contributionCost;
            }
        }

        /// <summary>
        /// The setter is private, so only the constructor's clamped result is ever visible.
        /// </summary>
        public uint Contribution { get; private set; }
    }
}
