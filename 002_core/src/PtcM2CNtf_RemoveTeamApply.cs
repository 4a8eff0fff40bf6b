/*
 * Carries one 64-bit role ID as protocol 266, and that ID is the whole message body. Marshal
 * writes it, UnMarshal reads it back, and Clone copies an instance through both. Clear and the
 * constructor set it to zero.
 */
using System;
using OBBENOR;


public class PtcM2CNtf_RemoveTeamApply : CProtocol
{
    public const uint PROTOCOL_TYPE = 266;

    public UInt64 m_qwRoleID;

    override public void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    }

    public PtcM2CNtf_RemoveTeamApply() : base(PROTOCOL_TYPE)
    {
        // Zero is the default here and in Clear, so a reused instance carries no leftover role ID.
        m_qwRoleID = 0;
    }

    override public string GetName()
    {
        return "PtcM2CNtf_RemoveTeamApply";
    }

    override public UInt16 GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_qwRoleID = 0;
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcM2CNtf_RemoveTeamApply();
    }

    /// <summary>
    /// CreateData builds a fresh instance, which is then filled by writing this instance to a
    /// stream and reading it back.
    /// </summary>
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
        kOS.Marshal(m_qwRoleID);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
        kOS.UnMarshal(ref m_qwRoleID);

        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder ksb = (CStringBuilder)sb;
        sb.Marshal("PtcM2CNtf_RemoveTeamApply{");
        sb.Marshal("m_qwRoleID = ");
        sb.Marshal(m_qwRoleID);
        sb.Marshal("}");

        return sb;
    }

}
