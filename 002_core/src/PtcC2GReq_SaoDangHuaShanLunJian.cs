/*
 * Carries a request message with a map ID as a ushort and a count as a uint, and passes
 * PROTOCOL_TYPE 261 to its CProtocol base. Marshal writes the map ID and then the count, UnMarshal
 * reads them back in that order, and Clone copies through a new COctetsStream. GetProfileLevel
 * returns 0 and IsCanCache returns true.
 */
using OBBENOR;

public class PtcC2GReq_SaoDangHuaShanLunJian : CProtocol
{
	//
	// constructor and public interface
	//
	public PtcC2GReq_SaoDangHuaShanLunJian() : base(PROTOCOL_TYPE)
	{
		m_wMapID = 0;
		m_dwTimes = 0;
	}

	// get protocol name
	public override string GetName() { return "PtcC2GReq_SaoDangHuaShanLunJian"; }

	// get profile level 
	// 0, normal; 
	// 1, rank data; 
	// 2, high degree frequency data; 
	// 3, others
	public override ushort GetProfileLevel() { return 0; }

	// protocol clear
	public override void Clear()
	{       
		m_wMapID = 0;
		m_dwTimes = 0;
	}

	public override bool IsCanCache() { return true; } 

	// create new data
	public override CData CreateData() { return new PtcC2GReq_SaoDangHuaShanLunJian(); }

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

		// The map ID goes first and the count second. This order is the message's byte layout and
		// must match UnMarshal.
		real_os.Marshal(m_wMapID);
		real_os.Marshal(m_dwTimes);
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		real_os.UnMarshal(ref m_wMapID);
		real_os.UnMarshal(ref m_dwTimes);
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("PtcC2GReq_SaoDangHuaShanLunJian{");

		real_sb.Marshal("m_wMapID = ");
		real_sb.Marshal(m_wMapID);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_dwTimes = ");
		real_sb.Marshal(m_dwTimes);

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//
	public ushort m_wMapID;		// "地图Id"
	public uint m_dwTimes;		// "次数"


	/// <summary>
	/// Every instance passes this constant to the base constructor, so changing it changes the type
	/// given for all messages of this class.
	/// </summary>
	public const uint PROTOCOL_TYPE = 261;	// PtcC2GReq_SaoDangHuaShanLunJian
}
