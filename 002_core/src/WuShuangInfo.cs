/*
 * Defines value types that are exchanged in binary form, and one request protocol. Each class
 * carries a fixed set of fields and has the same members. Clear resets the object in place and
 * CreateData makes a fresh instance. Clone copies the object by writing it into a new
 * COctetsStream and reading it back into that fresh instance. Marshal and UnMarshal walk the
 * fields in one fixed order, so they must keep that order in step. MarshalString renders the same
 * fields as readable text. All stream and builder arguments are cast to COctetsStream and
 * CStringBuilder, so passing any other implementation throws InvalidCastException.
 */
using System.Collections.Generic;
using OBBENOR;

#pragma warning disable 642
/// <summary>
/// Configuration record made of three parallel groups of fields (YCHG, DNWF, ZZDM), plus shared
/// level and SaoDang settings. Each group holds a hero type, a list of open days and a list of map
/// IDs.
/// </summary>
public class WuShuangCfg : CData
{
	public byte m_btID;
	public int m_nWuShuangTimes;
	public EHeroType m_eYCHGHeroType;
	public EHeroType m_eDNWFHeroType;
	public EHeroType m_eZZDMHeroType;
	public List<ushort> m_oYCHGOpenDay;
	public List<ushort> m_oDNWFOpenDay;
	public List<ushort> m_oZZDMOpenDay;
	/// <summary>
	/// This count is stored and serialized apart from m_oLevelLimit. Nothing in this class keeps it
	/// equal to m_oLevelLimit.Count, so code that changes one must update the other itself.
	/// </summary>
	public int m_nLevelCount;
	public List<int> m_oLevelLimit;
	public List<ushort> m_oYCHGMapID;
	public List<ushort> m_oDNWFMapID;
	public List<ushort> m_oZZDMMapID;
	public List<ushort> m_oSaoDangLevelLimit;
	public ushort m_wSaoDangVip;
	/// <summary>
	/// Hero types start at EHERO_TYPE_INVALIDE and every list is created empty, never null. Marshal
	/// and MarshalString can therefore run on a freshly built instance without checks.
	/// </summary>
	public WuShuangCfg()
	{
		m_btID = 0;
		m_nWuShuangTimes = 0;
		m_eYCHGHeroType = EHeroType.EHERO_TYPE_INVALIDE;
		m_eDNWFHeroType = EHeroType.EHERO_TYPE_INVALIDE;
		m_eZZDMHeroType = EHeroType.EHERO_TYPE_INVALIDE;
		m_oYCHGOpenDay = new List<ushort>();
		m_oDNWFOpenDay = new List<ushort>();
		m_oZZDMOpenDay = new List<ushort>();
		m_nLevelCount = 0;
		m_oLevelLimit = new List<int>();
		m_oYCHGMapID = new List<ushort>();
		m_oDNWFMapID = new List<ushort>();
		m_oZZDMMapID = new List<ushort>();
		m_oSaoDangLevelLimit = new List<ushort>();
		m_wSaoDangVip = 0;
	}

	/// <summary>
	/// Empties the existing lists in place rather than replacing them. Any outside reference to one
	/// of these lists stays valid and then sees it empty.
	/// </summary>
	public override void Clear()
	{
		m_btID = 0;
		m_nWuShuangTimes = 0;
		m_eYCHGHeroType = EHeroType.EHERO_TYPE_INVALIDE;
		m_eDNWFHeroType = EHeroType.EHERO_TYPE_INVALIDE;
		m_eZZDMHeroType = EHeroType.EHERO_TYPE_INVALIDE;
		m_oYCHGOpenDay.Clear();
		m_oDNWFOpenDay.Clear();
		m_oZZDMOpenDay.Clear();
		m_nLevelCount = 0;
		m_oLevelLimit.Clear();
		m_oYCHGMapID.Clear();
		m_oDNWFMapID.Clear();
		m_oZZDMMapID.Clear();
		m_oSaoDangLevelLimit.Clear();
		m_wSaoDangVip = 0;
	}

	public override CData CreateData()
	{
		return new WuShuangCfg();
	}

	/// <summary>
	/// The copy is built by CreateData, so it has its own list objects, and the stream round trip
	/// fills them. Any field that Marshal skips would come back at its constructor default in the
	/// copy.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(ret);
		return ret;
	}

	/// <summary>
	/// The wire order is the ID byte, the times int, three hero-type enums, three open-day lists,
	/// the level count, the level-limit list, three map-ID lists, the SaoDang limit list and the
	/// VIP ushort. Enums and lists are written through the concrete COctetsStream.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.Marshal(m_btID);
		os.Marshal(m_nWuShuangTimes);
		osImpl.Marshal(m_eYCHGHeroType);
		osImpl.Marshal(m_eDNWFHeroType);
		osImpl.Marshal(m_eZZDMHeroType);
		osImpl.Marshal(m_oYCHGOpenDay);
		osImpl.Marshal(m_oDNWFOpenDay);
		osImpl.Marshal(m_oZZDMOpenDay);
		os.Marshal(m_nLevelCount);
		osImpl.Marshal(m_oLevelLimit);
		osImpl.Marshal(m_oYCHGMapID);
		osImpl.Marshal(m_oDNWFMapID);
		osImpl.Marshal(m_oZZDMMapID);
		osImpl.Marshal(m_oSaoDangLevelLimit);
		os.Marshal(m_wSaoDangVip);
		return os;
	}

	/// <summary>
	/// Reads the fields in exactly the order Marshal wrote them. Inserting, removing or reordering
	/// a field in only one of the two methods shifts every later read, and all following fields
	/// decode as the wrong values.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.UnMarshal(ref m_btID);
		os.UnMarshal(ref m_nWuShuangTimes);
		osImpl.UnMarshal(ref m_eYCHGHeroType);
		osImpl.UnMarshal(ref m_eDNWFHeroType);
		osImpl.UnMarshal(ref m_eZZDMHeroType);
		osImpl.UnMarshal(m_oYCHGOpenDay);
		osImpl.UnMarshal(m_oDNWFOpenDay);
		osImpl.UnMarshal(m_oZZDMOpenDay);
		os.UnMarshal(ref m_nLevelCount);
		osImpl.UnMarshal(m_oLevelLimit);
		osImpl.UnMarshal(m_oYCHGMapID);
		osImpl.UnMarshal(m_oDNWFMapID);
		osImpl.UnMarshal(m_oZZDMMapID);
		osImpl.UnMarshal(m_oSaoDangLevelLimit);
		os.UnMarshal(ref m_wSaoDangVip);
		return os;
	}

	/// <summary>
	/// Builds text in the form "WuShuangCfg{m_btID = 3, m_nWuShuangTimes = 5, ...}". The labels are
	/// written by hand, so renaming a field does not change its label here.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbImpl = (CStringBuilder)sb;
		sb.Marshal("WuShuangCfg{");
		sb.Marshal("m_btID = ");
		// The byte is widened to int before it is appended.
		sb.Marshal((int)m_btID);
		sb.Marshal(", m_nWuShuangTimes = ");
		sb.Marshal(m_nWuShuangTimes);
		sb.Marshal(", m_eYCHGHeroType = ");
		// Enum.ToString gives the member name, or the plain number when the stored value matches
		// no declared member.
		sb.Marshal(m_eYCHGHeroType.ToString());
		sb.Marshal(", m_eDNWFHeroType = ");
		sb.Marshal(m_eDNWFHeroType.ToString());
		sb.Marshal(", m_eZZDMHeroType = ");
		sb.Marshal(m_eZZDMHeroType.ToString());
		sb.Marshal(", m_oYCHGOpenDay = ");
		sbImpl.Marshal(m_oYCHGOpenDay);
		sb.Marshal(", m_oDNWFOpenDay = ");
		sbImpl.Marshal(m_oDNWFOpenDay);
		sb.Marshal(", m_oZZDMOpenDay = ");
		sbImpl.Marshal(m_oZZDMOpenDay);
		sb.Marshal(", m_nLevelCount = ");
		sb.Marshal(m_nLevelCount);
		sb.Marshal(", m_oLevelLimit = ");
		sbImpl.Marshal(m_oLevelLimit);
		sb.Marshal(", m_oYCHGMapID = ");
		sbImpl.Marshal(m_oYCHGMapID);
		sb.Marshal(", m_oDNWFMapID = ");
		sbImpl.Marshal(m_oDNWFMapID);
		sb.Marshal(", m_oZZDMMapID = ");
		sbImpl.Marshal(m_oZZDMMapID);
		sb.Marshal(", m_oSaoDangLevelLimit = ");
		sbImpl.Marshal(m_oSaoDangLevelLimit);
		sb.Marshal(", m_wSaoDangVip = ");
		sb.Marshal(m_wSaoDangVip);
		sb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Holds three parallel sets of progress values for YCHG, DNWF and ZZDM. Each set has a count, a
/// level and an int-to-int max-star map.
/// </summary>
public class WuShuangInfo : CData
{
	public int m_nYCHGCount;
	public int m_nDNWFCount;
	public int m_nZZDMCount;
	public int m_nYCHGLevel;
	public int m_nDNWFLevel;
	public int m_nZZDMLevel;
	/// <summary>
	/// Because these are SortedDictionary, they enumerate in ascending key order, and a key can
	/// hold only one value. Adding an existing key through Add throws, while the indexer overwrites
	/// the old value.
	/// </summary>
	public SortedDictionary<int, int> m_oYCHGMaxStar;
	public SortedDictionary<int, int> m_oDNWFMaxStar;
	public SortedDictionary<int, int> m_oZZDMMaxStar;
	public WuShuangInfo()
	{
		m_nYCHGCount = 0;
		m_nDNWFCount = 0;
		m_nZZDMCount = 0;
		m_nYCHGLevel = 0;
		m_nDNWFLevel = 0;
		m_nZZDMLevel = 0;
		m_oYCHGMaxStar = new SortedDictionary<int, int>();
		m_oDNWFMaxStar = new SortedDictionary<int, int>();
		m_oZZDMMaxStar = new SortedDictionary<int, int>();
	}

	/// <summary>
	/// Zeroes the six counters and empties the three maps in place, leaving the same dictionary
	/// objects attached.
	/// </summary>
	public override void Clear()
	{
		m_nYCHGCount = 0;
		m_nDNWFCount = 0;
		m_nZZDMCount = 0;
		m_nYCHGLevel = 0;
		m_nDNWFLevel = 0;
		m_nZZDMLevel = 0;
		m_oYCHGMaxStar.Clear();
		m_oDNWFMaxStar.Clear();
		m_oZZDMMaxStar.Clear();
	}

	public override CData CreateData()
	{
		return new WuShuangInfo();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(ret);
		return ret;
	}

	/// <summary>
	/// All six ints are written first, then the three maps in YCHG, DNWF, ZZDM order. UnMarshal
	/// below must mirror this sequence exactly.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.Marshal(m_nYCHGCount);
		os.Marshal(m_nDNWFCount);
		os.Marshal(m_nZZDMCount);
		os.Marshal(m_nYCHGLevel);
		os.Marshal(m_nDNWFLevel);
		os.Marshal(m_nZZDMLevel);
		osImpl.Marshal(m_oYCHGMaxStar);
		osImpl.Marshal(m_oDNWFMaxStar);
		osImpl.Marshal(m_oZZDMMaxStar);
		return os;
	}

	/// <summary>
	/// The maps are filled by the concrete stream into the dictionaries created in the constructor,
	/// so they must not be null when this runs.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.UnMarshal(ref m_nYCHGCount);
		os.UnMarshal(ref m_nDNWFCount);
		os.UnMarshal(ref m_nZZDMCount);
		os.UnMarshal(ref m_nYCHGLevel);
		os.UnMarshal(ref m_nDNWFLevel);
		os.UnMarshal(ref m_nZZDMLevel);
		osImpl.UnMarshal(m_oYCHGMaxStar);
		osImpl.UnMarshal(m_oDNWFMaxStar);
		osImpl.UnMarshal(m_oZZDMMaxStar);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbImpl = (CStringBuilder)sb;
		sb.Marshal("WuShuangInfo{");
		sb.Marshal("m_nYCHGCount = ");
		sb.Marshal(m_nYCHGCount);
		sb.Marshal(", m_nDNWFCount = ");
		sb.Marshal(m_nDNWFCount);
		sb.Marshal(", m_nZZDMCount = ");
		sb.Marshal(m_nZZDMCount);
		sb.Marshal(", m_nYCHGLevel = ");
		sb.Marshal(m_nYCHGLevel);
		sb.Marshal(", m_nDNWFLevel = ");
		sb.Marshal(m_nDNWFLevel);
		sb.Marshal(", m_nZZDMLevel = ");
		sb.Marshal(m_nZZDMLevel);
		sb.Marshal(", m_oYCHGMaxStar = ");
		sbImpl.Marshal(m_oYCHGMaxStar);
		sb.Marshal(", m_oDNWFMaxStar = ");
		sbImpl.Marshal(m_oDNWFMaxStar);
		sb.Marshal(", m_oZZDMMaxStar = ");
		sbImpl.Marshal(m_oZZDMMaxStar);
		sb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// A pair of an item ID and an item count, both ushort, so each ranges from 0 to 65535.
/// </summary>
public class AttachGoods : CData
{
	public ushort m_wItemID;
	public ushort m_wItemCount;
	public AttachGoods()
	{
		m_wItemID = 0;
		m_wItemCount = 0;
	}

	public override void Clear()
	{
		m_wItemID = 0;
		m_wItemCount = 0;
	}

	public override CData CreateData()
	{
		return new AttachGoods();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(ret);
		return ret;
	}

	/// <summary>
	/// Writes the ID before the count. A reader that swapped the two would turn, for example, item
	/// 12 with count 3 into item 3 with count 12.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.Marshal(m_wItemID);
		os.Marshal(m_wItemCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.UnMarshal(ref m_wItemID);
		os.UnMarshal(ref m_wItemCount);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbImpl = (CStringBuilder)sb;
		sb.Marshal("AttachGoods{");
		sb.Marshal("m_wItemID = ");
		sb.Marshal(m_wItemID);
		sb.Marshal(", m_wItemCount = ");
		sb.Marshal(m_wItemCount);
		sb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Client-to-server request carrying a single theme-shop ID. Unlike the plain data classes, it
/// derives from CProtocol and reports its type number, name and cache flag.
/// </summary>
public class PtcC2GReq_ChangeThemeShop : CProtocol
{
	/// <summary>
	/// The constructor passes 708 to the base class as a literal rather than through this constant.
	/// Changing the type number means editing both places.
	/// </summary>
	public const uint PROTOCOL_TYPE = 708;
	public ushort m_wThemeShopID;
	/// <summary>
	/// The base constructor receives the protocol type, and the only field starts at 0.
	/// </summary>
	public PtcC2GReq_ChangeThemeShop() : base((uint)708)
	{
		m_wThemeShopID = 0;
	}

	public override string GetName()
	{
		return "PtcC2GReq_ChangeThemeShop";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_wThemeShopID = 0;
	}

	/// <summary>
	/// Always returns true for this protocol. What the base class does with the flag is decided
	/// there.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_ChangeThemeShop();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.Marshal(m_wThemeShopID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.UnMarshal(ref m_wThemeShopID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbImpl = (CStringBuilder)sb;
		sb.Marshal("PtcC2GReq_ChangeThemeShop{");
		sb.Marshal("m_wThemeShopID = ");
		sb.Marshal(m_wThemeShopID);
		sb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Request argument naming a shop type and a refresh count, both ushort.
/// </summary>
public class RefreshShopReqArg : CData
{
	public ushort m_wShopTypeID;
	public ushort m_wRefreshCount;
	public RefreshShopReqArg()
	{
		m_wShopTypeID = 0;
		m_wRefreshCount = 0;
	}

	public override void Clear()
	{
		m_wShopTypeID = 0;
		m_wRefreshCount = 0;
	}

	public override CData CreateData()
	{
		return new RefreshShopReqArg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.Marshal(m_wShopTypeID);
		os.Marshal(m_wRefreshCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.UnMarshal(ref m_wShopTypeID);
		os.UnMarshal(ref m_wRefreshCount);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbImpl = (CStringBuilder)sb;
		sb.Marshal("RefreshShopReqArg{");
		sb.Marshal("m_wShopTypeID = ");
		sb.Marshal(m_wShopTypeID);
		sb.Marshal(", m_wRefreshCount = ");
		sb.Marshal(m_wRefreshCount);
		sb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Response to a shop refresh. It pairs an error code with the shop's goods data as a nested
/// ShopTypeDBData object.
/// </summary>
public class RefreshShopReqRes : CData
{
	public ECliRetCode m_eErrCode;
	public ShopTypeDBData m_oGoodsToSell;
	public RefreshShopReqRes()
	{
		// Success is the default, so a new or cleared response reads as successful until the code
		// is changed.
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_oGoodsToSell = new ShopTypeDBData();
	}

	/// <summary>
	/// Clears the nested goods object in place instead of allocating a new one.
	/// </summary>
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_oGoodsToSell.Clear();
	}

	public override CData CreateData()
	{
		return new RefreshShopReqRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		osImpl.Marshal(m_eErrCode);
		// The nested object is written inline right after the error code, and its bytes come from
		// its own Marshal. UnMarshal reads it back into the existing m_oGoodsToSell instance.
		os.Marshal(m_oGoodsToSell);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		osImpl.UnMarshal(ref m_eErrCode);
		os.UnMarshal(m_oGoodsToSell);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbImpl = (CStringBuilder)sb;
		sb.Marshal("RefreshShopReqRes{");
		sb.Marshal("m_eErrCode = ");
		sb.Marshal(m_eErrCode.ToString());
		sb.Marshal(", m_oGoodsToSell = ");
		// The nested object is appended through the builder, which is expected to render it with
		// its own MarshalString.
		sb.Marshal(m_oGoodsToSell);
		sb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Stores per-player shop state: shop data keyed by shop type, two ushort-keyed maps, and the
/// current theme-shop ID.
/// </summary>
public class ShopBagDBData : CData
{
	/// <summary>
	/// Each shop type ID maps to at most one ShopTypeDBData. Because the map is sorted, it
	/// enumerates in ascending ID order.
	/// </summary>
	public SortedDictionary<ushort, ShopTypeDBData> m_oShopTypes;
	public SortedDictionary<ushort, ushort> m_oApprearData;
	public SortedDictionary<ushort, uint> m_oLastOpenShop;
	public ushort m_wThemeShopID;
	public ShopBagDBData()
	{
		m_oShopTypes = new SortedDictionary<ushort, ShopTypeDBData>();
		m_oApprearData = new SortedDictionary<ushort, ushort>();
		m_oLastOpenShop = new SortedDictionary<ushort, uint>();
		m_wThemeShopID = 0;
	}

	public override void Clear()
	{
		m_oShopTypes.Clear();
		m_oApprearData.Clear();
		m_oLastOpenShop.Clear();
		m_wThemeShopID = 0;
	}

	public override CData CreateData()
	{
		return new ShopBagDBData();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		osImpl.Marshal(m_oShopTypes);
		osImpl.Marshal(m_oApprearData);
		osImpl.Marshal(m_oLastOpenShop);
		// The theme-shop ID is written after the three maps. UnMarshal reads it last to match.
		os.Marshal(m_wThemeShopID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		osImpl.UnMarshal(m_oShopTypes);
		osImpl.UnMarshal(m_oApprearData);
		osImpl.UnMarshal(m_oLastOpenShop);
		os.UnMarshal(ref m_wThemeShopID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbImpl = (CStringBuilder)sb;
		sb.Marshal("ShopBagDBData{");
		sb.Marshal("m_oShopTypes = ");
		sbImpl.Marshal(m_oShopTypes);
		sb.Marshal(", m_oApprearData = ");
		sbImpl.Marshal(m_oApprearData);
		sb.Marshal(", m_oLastOpenShop = ");
		sbImpl.Marshal(m_oLastOpenShop);
		sb.Marshal(", m_wThemeShopID = ");
		sb.Marshal(m_wThemeShopID);
		sb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Buy request identifying the shop type, the goods, a byte position and a ushort count.
/// </summary>
public class ShopBuyItemReqArg : CData
{
	public ushort m_wShopTypeID;
	public ushort m_wGoodsID;
	/// <summary>
	/// Being a byte, the position can only range from 0 to 255. MarshalString widens it to int for
	/// display.
	/// </summary>
	public byte m_btPosition;
	public ushort m_wCount;
	public ShopBuyItemReqArg()
	{
		m_wShopTypeID = 0;
		m_wGoodsID = 0;
		m_btPosition = 0;
		m_wCount = 0;
	}

	public override void Clear()
	{
		m_wShopTypeID = 0;
		m_wGoodsID = 0;
		m_btPosition = 0;
		m_wCount = 0;
	}

	public override CData CreateData()
	{
		return new ShopBuyItemReqArg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(ret);
		return ret;
	}

	/// <summary>
	/// The order on the wire is shop type, goods ID, position, then count. The reader must consume
	/// them in that same order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.Marshal(m_wShopTypeID);
		os.Marshal(m_wGoodsID);
		os.Marshal(m_btPosition);
		os.Marshal(m_wCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		os.UnMarshal(ref m_wShopTypeID);
		os.UnMarshal(ref m_wGoodsID);
		os.UnMarshal(ref m_btPosition);
		os.UnMarshal(ref m_wCount);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbImpl = (CStringBuilder)sb;
		sb.Marshal("ShopBuyItemReqArg{");
		sb.Marshal("m_wShopTypeID = ");
		sb.Marshal(m_wShopTypeID);
		sb.Marshal(", m_wGoodsID = ");
		sb.Marshal(m_wGoodsID);
		sb.Marshal(", m_btPosition = ");
		sb.Marshal((int)m_btPosition);
		sb.Marshal(", m_wCount = ");
		sb.Marshal(m_wCount);
		sb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Buy response that carries only an error code, which starts at ECRC_SUCCESS.
/// </summary>
public class ShopBuyItemReqRes : CData
{
	public ECliRetCode m_eErrCode;
	public ShopBuyItemReqRes()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{
		return new ShopBuyItemReqRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		// The enum goes through the concrete COctetsStream, as in RefreshShopReqRes, and is read
		// back in UnMarshal with the same overload.
		osImpl.Marshal(m_eErrCode);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osImpl = (COctetsStream)os;
		osImpl.UnMarshal(ref m_eErrCode);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbImpl = (CStringBuilder)sb;
		sb.Marshal("ShopBuyItemReqRes{");
		sb.Marshal("m_eErrCode = ");
		sb.Marshal(m_eErrCode.ToString());
		sb.Marshal("}");
		return sb;
	}
}
#pragma warning restore 642
