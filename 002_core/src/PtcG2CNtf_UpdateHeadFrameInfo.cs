/*
 * Replaces the account summary's head frame information with the HeadFrameInfo carried by this
 * message. Process stores the result of HeadFrameInfo.Clone rather than the message's own object.
 * Marshal, UnMarshal and Clone all delegate the field's encoding to HeadFrameInfo through
 * COctetsStream.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateHeadFrameInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 980;
    public HeadFrameInfo m_oHeadFrameInfo;
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oHeadFrameInfo = (HeadFrameInfo)m_oHeadFrameInfo.Clone();
    }
    public PtcG2CNtf_UpdateHeadFrameInfo()
        : base(PROTOCOL_TYPE)
    {
        // Created here so UnMarshal has an object to fill and Clear does not meet null after
        // construction.
        m_oHeadFrameInfo = new HeadFrameInfo();
    }
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateHeadFrameInfo";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override void Clear()
    {
        m_oHeadFrameInfo.Clear();
    }
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateHeadFrameInfo();
    }
    public override CData Clone()
    {
        IOctetsStream os = new COctetsStream();
        os.Marshal(this);
        CData oData = CreateData();
        os.UnMarshal(oData);

        return oData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_oHeadFrameInfo);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        // Passed without ref, so this call cannot replace the field; it can only fill the
        // HeadFrameInfo object the field already holds.
        oos.UnMarshal(m_oHeadFrameInfo);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("PtcG2CNtf_UpdateHeadFrameInfo{");
        osb.Marshal("m_oHeadFrameInfo = ");
        osb.Marshal(m_oHeadFrameInfo);
        osb.Marshal("}");

        return sb;
    }
}
