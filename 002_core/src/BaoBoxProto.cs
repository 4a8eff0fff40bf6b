/*
 * Defines two request messages, type 410 and type 425, that each carry a single byte index and
 * share the same code. Each one writes that byte to a COctetsStream in Marshal and reads it back
 * in UnMarshal. Clone copies by marshalling into a new stream and unmarshalling into a blank
 * instance from CreateData.
 */
using System;
using OBBENOR;

public class PtcC2GReq_CheckBaoBox : CProtocol
{
	/// <summary>
	/// The base constructor receives PROTOCOL_TYPE, so every instance is tagged with type 410
	/// however it is created.
	/// </summary>
	public PtcC2GReq_CheckBaoBox() : base(PROTOCOL_TYPE)
	{  
		m_btBaoBoxIndex = 0;
	}
	public const uint PROTOCOL_TYPE = 410;
	public override String GetName(){return "PtcC2GReq_CheckBaoBox";}
	public override ushort GetProfileLevel(){return 0;}
	public override void Clear(){  
		m_btBaoBoxIndex = 0;
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2GReq_CheckBaoBox();}
	/// <summary>
	/// Copies by round trip: this object is written into an empty COctetsStream and read back into
	/// a new instance, so only fields handled by Marshal and UnMarshal survive the copy.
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
		octets.Marshal(m_btBaoBoxIndex);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.UnMarshal(ref m_btBaoBoxIndex);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_CheckBaoBox{");
		csb.Marshal("m_btBaoBoxIndex = ");
		csb.Marshal(m_btBaoBoxIndex);
		csb.Marshal("}");
		return sb;
	}
	public byte m_btBaoBoxIndex;
}
public class PtcC2GReq_CheckBigBaoBox : CProtocol
{
	/// <summary>
	/// Same layout as the 410 message. Only the type code 425 and the name differ, so the two are
	/// told apart solely by PROTOCOL_TYPE.
	/// </summary>
	public PtcC2GReq_CheckBigBaoBox() : base(PROTOCOL_TYPE)
	{  
		m_btBaoBoxIndex = 0;
	}
	public const uint PROTOCOL_TYPE = 425;
	public override String GetName(){return "PtcC2GReq_CheckBigBaoBox";}
	public override ushort GetProfileLevel(){return 0;}
	public override void Clear(){  
		m_btBaoBoxIndex = 0;
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2GReq_CheckBigBaoBox();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.Marshal(m_btBaoBoxIndex);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.UnMarshal(ref m_btBaoBoxIndex);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_CheckBigBaoBox{");
		csb.Marshal("m_btBaoBoxIndex = ");
		csb.Marshal(m_btBaoBoxIndex);
		csb.Marshal("}");
		return sb;
	}
	public byte m_btBaoBoxIndex;
}
