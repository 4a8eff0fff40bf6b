/*
 * Carries a server notice about one hero's status, along with the red and blue hero lists. When
 * received, it writes these into the shared ban/pick status held at
 * GameCore.online1v1Processor.CurStatus. Marshal and UnMarshal define the wire layout and must
 * list the fields in the same order. Clone depends on that order: it writes this object to a fresh
 * stream and reads it back into a new instance from CreateData.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcB2CNtf_HeroStatus : CProtocol
{
    // Fields
    public const UInt32 PROTOCOL_TYPE = 1367;	// 协议类型
    public UInt64 m_qwAccountID;
    public UInt32 m_dwHeroID;
    public EHeroStatus m_eHeroStatus;
    /// <summary>
    /// Both lists are created in the constructor and only emptied by Clear, so they are non-null on
    /// any instance built here.
    /// </summary>
    public List<UInt32> m_oRedHeroList;
    public List<UInt32> m_oBlueHeroList;
    
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
        // Only the entry for m_dwHeroID changes; the status entries of other heroes keep their
        // earlier values.
        GameCore.online1v1Processor.CurStatus.status.m_oHeroStatus[m_dwHeroID] = m_eHeroStatus;
	    // The status takes these list objects by reference, not as copies, so it shares them with
	    // this message instance.
	    GameCore.online1v1Processor.CurStatus.status.m_oBlueHeroList = m_oBlueHeroList;
	    GameCore.online1v1Processor.CurStatus.status.m_oRedHeroList = m_oRedHeroList;
    }
    
    public PtcB2CNtf_HeroStatus()
        : base(1367)
    {
    	m_qwAccountID = 0;
    	m_dwHeroID = 0;
    	m_eHeroStatus = EHeroStatus.EHS_NORMAL;
    	m_oRedHeroList = new List<UInt32>();
    	m_oBlueHeroList = new List<UInt32>();
    }

    public override string GetName()
    {
        return "PtcB2CNtf_HeroStatus";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
    	m_qwAccountID = 0;
	    m_dwHeroID = 0;
    	m_eHeroStatus = EHeroStatus.EHS_NORMAL;
    	m_oRedHeroList.Clear();
	    m_oBlueHeroList.Clear();
    }

    public override CData CreateData()
    {
        return new PtcB2CNtf_HeroStatus();
    }

    public override CData Clone()
    {
        // The round trip through the stream gives the copy its own lists, filled from the
        // serialized data, instead of sharing this object's lists.
        COctetsStream os = new COctetsStream();
        os.Marshal(this);

        CData ret = CreateData();
        os.UnMarshal(ret);

        return ret;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
    	COctetsStream cos = (COctetsStream)os;
    	cos.Marshal(m_qwAccountID);
	    cos.Marshal(m_dwHeroID);
    	cos.Marshal(m_eHeroStatus);
    	cos.Marshal(m_oRedHeroList);
    	cos.Marshal(m_oBlueHeroList);
    	return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
    	COctetsStream cos = (COctetsStream)os;
    	cos.UnMarshal(ref m_qwAccountID);
	    cos.UnMarshal(ref m_dwHeroID);
    	cos.UnMarshal(ref m_eHeroStatus);
    	cos.UnMarshal(m_oRedHeroList);
    	cos.UnMarshal(m_oBlueHeroList);
    	return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
    	CStringBuilder csb = (CStringBuilder)sb;
    	csb.Marshal("PtcB2CNtf_HeroStatus{");
	    csb.Marshal("m_qwAccountID = ");
    	csb.Marshal(m_qwAccountID);
    	csb.Marshal(", m_dwHeroID = ");
    	csb.Marshal(m_dwHeroID);
    	csb.Marshal(", m_eHeroStatus = ");
    	csb.Marshal(m_eHeroStatus.ToString());
    	csb.Marshal(", m_oRedHeroList = ");
    	csb.Marshal(m_oRedHeroList);
    	csb.Marshal(", m_oBlueHeroList = ");
    	csb.Marshal(m_oBlueHeroList);
    	csb.Marshal("}");
    	return csb;
    }
}
