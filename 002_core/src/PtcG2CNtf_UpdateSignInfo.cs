/*
 * Applies the server's sign-in state, a ushort sign count and a today-sign byte, to the account,
 * then refreshes the sign notice. Marshal writes the count before the byte, and UnMarshal reads
 * them in the same order. Clone copies the message by marshalling it and unmarshalling into a new
 * instance.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateSignInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 448;
    public UInt16 m_wSignCount;
    public byte m_btTodaySign;
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        pCore.GetAccount().UpdateSignInfo(m_wSignCount, m_btTodaySign);

        // Runs after UpdateSignInfo, so the notice refresh happens once the account already holds
        // the new count and flag.
        pCore.NoticeProcessor.UpdateSignNotice();
    }
    public PtcG2CNtf_UpdateSignInfo()
        : base(PROTOCOL_TYPE)
    {
        m_wSignCount = 0;
        m_btTodaySign = 0;
    }
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateSignInfo";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override void Clear()
    {
        m_wSignCount = 0;
        m_btTodaySign = 0;
    }

    /// <summary>
    /// Returns true for every instance, so this message type answers yes to IsCanCache.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateSignInfo();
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
        oos.Marshal(m_wSignCount);
        oos.Marshal(m_btTodaySign);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        // Read by ref into the value-type fields, in the same order Marshal wrote them; swapping
        // the two lines would put the count's bytes into the flag.
        oos.UnMarshal(ref m_wSignCount);
        oos.UnMarshal(ref m_btTodaySign);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("PtcG2CNtf_UpdateSignInfo{");
        osb.Marshal("m_wSignCount = ");
        osb.Marshal(m_wSignCount);
        osb.Marshal(", m_btTodaySign = ");
        osb.Marshal(m_btTodaySign);
        osb.Marshal("}");

        return sb;
    }
}
