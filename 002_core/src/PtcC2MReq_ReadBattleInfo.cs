using OBBENOR;

/// <summary>
/// Request with no payload; reading battle info is signalled by protocol type 471 only.
/// </summary>
public class PtcC2MReq_ReadBattleInfo : CProtocol
{
	//
	// constructor and public interface
	//
	public PtcC2MReq_ReadBattleInfo() : base(PROTOCOL_TYPE)
	{
	}

	// get protocol name
	public override string GetName() { return "PtcC2MReq_ReadBattleInfo"; }

	// get profile level 
	// 0, normal; 
	// 1, rank data; 
	// 2, high degree frequency data; 
	// 3, others
	public override ushort GetProfileLevel() { return 0; }

	// protocol clear
	public override void Clear()
	{       
	}

	public override bool IsCanCache() { return true; } 

	// create new data
	public override CData CreateData() { return new PtcC2MReq_ReadBattleInfo(); }

	// clone
	public override CData Clone()
	{
		// Clone still goes through a stream, so adding fields later keeps Clone correct as long as
		// Marshal and UnMarshal cover them.
		COctetsStream os = new COctetsStream();
		os.Marshal(this);

		CData data = CreateData();
		os.UnMarshal(data);
		return data;
	}

	// marshal
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// Must stay symmetric with Marshal; both read and write nothing.
		COctetsStream real_os = (COctetsStream)os;
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("PtcC2MReq_ReadBattleInfo{");

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//


	public const uint PROTOCOL_TYPE = 471;	// PtcC2MReq_ReadBattleInfo
}
