/*
 * Carries the server's result code for a hero pick as a single ECliRetCode. Unlike the start-pick
 * notice, Process only casts the callback to CCore and stores nothing in the shared status. The
 * remaining members supply the name, defaults, caching flag, Clone and the one-field wire format.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcM2CNtf_PickHero : CProtocol
{
    // Fields
    public const UInt32 PROTOCOL_TYPE = 1362;	// 协议类型
    public ECliRetCode m_eResult;

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
    }
    
    public PtcM2CNtf_PickHero()
        : base(1362)
    {
    	m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override string GetName()
    {
        return "PtcM2CNtf_PickHero";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
    	m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_PickHero();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        os.Marshal(this);

        CData ret = CreateData();
        // Marshal and UnMarshal handle the same single field, so the new instance from CreateData
        // ends up with this object's result code.
        os.UnMarshal(ret);

        return ret;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
    	COctetsStream cos = (COctetsStream)os;
    	cos.Marshal(m_eResult);
    	return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
    	COctetsStream cos = (COctetsStream)os;
    	cos.UnMarshal(ref m_eResult);
    	return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
    	CStringBuilder csb = (CStringBuilder)sb;
    	csb.Marshal("PtcM2CNtf_PickHero{");
    	csb.Marshal("m_eResult = ");
    	// The enum is written as its ToString name, so the log text shows the member name rather
    	// than its number.
    	csb.Marshal(m_eResult.ToString());
    	csb.Marshal("}");
    	return csb;
    }
}
