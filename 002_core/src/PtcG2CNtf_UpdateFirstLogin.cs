/*
 * Carries a single first-login flag byte from the server and passes it to the account's
 * UpdateFirstLogin. The flag is the only field on the wire and is zero after construction or
 * Clear. Clone copies it by marshalling this object and unmarshalling into a fresh instance.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateFirstLogin : CProtocol
{
    public const uint PROTOCOL_TYPE = 457;
    public byte m_btFirstLogin;
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // The byte is forwarded unchanged; how zero and nonzero values are interpreted is left to
        // UpdateFirstLogin.
        pCore.GetAccount().UpdateFirstLogin(m_btFirstLogin);
    }
    public PtcG2CNtf_UpdateFirstLogin()
        : base(PROTOCOL_TYPE)
    {
        m_btFirstLogin = 0;
    }
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateFirstLogin";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override void Clear()
    {
        m_btFirstLogin = 0;
    }

    /// <summary>
    /// Returns true unconditionally, so every instance of this type reports itself cacheable to
    /// callers of IsCanCache.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateFirstLogin();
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
        oos.Marshal(m_btFirstLogin);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        // Read by ref because byte is a value type; the stream writes straight into the field.
        oos.UnMarshal(ref m_btFirstLogin);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("PtcG2CNtf_UpdateFirstLogin{");
        osb.Marshal("m_btFirstLogin = ");
        osb.Marshal(m_btFirstLogin);
        osb.Marshal("}");

        return sb;
    }
}
