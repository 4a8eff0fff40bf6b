/*
 * Carries the server's reply to a kungfu fragment exchange, whose whole payload is a single result
 * code that Marshal writes and UnMarshal reads. Process casts the callback to CCore and does
 * nothing else with the reply, so no local state changes when it arrives.
 */
using GameCore;
using OBBENOR;

namespace GameCore
{
    //  <summary>
    //  功能：兑换碎片的反馈协议
    //  </summary>

    public class PtcG2CAck_KungfuFragmentExchange : CProtocol
    {
        public PtcG2CAck_KungfuFragmentExchange()
            : base(PROTOCOL_TYPE)
        {
            // Success is the default, so a new or cleared instance reads as a success until
            // UnMarshal overwrites the code.
            m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }

        public const uint PROTOCOL_TYPE = 528u;  //协议号

        public ECliRetCode m_eErrCode;	//是否兑换成功

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            // A direct cast, so a callback that is not a CCore throws InvalidCastException here.
            CCore pApp = (CCore)pNetworkCallBack;
        }

        public override string GetName()
        {
            return "PtcG2CAck_KungfuFragmentExchange";
        }

        public override ushort GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcG2CAck_KungfuFragmentExchange();
        }

        public override CData Clone()
        {
            // Copies by round trip: this instance is written into a new stream and read back into
            // a blank one from CreateData, so the copy holds exactly the fields Marshal and
            // UnMarshal cover.
            COctetsStream os = new COctetsStream();
            CData another = CreateData();
            os.Marshal(this);
            os.UnMarshal(another);
            return another;
        }
        public override IOctetsStream Marshal(IOctetsStream os)
        {
            // The cast uses as, so a stream that is not a COctetsStream gives null and the next
            // call throws NullReferenceException.
            COctetsStream stream = os as COctetsStream;
            stream.Marshal(this.m_eErrCode);

            return os;
        }
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            COctetsStream stream = os as COctetsStream;
            stream.UnMarshal(ref this.m_eErrCode);
            return os;
        }
        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            CStringBuilder stream = sb as CStringBuilder;
            // Produces debug text such as PtcG2CAck_KungfuFragmentExchange{m_eErrCode =
            // ECRC_SUCCESS}.
            stream.Marshal("PtcG2CAck_KungfuFragmentExchange{");
            stream.Marshal("m_eErrCode = ");
            stream.Marshal(m_eErrCode.ToString());
            stream.Marshal("}");
            return sb;
        }
    }
}
