/*
 * Carries a result code, a queue-match flag and two 64-bit account IDs as protocol 1103. Marshal
 * and UnMarshal write and read the four fields in one fixed order. Clone copies an instance by
 * running it through both into a fresh object from CreateData. Clear restores the constructor's
 * defaults.
 */
using System;
using OBBENOR;
using GameCore;


public class PtcB2CAck_StartMapCopyTeam : CProtocol
{
    /// <summary>
    /// Handed to the CProtocol base constructor, so each instance is tagged with this number.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1103;

    public ECliRetCode m_eResult;
    public bool m_bByQueueMatch;
    public UInt64 m_qwAccountID;
    public UInt64 m_qwErrorAccountID;

    override public void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public PtcB2CAck_StartMapCopyTeam() : base(PROTOCOL_TYPE)
    {
        // The defaults are success, no queue match and zero IDs. Clear sets the same values, so a
        // change here must also be made there.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_bByQueueMatch = false;
        m_qwAccountID = 0;
        m_qwErrorAccountID = 0;
    }

    override public string GetName()
    {
        return "PtcB2CAck_StartMapCopyTeam";
    }

    override public UInt16 GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_bByQueueMatch = false;
        m_qwAccountID = 0;
        m_qwErrorAccountID = 0;
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcB2CAck_StartMapCopyTeam();
    }

    override public CData Clone()
    {
        COctetsStream kOStream = new COctetsStream();

        CData kData = this.CreateData();
        // The copy is made by writing this instance to a new stream and reading the stream back
        // into the new instance. The copy therefore holds only what Marshal writes, and a field
        // left out of Marshal would come back at its default.
        kOStream.Marshal(this);
        kOStream.UnMarshal(kData);

        return kData;
    }

    override public IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
		// This order is the wire layout and must match UnMarshal exactly. Moving one line without
		// the other shifts every field after it.
		kOS.Marshal(m_eResult);
        kOS.Marshal(m_bByQueueMatch);
        kOS.Marshal(m_qwAccountID);
        kOS.Marshal(m_qwErrorAccountID);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
		kOS.UnMarshal(ref m_eResult);
        kOS.UnMarshal(ref m_bByQueueMatch);
        kOS.UnMarshal(ref m_qwAccountID);
        kOS.UnMarshal(ref m_qwErrorAccountID);

        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder ksb = (CStringBuilder)sb;
        sb.Marshal("PtcB2CAck_StartMapCopyTeam{");
        sb.Marshal("m_eResult = ");
		// The enum is logged by its member name rather than its number.
		sb.Marshal(m_eResult.ToString());
        sb.Marshal(", m_bByQueueMatch = ");
        sb.Marshal(m_bByQueueMatch);
        sb.Marshal(", m_qwAccountID = ");
        sb.Marshal(m_qwAccountID);
        sb.Marshal(", m_qwErrorAccountID = ");
        sb.Marshal(m_qwErrorAccountID);
        sb.Marshal("}");

        return sb;
    }

}
