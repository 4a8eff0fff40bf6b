using OBBENOR;

/// <summary>
/// Request with no payload; the protocol type alone tells the receiver what is asked.
/// </summary>
public class PtcC2MReq_GetMatchInfo : CProtocol
{
	//
	// constructor and public interface
	//
	public PtcC2MReq_GetMatchInfo() : base(PROTOCOL_TYPE)
	{
	}

	// get protocol name
	public override string GetName() { return "PtcC2MReq_GetMatchInfo"; }

	// get profile level 
	// 0, normal; 
	// 1, rank data; 
	// 2, high degree frequency data; 
	// 3, others
	public override ushort GetProfileLevel() { return 3; }

	// protocol clear
	public override void Clear()
	{       
	}

	public override bool IsCanCache() { return true; } 

	// create new data
	public override CData CreateData() { return new PtcC2MReq_GetMatchInfo(); }

	// clone
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);

		CData data = CreateData();
		os.UnMarshal(data);
		return data;
	}

	// marshal
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// Nothing is written, so an encoded instance is empty beyond the framing the base stream
		// adds.
		COctetsStream real_os = (COctetsStream)os;
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("PtcC2MReq_GetMatchInfo{");

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//


	public const uint PROTOCOL_TYPE = 300;	// PtcC2MReq_GetMatchInfo
}
