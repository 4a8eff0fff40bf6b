/*
 * Carries a single result code as protocol 1110, and that code is the whole message body. Clone
 * copies an instance through a serialize-then-deserialize round trip. Clear resets the code to the
 * same success value the constructor sets.
 */
using System;
using OBBENOR;
using GameCore;


public class PtcG2CAck_BuyShenDiaoExtraRewardCount : CProtocol
{
    public const uint PROTOCOL_TYPE = 1110;

    public ECliRetCode m_eResult;

    override public void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public PtcG2CAck_BuyShenDiaoExtraRewardCount() : base(PROTOCOL_TYPE)
    {
        // Because success is the default, an instance that was never unmarshalled, or was just
        // cleared, reads as success.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    override public string GetName()
    {
        return "PtcG2CAck_BuyShenDiaoExtraRewardCount";
    }

    override public UInt16 GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcG2CAck_BuyShenDiaoExtraRewardCount();
    }

    override public CData Clone()
    {
        COctetsStream kOStream = new COctetsStream();

        CData kData = this.CreateData();
        kOStream.Marshal(this);
        kOStream.UnMarshal(kData);

        return kData;
    }

    override public IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
		kOS.Marshal(m_eResult);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
		kOS.UnMarshal(ref m_eResult);

        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder ksb = (CStringBuilder)sb;
        sb.Marshal("PtcG2CAck_BuyShenDiaoExtraRewardCount{");
        sb.Marshal("m_eResult = ");
		// ToString logs the enum member's name rather than its numeric value.
		sb.Marshal(m_eResult.ToString());
        sb.Marshal("}");

        return sb;
    }

}
