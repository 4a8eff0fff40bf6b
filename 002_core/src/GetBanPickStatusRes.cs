/*
 * Carries one response holding a two-sided match state: the default error code, red and blue
 * account details with hero lists and scores, timing and turn values for the ready, ban and pick
 * phases, a per-hero status map, and a few match counters. The constructor and Clear set the same
 * defaults. Marshal and UnMarshal move the fields through a COctetsStream in one fixed order,
 * Clone round-trips through a new stream, and MarshalString renders a readable dump. Any added
 * field has to go into all five members, at the same position in the two stream methods.
 */
using System.Collections.Generic;
using OBBENOR;


public class GetBanPickStatusRes : OBBENOR.CData
{
	/// <summary>
	/// Starts as ECRC_SUCCESS both after construction and after Clear, so an instance that is never
	/// filled in reads as a success.
	/// </summary>
	public ECliRetCode m_eErrCode;
	public uint m_dwCurrentMatch;
	public ulong m_qwRedAccountID;
	public string m_strRedAccountName;
	public uint m_dwRedHeadImageID;
	public uint m_dwRedHeadFrameID;
	/// <summary>
	/// Created once in the constructor and only emptied after that, so the reference stays valid
	/// for the life of the object; the blue list and the status map follow the same rule.
	/// </summary>
	public List<uint> m_oRedHeroList;
	public ushort m_wRedScore;
	public ulong m_qwBlueAccountID;
	public string m_strBlueAccountName;
	public uint m_dwBlueHeadImageID;
	public uint m_dwBlueHeadFrameID;
	public List<uint> m_oBlueHeroList;
	public ushort m_wBlueScore;
	public uint m_dwBanPickReadyTime;
	public uint m_dwBanPickReadyLeftTime;
	public uint m_dwFightReadyTime;
	public uint m_dwFightReadyLeftTime;
	public uint m_dwBanStage;
	public uint m_dwBanTotalTime;
	public uint m_dwBanLeftTime;
	public ulong m_qwBanAccountID;
	public uint m_dwBanCount;
	public uint m_dwPickStage;
	public uint m_dwPickTotalTime;
	public uint m_dwPickLeftTime;
	public ulong m_qwPickAccountID;
	public uint m_dwPickCount;
	/// <summary>
	/// Keyed by a uint and kept in ascending key order by SortedDictionary, so its enumeration
	/// order does not depend on insertion order.
	/// </summary>
	public SortedDictionary<uint, EHeroStatus> m_oHeroStatus;
	public uint m_dwWeeks;
	public uint m_dwMatchCount;
	public bool m_bCanEnter;
	public uint m_dwMatchEndTime;
	
	/// <summary>
	/// Gives each string an empty value and each collection a new empty instance, so Marshal never
	/// meets a null field on a fresh object.
	/// </summary>
	public GetBanPickStatusRes()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentMatch = (uint)0;
		m_qwRedAccountID = 0L;
		m_strRedAccountName = "";
		m_dwRedHeadImageID = (uint)0;
		m_dwRedHeadFrameID = (uint)0;
		m_oRedHeroList = new List<uint>();
		m_wRedScore = (ushort)0;
		m_qwBlueAccountID = 0L;
		m_strBlueAccountName = "";
		m_dwBlueHeadImageID = (uint)0;
		m_dwBlueHeadFrameID = (uint)0;
		m_oBlueHeroList = new List<uint>();
		m_wBlueScore = (ushort)0;
		m_dwBanPickReadyTime = (uint)0;
		m_dwBanPickReadyLeftTime = (uint)0;
		m_dwFightReadyTime = (uint)0;
		m_dwFightReadyLeftTime = (uint)0;
		m_dwBanStage = (uint)0;
		m_dwBanTotalTime = (uint)0;
		m_dwBanLeftTime = (uint)0;
		m_qwBanAccountID = 0L;
		m_dwBanCount = (uint)0;
		m_dwPickStage = (uint)0;
		m_dwPickTotalTime = (uint)0;
		m_dwPickLeftTime = (uint)0;
		m_qwPickAccountID = 0L;
		m_dwPickCount = (uint)0;
		m_oHeroStatus = new SortedDictionary<uint, EHeroStatus>();
		m_dwWeeks = (uint)0;
		m_dwMatchCount = (uint)0;
		m_bCanEnter = false;
		m_dwMatchEndTime = (uint)0;
	}
	
	/// <summary>
	/// Restores the constructor's values but empties the three collections in place instead of
	/// replacing them, so any code still holding one of those references sees it emptied rather
	/// than left with old contents.
	/// </summary>
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentMatch = (uint)0;
		m_qwRedAccountID = 0L;
		m_strRedAccountName = "";
		m_dwRedHeadImageID = (uint)0;
		m_dwRedHeadFrameID = (uint)0;
		m_oRedHeroList.Clear();
		m_wRedScore = (ushort)0;
		m_qwBlueAccountID = 0L;
		m_strBlueAccountName = "";
		m_dwBlueHeadImageID = (uint)0;
		m_dwBlueHeadFrameID = (uint)0;
		m_oBlueHeroList.Clear();
		m_wBlueScore = (ushort)0;
		m_dwBanPickReadyTime = (uint)0;
		m_dwBanPickReadyLeftTime = (uint)0;
		m_dwFightReadyTime = (uint)0;
		m_dwFightReadyLeftTime = (uint)0;
		m_dwBanStage = (uint)0;
		m_dwBanTotalTime = (uint)0;
		m_dwBanLeftTime = (uint)0;
		m_qwBanAccountID = 0L;
		m_dwBanCount = (uint)0;
		m_dwPickStage = (uint)0;
		m_dwPickTotalTime = (uint)0;
		m_dwPickLeftTime = (uint)0;
		m_qwPickAccountID = 0L;
		m_dwPickCount = (uint)0;
		m_oHeroStatus.Clear();
		m_dwWeeks = (uint)0;
		m_dwMatchCount = (uint)0;
		m_bCanEnter = false;
		m_dwMatchEndTime = (uint)0;
	}
	
	/// <summary>
	/// Returns a blank instance of this same type, which Clone uses as the target so the copy keeps
	/// the runtime type.
	/// </summary>
	public override CData CreateData()
	{
		return new GetBanPickStatusRes();
	}
	
	/// <summary>
	/// Copies by writing this object to a new stream and then reading that stream into a fresh
	/// instance from CreateData. The copy's lists and map come from its own constructor, so they
	/// are separate objects from the source's.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream _os_ = new COctetsStream();
		CData _clone_;
	
		_os_.Marshal((CData)this);
		_clone_ = CreateData();
		_os_.UnMarshal(_clone_);
		return _clone_;
	}
	
	/// <summary>
	/// The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream.
	/// Fields are written in declaration order, and UnMarshal reads them back in that same order.
	/// Moving or inserting a line in only one of the two methods shifts every later field and
	/// corrupts the read.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
	
		_os_.Marshal(m_eErrCode);
		_os_.Marshal(m_dwCurrentMatch);
		_os_.Marshal(m_qwRedAccountID);
		_os_.Marshal(m_strRedAccountName);
		_os_.Marshal(m_dwRedHeadImageID);
		_os_.Marshal(m_dwRedHeadFrameID);
		_os_.Marshal(m_oRedHeroList);
		_os_.Marshal(m_wRedScore);
		_os_.Marshal(m_qwBlueAccountID);
		_os_.Marshal(m_strBlueAccountName);
		_os_.Marshal(m_dwBlueHeadImageID);
		_os_.Marshal(m_dwBlueHeadFrameID);
		_os_.Marshal(m_oBlueHeroList);
		_os_.Marshal(m_wBlueScore);
		_os_.Marshal(m_dwBanPickReadyTime);
		_os_.Marshal(m_dwBanPickReadyLeftTime);
		_os_.Marshal(m_dwFightReadyTime);
		_os_.Marshal(m_dwFightReadyLeftTime);
		_os_.Marshal(m_dwBanStage);
		_os_.Marshal(m_dwBanTotalTime);
		_os_.Marshal(m_dwBanLeftTime);
		_os_.Marshal(m_qwBanAccountID);
		_os_.Marshal(m_dwBanCount);
		_os_.Marshal(m_dwPickStage);
		_os_.Marshal(m_dwPickTotalTime);
		_os_.Marshal(m_dwPickLeftTime);
		_os_.Marshal(m_qwPickAccountID);
		_os_.Marshal(m_dwPickCount);
		_os_.Marshal(m_oHeroStatus);
		_os_.Marshal(m_dwWeeks);
		_os_.Marshal(m_dwMatchCount);
		_os_.Marshal(m_bCanEnter);
		_os_.Marshal(m_dwMatchEndTime);
		return os;
	}
	
	/// <summary>
	/// Scalars are read by ref straight into the fields, while the two lists and the map are passed
	/// as existing objects for the stream to fill, so those instances are kept.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
	
		_os_.UnMarshal(ref m_eErrCode);
		_os_.UnMarshal(ref m_dwCurrentMatch);
		_os_.UnMarshal(ref m_qwRedAccountID);
		_os_.UnMarshal(ref m_strRedAccountName);
		_os_.UnMarshal(ref m_dwRedHeadImageID);
		_os_.UnMarshal(ref m_dwRedHeadFrameID);
		_os_.UnMarshal(m_oRedHeroList);
		_os_.UnMarshal(ref m_wRedScore);
		_os_.UnMarshal(ref m_qwBlueAccountID);
		_os_.UnMarshal(ref m_strBlueAccountName);
		_os_.UnMarshal(ref m_dwBlueHeadImageID);
		_os_.UnMarshal(ref m_dwBlueHeadFrameID);
		_os_.UnMarshal(m_oBlueHeroList);
		_os_.UnMarshal(ref m_wBlueScore);
		_os_.UnMarshal(ref m_dwBanPickReadyTime);
		_os_.UnMarshal(ref m_dwBanPickReadyLeftTime);
		_os_.UnMarshal(ref m_dwFightReadyTime);
		_os_.UnMarshal(ref m_dwFightReadyLeftTime);
		_os_.UnMarshal(ref m_dwBanStage);
		_os_.UnMarshal(ref m_dwBanTotalTime);
		_os_.UnMarshal(ref m_dwBanLeftTime);
		_os_.UnMarshal(ref m_qwBanAccountID);
		_os_.UnMarshal(ref m_dwBanCount);
		_os_.UnMarshal(ref m_dwPickStage);
		_os_.UnMarshal(ref m_dwPickTotalTime);
		_os_.UnMarshal(ref m_dwPickLeftTime);
		_os_.UnMarshal(ref m_qwPickAccountID);
		_os_.UnMarshal(ref m_dwPickCount);
		_os_.UnMarshal(m_oHeroStatus);
		_os_.UnMarshal(ref m_dwWeeks);
		_os_.UnMarshal(ref m_dwMatchCount);
		_os_.UnMarshal(ref m_bCanEnter);
		_os_.UnMarshal(ref m_dwMatchEndTime);
		return os;
	}
	
	/// <summary>
	/// Builds text shaped like "GetBanPickStatusRes{m_eErrCode = ECRC_SUCCESS, m_dwCurrentMatch =
	/// 0, ...}". Each label after the first starts with ", ", so the values come out
	/// comma-separated inside one pair of braces.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
	
		_sb_.Marshal("GetBanPickStatusRes{");
		_sb_.Marshal("m_eErrCode = ");
		// The enum is turned into text with ToString, so a defined value shows its member name,
		// such as ECRC_SUCCESS for a default instance.
		_sb_.Marshal(m_eErrCode.ToString());
		_sb_.Marshal(", m_dwCurrentMatch = ");
		_sb_.Marshal(m_dwCurrentMatch);
		_sb_.Marshal(", m_qwRedAccountID = ");
		_sb_.Marshal(m_qwRedAccountID);
		_sb_.Marshal(", m_strRedAccountName = ");
		_sb_.Marshal(m_strRedAccountName);
		_sb_.Marshal(", m_dwRedHeadImageID = ");
		_sb_.Marshal(m_dwRedHeadImageID);
		_sb_.Marshal(", m_dwRedHeadFrameID = ");
		_sb_.Marshal(m_dwRedHeadFrameID);
		_sb_.Marshal(", m_oRedHeroList = ");
		// The list and the map are handed to the builder whole, so their layout in the text is
		// left to CStringBuilder.
		_sb_.Marshal(m_oRedHeroList);
		_sb_.Marshal(", m_wRedScore = ");
		_sb_.Marshal(m_wRedScore);
		_sb_.Marshal(", m_qwBlueAccountID = ");
		_sb_.Marshal(m_qwBlueAccountID);
		_sb_.Marshal(", m_strBlueAccountName = ");
		_sb_.Marshal(m_strBlueAccountName);
		_sb_.Marshal(", m_dwBlueHeadImageID = ");
		_sb_.Marshal(m_dwBlueHeadImageID);
		_sb_.Marshal(", m_dwBlueHeadFrameID = ");
		_sb_.Marshal(m_dwBlueHeadFrameID);
		_sb_.Marshal(", m_oBlueHeroList = ");
		_sb_.Marshal(m_oBlueHeroList);
		_sb_.Marshal(", m_wBlueScore = ");
		_sb_.Marshal(m_wBlueScore);
		_sb_.Marshal(", m_dwBanPickReadyTime = ");
		_sb_.Marshal(m_dwBanPickReadyTime);
		_sb_.Marshal(", m_dwBanPickReadyLeftTime = ");
		_sb_.Marshal(m_dwBanPickReadyLeftTime);
		_sb_.Marshal(", m_dwFightReadyTime = ");
		_sb_.Marshal(m_dwFightReadyTime);
		_sb_.Marshal(", m_dwFightReadyLeftTime = ");
		_sb_.Marshal(m_dwFightReadyLeftTime);
		_sb_.Marshal(", m_dwBanStage = ");
		_sb_.Marshal(m_dwBanStage);
		_sb_.Marshal(", m_dwBanTotalTime = ");
		_sb_.Marshal(m_dwBanTotalTime);
		_sb_.Marshal(", m_dwBanLeftTime = ");
		_sb_.Marshal(m_dwBanLeftTime);
		_sb_.Marshal(", m_qwBanAccountID = ");
		_sb_.Marshal(m_qwBanAccountID);
		_sb_.Marshal(", m_dwBanCount = ");
		_sb_.Marshal(m_dwBanCount);
		_sb_.Marshal(", m_dwPickStage = ");
		_sb_.Marshal(m_dwPickStage);
		_sb_.Marshal(", m_dwPickTotalTime = ");
		_sb_.Marshal(m_dwPickTotalTime);
		_sb_.Marshal(", m_dwPickLeftTime = ");
		_sb_.Marshal(m_dwPickLeftTime);
		_sb_.Marshal(", m_qwPickAccountID = ");
		_sb_.Marshal(m_qwPickAccountID);
		_sb_.Marshal(", m_dwPickCount = ");
		_sb_.Marshal(m_dwPickCount);
		_sb_.Marshal(", m_oHeroStatus = ");
		_sb_.Marshal(m_oHeroStatus);
		_sb_.Marshal(", m_dwWeeks = ");
		_sb_.Marshal(m_dwWeeks);
		_sb_.Marshal(", m_dwMatchCount = ");
		_sb_.Marshal(m_dwMatchCount);
		_sb_.Marshal(", m_bCanEnter = ");
		_sb_.Marshal(m_bCanEnter);
		_sb_.Marshal(", m_dwMatchEndTime = ");
		_sb_.Marshal(m_dwMatchEndTime);
		_sb_.Marshal("}");
		return sb;
	}
}
