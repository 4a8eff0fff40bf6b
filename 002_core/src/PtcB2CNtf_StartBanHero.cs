/*
 * Carries the server's start-of-ban notice. When received, it records whose turn it is, and the
 * current ban stage and count, in the shared status under GameCore.online1v1Processor.CurStatus.
 * Marshal and UnMarshal write and read the fields in one fixed order. Clone copies the object by
 * round-tripping it through a new stream.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcB2CNtf_StartBanHero : CProtocol
{
    // Fields
    public const UInt32 PROTOCOL_TYPE = 1363;	// 协议类型
    public UInt32 m_dwBanStage;
    public UInt64 m_qwBanAccountID;
    public UInt32 m_dwBanCount;
    public UInt32 m_dwBanLeftTime;
    
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
        // PtcM2CNtf_StartPickHero also sets CurID, so CurID holds the account from whichever start
        // notice arrived last.
        GameCore.online1v1Processor.CurStatus.CurID = m_qwBanAccountID;
	    GameCore.online1v1Processor.CurStatus.status.m_dwBanStage = m_dwBanStage;
	    // m_dwBanLeftTime is deserialized but not copied into the status here; it stays readable
	    // on this message object only.
	    GameCore.online1v1Processor.CurStatus.status.m_dwBanCount = m_dwBanCount;
    }
    
    public PtcB2CNtf_StartBanHero()
        : base(1363)
    {
    	m_dwBanStage = 0;
    	m_qwBanAccountID = 0;
    	m_dwBanCount = 0;
    	m_dwBanLeftTime = 0;
    }

    public override string GetName()
    {
        return "PtcB2CNtf_StartBanHero";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
    	m_dwBanStage = 0;
	    m_qwBanAccountID = 0;
	    m_dwBanCount = 0;
    	m_dwBanLeftTime = 0;
    }

    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcB2CNtf_StartBanHero();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        os.Marshal(this);

        CData ret = CreateData();
        os.UnMarshal(ret);

        return ret;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
    	COctetsStream cos = (COctetsStream)os;
    	// The field order here is the wire order, and UnMarshal below reads the fields in the same
    	// sequence. Reordering one side alone would misread the stream.
    	cos.Marshal(m_dwBanStage);
    	cos.Marshal(m_qwBanAccountID);
	    cos.Marshal(m_dwBanCount);
    	cos.Marshal(m_dwBanLeftTime);
    	return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
    	COctetsStream cos = (COctetsStream)os;
    	cos.UnMarshal(ref m_dwBanStage);
    	cos.UnMarshal(ref m_qwBanAccountID);
	    cos.UnMarshal(ref m_dwBanCount);
    	cos.UnMarshal(ref m_dwBanLeftTime);
    	return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
    	CStringBuilder csb = (CStringBuilder)sb;
    	csb.Marshal("PtcB2CNtf_StartBanHero{");
	    csb.Marshal("m_dwBanStage = ");
    	csb.Marshal(m_dwBanStage);
    	csb.Marshal(", m_qwBanAccountID = ");
    	csb.Marshal(m_qwBanAccountID);
    	csb.Marshal(", m_dwBanCount = ");
    	csb.Marshal(m_dwBanCount);
    	csb.Marshal(", m_dwBanLeftTime = ");
    	csb.Marshal(m_dwBanLeftTime);
    	csb.Marshal("}");
    	return csb;
    }
}
