/*
 * Message carrying one countdown value, m_dwCountDownTime, with the usual clear, clone and
 * serialization members. Process casts the callback to CCore and changes no client state.
 */
using System;
using OBBENOR;
using GameCore;

#region PtcG2CReq_StartCountDown
public class PtcG2CReq_StartCountDown : CProtocol
{
	
	public	const	uint	PROTOCOL_TYPE = 1440;
	
	public UInt32    m_dwCountDownTime;
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore ccore = (CCore)pNetworkCallBack;
    }
	
	public	PtcG2CReq_StartCountDown() : base(PROTOCOL_TYPE)
	{
		 // Zero is the value both after construction and after Clear.
		 m_dwCountDownTime	  = 0;
	}
	
	public override string GetName()
	{
		return "PtcG2CReq_StartCountDown";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	public override void Clear()
	{
		m_dwCountDownTime	  = 0;
	}
	
	/// <summary>
	/// IsCanCache returns true for this message.
	/// </summary>
	public override bool IsCanCache()
    {
		return true;
	}
	
	public override CData CreateData()
	{
		return new PtcG2CReq_StartCountDown();
	}
	
	public override CData Clone()
	{
		// Copies through a marshal and unmarshal round trip into a new instance.
		COctetsStream os = new COctetsStream();
		CData cdata = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return	cdata;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The single countdown value is the whole wire body.
		oct.Marshal(m_dwCountDownTime);
		return	os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_dwCountDownTime);
		return	os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("PtcG2CReq_StartCountDown{");
		osb.Marshal("m_dwCountDownTime = ");
		osb.Marshal(m_dwCountDownTime);
		osb.Marshal("}");
		return	sb;
	}
}
#endregion
