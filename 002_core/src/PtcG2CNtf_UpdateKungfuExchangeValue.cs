/*
 * Carries a server notice with one uint exchange value and writes it straight into the account's
 * main data, replacing the old value. The value is the only field on the wire. Clone copies it
 * through a serialize and deserialize round trip, and IsCanCache returns true for this packet
 * type.
 */
using GameCore;

public class PtcG2CNtf_UpdateKungfuExchangeValue : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 762;  //协议类型 
    // 兑换值
    public uint m_dwKungfuExchangeValue;

    #region implemented abstract members of OBBENOR.CProtocol
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = (CCore)pNetworkCallBack;
        // This is a plain overwrite rather than an add, so a value of 0 in the packet sets the
        // stored value to 0.
        core.Account.AccountInfo.m_oAccountMainData.m_dwKungfuExchangeValue = m_dwKungfuExchangeValue;
    }
    #endregion

    public PtcG2CNtf_UpdateKungfuExchangeValue()
        : base (PROTOCOL_TYPE)
    {
        // The constructor and Clear both set the value to 0, so a new instance and a cleared one
        // start from the same state.
        this.m_dwKungfuExchangeValue = 0;
    }

    public override string GetName ()
    {
        return "PtcG2CNtf_UpdateKungfuExchangeValue";
    }

    public override ushort GetProfileLevel ()
    {
        return 0;
    }

    public override void Clear ()
    {
        this.m_dwKungfuExchangeValue = 0;
    }

    public override bool IsCanCache ()
    {
        // Returns true, unlike the hero-level and hero-list notices, which leave the base
        // behaviour in place.
        return true;
    }

    public override OBBENOR.CData CreateData ()
    {
        return new PtcG2CNtf_UpdateKungfuExchangeValue ();
    }

    public override OBBENOR.CData Clone ()
    {
        COctetsStream a_Stream = new COctetsStream ();
        OBBENOR.CData clone = this.CreateData ();
        ((OBBENOR.IOctetsStream)a_Stream).Marshal (this);
        ((OBBENOR.IOctetsStream)a_Stream).UnMarshal (clone);
        return clone;
    }

    #region 序列号

    public override OBBENOR.IOctetsStream Marshal (OBBENOR.IOctetsStream os)
    {
        COctetsStream mos = (COctetsStream)os;
        ((OBBENOR.IOctetsStream)mos).Marshal (this.m_dwKungfuExchangeValue);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal (OBBENOR.IOctetsStream os)
    {
        COctetsStream mos = (COctetsStream)os;
        ((OBBENOR.IOctetsStream)mos).UnMarshal (ref this.m_dwKungfuExchangeValue);
        return os;
    }

    #endregion

    public override OBBENOR.IStringBuilder MarshalString (OBBENOR.IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((OBBENOR.IStringBuilder)csb).Marshal ("PtcG2CNtf_UpdateKungfuExchangeValue{");
        ((OBBENOR.IStringBuilder)csb).Marshal ("m_dwKungfuExchangeValue = "); ((OBBENOR.IStringBuilder)csb).Marshal (this.m_dwKungfuExchangeValue);
        ((OBBENOR.IStringBuilder)csb).Marshal ("}");
        return sb;
    }
}
