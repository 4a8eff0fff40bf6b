/*
 * Holds four TaoHua request messages, each tagged with its own PROTOCOL_TYPE that the constructor
 * passes to CProtocol. Two carry no fields, so Marshal and UnMarshal move nothing and only the
 * type code tells them apart. One carries the bool m_bSaoDang and one the uint m_dwTimes. Every
 * Clone copies by marshalling into a new COctetsStream and unmarshalling into a blank instance
 * from CreateData. Clear restores the constructor defaults.
 */
using System;
using OBBENOR;

public class PtcC2GReq_EnterTaoHua : CProtocol
{
	public PtcC2GReq_EnterTaoHua() : base(PROTOCOL_TYPE)
	{  
	}
	public const uint PROTOCOL_TYPE = 388;
	public override String GetName(){return "PtcC2GReq_EnterTaoHua";}
	public override ushort GetProfileLevel(){return 0;}
	public override void Clear(){  
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2GReq_EnterTaoHua();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	/// <summary>
	/// There is no payload: the stream is left unchanged, and UnMarshal reads nothing, so sender
	/// and receiver stay aligned.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_EnterTaoHua{");
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Also has no fields. It differs from the 388 message only in type 423 and its name.
/// </summary>
public class PtcC2GReq_OpenHighTaoHua : CProtocol
{
	public PtcC2GReq_OpenHighTaoHua() : base(PROTOCOL_TYPE)
	{  
	}
	public const uint PROTOCOL_TYPE = 423;
	public override String GetName(){return "PtcC2GReq_OpenHighTaoHua";}
	public override ushort GetProfileLevel(){return 0;}
	public override void Clear(){  
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2GReq_OpenHighTaoHua();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_OpenHighTaoHua{");
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// The flag defaults to false in both the constructor and Clear. A reused instance therefore sends
/// false unless the flag is set again.
/// </summary>
public class PtcC2GReq_RequestRefreshTaohua : CProtocol
{
	public PtcC2GReq_RequestRefreshTaohua() : base(PROTOCOL_TYPE)
	{  
		m_bSaoDang = false;
	}
	public const uint PROTOCOL_TYPE = 418;
	public override String GetName(){return "PtcC2GReq_RequestRefreshTaohua";}
	public override ushort GetProfileLevel(){return 0;}
	public override void Clear(){  
		m_bSaoDang = false;
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2GReq_RequestRefreshTaohua();}
	/// <summary>
	/// With one bool field, the round trip copies only m_bSaoDang into the new instance.
	/// </summary>
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.Marshal(m_bSaoDang);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.UnMarshal(ref m_bSaoDang);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_RequestRefreshTaohua{");
		csb.Marshal("m_bSaoDang = ");
		csb.Marshal(m_bSaoDang);
		csb.Marshal("}");
		return sb;
	}
	public bool m_bSaoDang;
}
public class PtcC2GReq_SaoDangTaoHua : CProtocol
{
	public PtcC2GReq_SaoDangTaoHua() : base(PROTOCOL_TYPE)
	{  
		// The count starts at 0, and Clear sets it back to 0. Being a uint it cannot be negative,
		// and no range check happens here, so any value up to uint.MaxValue is marshalled as
		// given.
		m_dwTimes = 0;
	}
	public const uint PROTOCOL_TYPE = 1204;
	public override String GetName(){return "PtcC2GReq_SaoDangTaoHua";}
	public override ushort GetProfileLevel(){return 0;}
	public override void Clear(){  
		m_dwTimes = 0;
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2GReq_SaoDangTaoHua();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.Marshal(m_dwTimes);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.UnMarshal(ref m_dwTimes);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_SaoDangTaoHua{");
		csb.Marshal("m_dwTimes = ");
		csb.Marshal(m_dwTimes);
		csb.Marshal("}");
		return sb;
	}
	public uint m_dwTimes;
}
