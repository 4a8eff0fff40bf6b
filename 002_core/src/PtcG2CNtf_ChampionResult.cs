/*
 * Carries a single win/lose flag for a champion result from the server. Process only casts the
 * callback to CCore and applies nothing, so the flag exists only on the received message object.
 * The other members supply its name, defaults, a stream-based Clone and the one-field wire format.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_ChampionResult : CProtocol
{
    // Fields
    public const UInt32 PROTOCOL_TYPE = 1402;	// 协议类型
    public Boolean m_bIsWin;

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
    }
    
    public PtcG2CNtf_ChampionResult()
        : base(1402)
    {
    	// The flag starts as false and Clear sets it back to false, so a fresh or reset instance
    	// reads as a loss.
    	m_bIsWin = false;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_ChampionResult";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
    	m_bIsWin = false;
    }

    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_ChampionResult();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        // Writes this object into a new stream and reads it back into a fresh instance from
        // CreateData.
        os.Marshal(this);

        CData ret = CreateData();
        os.UnMarshal(ret);

        return ret;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
    	COctetsStream cos = (COctetsStream)os;
    	cos.Marshal(m_bIsWin);
    	return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
    	COctetsStream cos = (COctetsStream)os;
    	cos.UnMarshal(ref m_bIsWin);
    	return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
    	CStringBuilder csb = (CStringBuilder)sb;
    	csb.Marshal("PtcG2CNtf_ChampionResult{");
    	csb.Marshal("m_bIsWin = ");
    	csb.Marshal(m_bIsWin);
    	csb.Marshal("}");
    	return csb;
    }
}
