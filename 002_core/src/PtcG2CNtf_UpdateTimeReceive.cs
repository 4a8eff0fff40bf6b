/*
 * Forwards a single time-receive byte from the server to the account's UpdateTimeReceive, then
 * refreshes the buy-Tili notice. The byte is the only field on the wire and is zero after
 * construction or Clear. Clone copies it through a marshal and unmarshal round trip.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateTimeReceive : CProtocol
{
    public const uint PROTOCOL_TYPE = 611;
    public byte m_btTimeReceive;
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        pCore.Account.UpdateTimeReceive(m_btTimeReceive);

        // Called after the account update, so the notice refresh runs only once the new byte has
        // been handed to the account.
        pCore.NoticeProcessor.UpdateBuyTiliNotice();
    }
    public PtcG2CNtf_UpdateTimeReceive()
        : base(PROTOCOL_TYPE)
    {
        m_btTimeReceive = 0;
    }
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateTimeReceive";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override void Clear()
    {
        m_btTimeReceive = 0;
    }

    /// <summary>
    /// Constant true, so every instance of this type reports itself cacheable.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateTimeReceive();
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
        oos.Marshal(m_btTimeReceive);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        // Read by ref because the target is a value-type field.
        oos.UnMarshal(ref m_btTimeReceive);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("PtcG2CNtf_UpdateTimeReceive{");
        osb.Marshal("m_btTimeReceive = ");
        osb.Marshal(m_btTimeReceive);
        osb.Marshal("}");

        return sb;
    }
}
