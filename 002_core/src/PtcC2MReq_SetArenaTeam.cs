using System.Collections.Generic;

using OBBENOR;

/// <summary>
/// Client request setting the arena line-up as a list of uint ids.
/// </summary>
public class PtcC2MReq_SetArenaTeam : CProtocol
{
	//
	// constructor and public interface
	//
	public PtcC2MReq_SetArenaTeam() : base(PROTOCOL_TYPE)
	{
		// The list is created once and reused; Clear empties it rather than replacing it, so
		// UnMarshal fills this same instance.
		m_oArenaTeam = new List<uint>();
	}

	// get protocol name
	public override string GetName() { return "PtcC2MReq_SetArenaTeam"; }

	// get profile level 
	// 0, normal; 
	// 1, rank data; 
	// 2, high degree frequency data; 
	// 3, others
	public override ushort GetProfileLevel() { return 0; }

	// protocol clear
	public override void Clear()
	{       
		m_oArenaTeam.Clear();
	}

	// create new data
	public override CData CreateData() { return new PtcC2MReq_SetArenaTeam(); }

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
		COctetsStream real_os = (COctetsStream)os;

		// The list is written as a whole through the stream's list overload; an empty list is
		// valid.
		real_os.Marshal(m_oArenaTeam);
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		real_os.UnMarshal(m_oArenaTeam);
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("PtcC2MReq_SetArenaTeam{");

		real_sb.Marshal("m_oArenaTeam = ");
		real_sb.Marshal(m_oArenaTeam);

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//
	public List<uint> m_oArenaTeam;		// "竞技场阵容"


	public const uint PROTOCOL_TYPE = 349;	// PtcC2MReq_SetArenaTeam
}
