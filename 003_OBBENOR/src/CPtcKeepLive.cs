/*
 * Defines two protocols, IDs 1 and 8, that carry no fields. Marshal and UnMarshal return the
 * stream untouched, MarshalString adds nothing, and Process does nothing. Clone and CreateData
 * just build a new empty instance. Both report profile level 3.
 */
using System;

namespace OBBENOR
{
    public class CPtcKeepLive : CProtocol
    {
        /// <summary>
        /// The base constructor receives 0, and m_dwProtocolID is overwritten with 1 afterwards.
        /// </summary>
        public CPtcKeepLive() : base(0)
        {
            m_dwProtocolID = 1;
        }

        public override void Clear()
        {
        }

        public virtual UInt16 GetProfileLevel()
        {
            return 3;
        }

        public override string GetName()
        {
            return "CPtcKeepLive";
        }

        public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID) { }

        public override CData Clone()
        {
            return new CPtcKeepLive();
        }

        public override CData CreateData()
        {
            return new CPtcKeepLive();
        }

        /// <summary>
        /// Nothing is written, so the message body is empty and only the protocol ID distinguishes
        /// this message.
        /// </summary>
        public override IOctetsStream Marshal(IOctetsStream os)
        {
            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            return os;
        }

        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            return sb;
        }
    }

    public class CPtcKeepLiveAck : CProtocol
    {
        public CPtcKeepLiveAck() : base(0)
        {
            // As in CPtcKeepLive, the base constructor receives 0 and the ID is then set to 8.
            m_dwProtocolID = 8;
        }

        public virtual UInt16 GetProfileLevel()
        {
            return 3;
        }

        public override string GetName()
        {
            return "CPtcKeepLiveAck";
        }

        public override void Clear() 
        {
         
        }


        public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID) { }

        public override CData Clone()
        {
            return new CPtcKeepLiveAck();
        }

        public override CData CreateData()
        {
            return new CPtcKeepLiveAck();
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            return os;
        }

        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            return sb;
        }
    }
}
