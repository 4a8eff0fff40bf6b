/*
 * Holds one full snapshot of a 2v2 hero pick phase received over the network. The snapshot covers
 * match and group ids, stage and countdown values, and the four Red and Blue account ids and
 * names. It also carries their hero lists and selected positions, plus the accounts that have
 * started or finished picking. Process hands a cloned copy to the core's 2v2 processor as
 * CurBPStatus, which StartPick2V2Hero later edits in place. Clone serializes this object into a
 * fresh COctetsStream and reads it back into a new instance from CreateData, so it relies on
 * Marshal and UnMarshal walking the fields in exactly the same order.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcB2CNtf_ReadyPick2V2Hero : OBBENOR.CProtocol
{
	/// <summary>
	/// Must stay equal to the value given to the base constructor below, since both identify this
	/// message type.
	/// </summary>
	public const uint PROTOCOL_TYPE = 1420u;

	public uint m_dwMatchID;

	public uint m_dwPickStage;

	public uint m_dwPickLeftTime;

	public uint m_dwFightReadyLeftTime;

	public ulong m_qwRedAccountID1;

	public ulong m_qwRedAccountID2;

	public ulong m_qwBlueAccountID1;

	public ulong m_qwBlueAccountID2;

	public string m_strRedAccountName1;

	public string m_strRedAccountName2;

	public string m_strBlueAccountName1;

	public string m_strBlueAccountName2;

	/// <summary>
	/// Elements are PK2V2Hero objects, and the list is written and read as a whole through
	/// COctetsStream's list overload rather than field by field.
	/// </summary>
	public List<PK2V2Hero> m_oHeroStatus;

	public List<uint> m_oRedHeroList1;

	public List<uint> m_oRedHeroList2;

	public List<uint> m_oBlueHeroList1;

	public List<uint> m_oBlueHeroList2;

	public int m_nRedSelectPosition1;

	public int m_nRedSelectPosition2;

	public int m_nBlueSelectPosition1;

	public int m_nBlueSelectPosition2;

	/// <summary>
	/// StartPick2V2Hero.Process replaces this list on CurBPStatus with its own list and clears the
	/// next one, so on the stored snapshot these two lists change after the snapshot arrives.
	/// </summary>
	public List<ulong> m_oStartPickAccountID;

	public List<ulong> m_oAlreadyPickAccountID;

	public uint m_dwServerTime;

	public uint m_dwHeroGroupID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// The cast succeeds only when the callback object is a GameCore.CCore; any other
		// implementation throws InvalidCastException here.
		GameCore.CCore cCore = (GameCore.CCore)(object)pNetworkCallBack;
		// A clone is stored instead of this instance, so the processor owns a separate object
		// whose fields later notifications overwrite without touching this message.
		cCore.m_pPK2V2Processor.CurBPStatus = (PtcB2CNtf_ReadyPick2V2Hero)Clone();
	}

	public PtcB2CNtf_ReadyPick2V2Hero()
		: base(1420u)
	{
		// Every list is created here and every string starts as empty, so Marshal, UnMarshal,
		// Clear and MarshalString can use them without null checks.
		m_dwMatchID = 0u;
		m_dwPickStage = 0u;
		m_dwPickLeftTime = 0u;
		m_dwFightReadyLeftTime = 0u;
		m_qwRedAccountID1 = 0uL;
		m_qwRedAccountID2 = 0uL;
		m_qwBlueAccountID1 = 0uL;
		m_qwBlueAccountID2 = 0uL;
		m_strRedAccountName1 = "";
		m_strRedAccountName2 = "";
		m_strBlueAccountName1 = "";
		m_strBlueAccountName2 = "";
		m_oHeroStatus = new List<PK2V2Hero>();
		m_oRedHeroList1 = new List<uint>();
		m_oRedHeroList2 = new List<uint>();
		m_oBlueHeroList1 = new List<uint>();
		m_oBlueHeroList2 = new List<uint>();
		m_nRedSelectPosition1 = 0;
		m_nRedSelectPosition2 = 0;
		m_nBlueSelectPosition1 = 0;
		m_nBlueSelectPosition2 = 0;
		m_oStartPickAccountID = new List<ulong>();
		m_oAlreadyPickAccountID = new List<ulong>();
		m_dwServerTime = 0u;
		m_dwHeroGroupID = 0u;
	}

	public override string GetName()
	{
		return "PtcB2CNtf_ReadyPick2V2Hero";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Returns every field to the constructor's defaults, but empties the existing lists in place
	/// instead of allocating new ones, so any outside reference to a list sees it emptied.
	/// </summary>
	public override void Clear()
	{
		m_dwMatchID = 0u;
		m_dwPickStage = 0u;
		m_dwPickLeftTime = 0u;
		m_dwFightReadyLeftTime = 0u;
		m_qwRedAccountID1 = 0uL;
		m_qwRedAccountID2 = 0uL;
		m_qwBlueAccountID1 = 0uL;
		m_qwBlueAccountID2 = 0uL;
		m_strRedAccountName1 = "";
		m_strRedAccountName2 = "";
		m_strBlueAccountName1 = "";
		m_strBlueAccountName2 = "";
		m_oHeroStatus.Clear();
		m_oRedHeroList1.Clear();
		m_oRedHeroList2.Clear();
		m_oBlueHeroList1.Clear();
		m_oBlueHeroList2.Clear();
		m_nRedSelectPosition1 = 0;
		m_nRedSelectPosition2 = 0;
		m_nBlueSelectPosition1 = 0;
		m_nBlueSelectPosition2 = 0;
		m_oStartPickAccountID.Clear();
		m_oAlreadyPickAccountID.Clear();
		m_dwServerTime = 0u;
		m_dwHeroGroupID = 0u;
	}

	public override CData CreateData()
	{
		return new PtcB2CNtf_ReadyPick2V2Hero();
	}

	public override CData Clone()
	{
		// This is a deep copy by round trip: Marshal writes every field of this into the stream,
		// then UnMarshal reads them into the blank instance, so a field left out of Marshal would
		// come back at its constructor default.
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The wire order is fixed: four uints, four ulong ids, four strings, five lists, four
		// ints, two ulong lists, then two uints. UnMarshal reads the same sequence, so any change
		// here needs the same change there and in the sender's layout.
		COctetsStream obj = (COctetsStream)os;
		((IOctetsStream)obj).Marshal(m_dwMatchID);
		((IOctetsStream)obj).Marshal(m_dwPickStage);
		((IOctetsStream)obj).Marshal(m_dwPickLeftTime);
		((IOctetsStream)obj).Marshal(m_dwFightReadyLeftTime);
		((IOctetsStream)obj).Marshal(m_qwRedAccountID1);
		((IOctetsStream)obj).Marshal(m_qwRedAccountID2);
		((IOctetsStream)obj).Marshal(m_qwBlueAccountID1);
		((IOctetsStream)obj).Marshal(m_qwBlueAccountID2);
		((IOctetsStream)obj).Marshal(m_strRedAccountName1);
		((IOctetsStream)obj).Marshal(m_strRedAccountName2);
		((IOctetsStream)obj).Marshal(m_strBlueAccountName1);
		((IOctetsStream)obj).Marshal(m_strBlueAccountName2);
		// The five lists use the concrete COctetsStream list overload, while scalars and strings
		// go through the IOctetsStream interface.
		obj.Marshal(m_oHeroStatus);
		obj.Marshal(m_oRedHeroList1);
		obj.Marshal(m_oRedHeroList2);
		obj.Marshal(m_oBlueHeroList1);
		obj.Marshal(m_oBlueHeroList2);
		((IOctetsStream)obj).Marshal(m_nRedSelectPosition1);
		((IOctetsStream)obj).Marshal(m_nRedSelectPosition2);
		((IOctetsStream)obj).Marshal(m_nBlueSelectPosition1);
		((IOctetsStream)obj).Marshal(m_nBlueSelectPosition2);
		obj.Marshal(m_oStartPickAccountID);
		obj.Marshal(m_oAlreadyPickAccountID);
		((IOctetsStream)obj).Marshal(m_dwServerTime);
		((IOctetsStream)obj).Marshal(m_dwHeroGroupID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// Scalar and string fields are read through ref so the stream writes straight into them.
		// Lists are passed as the existing instances made by the constructor for the stream to
		// fill.
		COctetsStream obj = (COctetsStream)os;
		((IOctetsStream)obj).UnMarshal(ref m_dwMatchID);
		((IOctetsStream)obj).UnMarshal(ref m_dwPickStage);
		((IOctetsStream)obj).UnMarshal(ref m_dwPickLeftTime);
		((IOctetsStream)obj).UnMarshal(ref m_dwFightReadyLeftTime);
		((IOctetsStream)obj).UnMarshal(ref m_qwRedAccountID1);
		((IOctetsStream)obj).UnMarshal(ref m_qwRedAccountID2);
		((IOctetsStream)obj).UnMarshal(ref m_qwBlueAccountID1);
		((IOctetsStream)obj).UnMarshal(ref m_qwBlueAccountID2);
		((IOctetsStream)obj).UnMarshal(ref m_strRedAccountName1);
		((IOctetsStream)obj).UnMarshal(ref m_strRedAccountName2);
		((IOctetsStream)obj).UnMarshal(ref m_strBlueAccountName1);
		((IOctetsStream)obj).UnMarshal(ref m_strBlueAccountName2);
		obj.UnMarshal(m_oHeroStatus);
		obj.UnMarshal(m_oRedHeroList1);
		obj.UnMarshal(m_oRedHeroList2);
		obj.UnMarshal(m_oBlueHeroList1);
		obj.UnMarshal(m_oBlueHeroList2);
		((IOctetsStream)obj).UnMarshal(ref m_nRedSelectPosition1);
		((IOctetsStream)obj).UnMarshal(ref m_nRedSelectPosition2);
		((IOctetsStream)obj).UnMarshal(ref m_nBlueSelectPosition1);
		((IOctetsStream)obj).UnMarshal(ref m_nBlueSelectPosition2);
		obj.UnMarshal(m_oStartPickAccountID);
		obj.UnMarshal(m_oAlreadyPickAccountID);
		((IOctetsStream)obj).UnMarshal(ref m_dwServerTime);
		((IOctetsStream)obj).UnMarshal(ref m_dwHeroGroupID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Produces a readable dump shaped as PtcB2CNtf_ReadyPick2V2Hero{m_dwMatchID = ..., ...},
		// with ", " before every field after the first. It only formats and changes no state.
		CStringBuilder obj = (CStringBuilder)sb;
		((IStringBuilder)obj).Marshal("PtcB2CNtf_ReadyPick2V2Hero{");
		((IStringBuilder)obj).Marshal("m_dwMatchID = ");
		((IStringBuilder)obj).Marshal(m_dwMatchID);
		((IStringBuilder)obj).Marshal(", m_dwPickStage = ");
		((IStringBuilder)obj).Marshal(m_dwPickStage);
		((IStringBuilder)obj).Marshal(", m_dwPickLeftTime = ");
		((IStringBuilder)obj).Marshal(m_dwPickLeftTime);
		((IStringBuilder)obj).Marshal(", m_dwFightReadyLeftTime = ");
		((IStringBuilder)obj).Marshal(m_dwFightReadyLeftTime);
		((IStringBuilder)obj).Marshal(", m_qwRedAccountID1 = ");
		((IStringBuilder)obj).Marshal(m_qwRedAccountID1);
		((IStringBuilder)obj).Marshal(", m_qwRedAccountID2 = ");
		((IStringBuilder)obj).Marshal(m_qwRedAccountID2);
		((IStringBuilder)obj).Marshal(", m_qwBlueAccountID1 = ");
		((IStringBuilder)obj).Marshal(m_qwBlueAccountID1);
		((IStringBuilder)obj).Marshal(", m_qwBlueAccountID2 = ");
		((IStringBuilder)obj).Marshal(m_qwBlueAccountID2);
		((IStringBuilder)obj).Marshal(", m_strRedAccountName1 = ");
		((IStringBuilder)obj).Marshal(m_strRedAccountName1);
		((IStringBuilder)obj).Marshal(", m_strRedAccountName2 = ");
		((IStringBuilder)obj).Marshal(m_strRedAccountName2);
		((IStringBuilder)obj).Marshal(", m_strBlueAccountName1 = ");
		((IStringBuilder)obj).Marshal(m_strBlueAccountName1);
		((IStringBuilder)obj).Marshal(", m_strBlueAccountName2 = ");
		((IStringBuilder)obj).Marshal(m_strBlueAccountName2);
		((IStringBuilder)obj).Marshal(", m_oHeroStatus = ");
		obj.Marshal(m_oHeroStatus);
		((IStringBuilder)obj).Marshal(", m_oRedHeroList1 = ");
		obj.Marshal(m_oRedHeroList1);
		((IStringBuilder)obj).Marshal(", m_oRedHeroList2 = ");
		obj.Marshal(m_oRedHeroList2);
		((IStringBuilder)obj).Marshal(", m_oBlueHeroList1 = ");
		obj.Marshal(m_oBlueHeroList1);
		((IStringBuilder)obj).Marshal(", m_oBlueHeroList2 = ");
		obj.Marshal(m_oBlueHeroList2);
		((IStringBuilder)obj).Marshal(", m_nRedSelectPosition1 = ");
		((IStringBuilder)obj).Marshal(m_nRedSelectPosition1);
		((IStringBuilder)obj).Marshal(", m_nRedSelectPosition2 = ");
		((IStringBuilder)obj).Marshal(m_nRedSelectPosition2);
		((IStringBuilder)obj).Marshal(", m_nBlueSelectPosition1 = ");
		((IStringBuilder)obj).Marshal(m_nBlueSelectPosition1);
		((IStringBuilder)obj).Marshal(", m_nBlueSelectPosition2 = ");
		((IStringBuilder)obj).Marshal(m_nBlueSelectPosition2);
		((IStringBuilder)obj).Marshal(", m_oStartPickAccountID = ");
		obj.Marshal(m_oStartPickAccountID);
		((IStringBuilder)obj).Marshal(", m_oAlreadyPickAccountID = ");
		obj.Marshal(m_oAlreadyPickAccountID);
		((IStringBuilder)obj).Marshal(", m_dwServerTime = ");
		((IStringBuilder)obj).Marshal(m_dwServerTime);
		((IStringBuilder)obj).Marshal(", m_dwHeroGroupID = ");
		((IStringBuilder)obj).Marshal(m_dwHeroGroupID);
		((IStringBuilder)obj).Marshal("}");
		return sb;
	}
}
