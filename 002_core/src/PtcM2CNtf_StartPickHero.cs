/*
 * Carries the server's start-of-pick notice. When received, it records the picking account and the
 * pick stage and count in the shared status under GameCore.online1v1Processor.CurStatus. It
 * mirrors PtcB2CNtf_StartBanHero but uses its own wire order: stage, count, account ID, then time
 * left. Marshal and UnMarshal must keep that order, and Clone depends on them to copy the object
 * through a new stream.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcM2CNtf_StartPickHero : CProtocol
{
    // Fields
    public const UInt32 PROTOCOL_TYPE = 1365;	// 协议类型
    public UInt32 m_dwPickStage;
    public UInt32 m_dwPickCount;
    public UInt64 m_qwPickAccountID;
    public UInt32 m_dwPickLeftTime;
    
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
        // CurID is shared with the ban notice, so after this runs it names the picking account
        // until the next start notice overwrites it.
        GameCore.online1v1Processor.CurStatus.CurID = m_qwPickAccountID;
	    GameCore.online1v1Processor.CurStatus.status.m_dwPickStage = m_dwPickStage;
	    // m_dwPickLeftTime is not written to the status; it is available only on this message
	    // object.
	    GameCore.online1v1Processor.CurStatus.status.m_dwPickCount = m_dwPickCount;
    }
    
    public PtcM2CNtf_StartPickHero()
        : base(1365)
    {
    	m_dwPickStage = 0;
	    m_dwPickCount = 0;
    	m_qwPickAccountID = 0;
    	m_dwPickLeftTime = 0;
    }

    public override string GetName()
    {
        return "PtcM2CNtf_StartPickHero";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
    	m_dwPickStage = 0;
	    m_dwPickCount = 0;
    	m_qwPickAccountID = 0;
	    m_dwPickLeftTime = 0;
    }

    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_StartPickHero();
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
    	// Here the count comes before the 64-bit account ID, whereas the ban notice puts its
    	// account ID before its count.
    	cos.Marshal(m_dwPickStage);
	    cos.Marshal(m_dwPickCount);
    	cos.Marshal(m_qwPickAccountID);
    	cos.Marshal(m_dwPickLeftTime);
    	return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
    	COctetsStream cos = (COctetsStream)os;
    	cos.UnMarshal(ref m_dwPickStage);
	    cos.UnMarshal(ref m_dwPickCount);
    	cos.UnMarshal(ref m_qwPickAccountID);
    	cos.UnMarshal(ref m_dwPickLeftTime);
    	return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
    	CStringBuilder csb = (CStringBuilder)sb;
    	csb.Marshal("PtcM2CNtf_StartPickHero{");
	    csb.Marshal("m_dwPickStage = ");
    	csb.Marshal(m_dwPickStage);
	    csb.Marshal(", m_dwPickCount = ");
    	csb.Marshal(m_dwPickCount);
    	csb.Marshal(", m_qwPickAccountID = ");
    	csb.Marshal(m_qwPickAccountID);
    	csb.Marshal(", m_dwPickLeftTime = ");
    	csb.Marshal(m_dwPickLeftTime);
    	csb.Marshal("}");
    	return csb;
    }
}
