/*
 * Carries the server's result code for a champion gamble as one ECliRetCode field. Process does
 * nothing beyond casting the callback to CCore, so the code stays on the message object for
 * whoever reads it. The other members supply the name, a reset to the success default, a
 * stream-based Clone and the wire format.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_GambleChampion : CProtocol
{
    // Fields
    public const UInt32 PROTOCOL_TYPE = 1376;	// 协议类型
    public ECliRetCode m_eResult;

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
    }
    
    public PtcG2CNtf_GambleChampion()
        : base(1376)
    {
    	// A freshly built or cleared instance reports ECRC_SUCCESS, so this field alone does not
    	// distinguish an unfilled message from a successful one.
    	m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_GambleChampion";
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
        return new PtcG2CNtf_GambleChampion();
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
    	csb.Marshal("PtcG2CNtf_GambleChampion{");
    	csb.Marshal("m_eResult = ");
    	csb.Marshal(m_eResult.ToString());
    	csb.Marshal("}");
    	return csb;
    }
}
