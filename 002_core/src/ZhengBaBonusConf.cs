/*
 * Holds one reward row: an ID, a rank span, a gold amount, a yuanbao amount and an item map, and
 * moves it through a COctetsStream. Marshal and UnMarshal walk the fields in the same order. Clone
 * reuses that round trip on a fresh instance from CreateData, and MarshalString renders the row as
 * labelled text.
 */
using OBBENOR;
public class ZhengBaBonusConf : CData
{
	public uint m_dwBonusID;	// 奖励ID
	public uint m_dwMinRank;	// 最小排名
	public uint m_dwMaxRank;	// 最大排名
	public int m_nBonusGold;	// 奖励金币
	public ulong m_qwBonusYuanbao;	// 奖励元宝
	/// <summary>
	/// Kept sorted by key, so any walk over it sees item entries in ascending key order regardless
	/// of insertion order.
	/// </summary>
	public System.Collections.Generic.SortedDictionary<uint,ushort> m_oBonusItem;	// 奖励道具

	public ZhengBaBonusConf()
	{
		m_dwBonusID = 0;
		m_dwMinRank = 0;
		m_dwMaxRank = 0;
		m_nBonusGold = 0;
		m_qwBonusYuanbao = 0;
		m_oBonusItem = new System.Collections.Generic.SortedDictionary<uint, ushort>();
	}

	override public void Clear()
	{
		m_dwBonusID = 0;
		m_dwMinRank = 0;
		m_dwMaxRank = 0;
		m_nBonusGold = 0;
		m_qwBonusYuanbao = 0;
		// The map is emptied in place rather than replaced, so anyone holding a reference to it
		// sees it empty.
		m_oBonusItem.Clear();
	}

	override public CData CreateData()
	{
	return new ZhengBaBonusConf();
	}

	override public CData Clone()
	{
		// Copying goes through a marshal and unmarshal round trip, so the copy gets its own item
		// map and stays correct only while Marshal and UnMarshal agree.
		COctetsStream os = new COctetsStream();
		os.Marshal(this);
		CData os2  = (ZhengBaBonusConf)CreateData();
		os.UnMarshal(os2);
		return os2;
	}


	override public IOctetsStream Marshal( IOctetsStream os )
  	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwBonusID);
		_os_.Marshal(m_dwMinRank);
		_os_.Marshal(m_dwMaxRank);
		_os_.Marshal(m_nBonusGold);
		_os_.Marshal(m_qwBonusYuanbao);
		_os_.Marshal(m_oBonusItem);
		return os;

 	}

  	override public IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwBonusID);
		_os_.UnMarshal(ref m_dwMinRank);
		_os_.UnMarshal(ref m_dwMaxRank);
		_os_.UnMarshal(ref m_nBonusGold);
		_os_.UnMarshal(ref m_qwBonusYuanbao);
		_os_.UnMarshal(m_oBonusItem);
		return os;

 	}

	override public IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("ZhengBaBonusConf{");
		_sb_.Marshal("m_dwBonusID = ");
		_sb_.Marshal(m_dwBonusID);
		_sb_.Marshal(", m_dwMinRank = ");
		_sb_.Marshal(m_dwMinRank);
		_sb_.Marshal(", m_dwMaxRank = ");
		_sb_.Marshal(m_dwMaxRank);
		_sb_.Marshal(", m_nBonusGold = ");
		_sb_.Marshal(m_nBonusGold);
		_sb_.Marshal(", m_qwBonusYuanbao = ");
		_sb_.Marshal(m_qwBonusYuanbao);
		_sb_.Marshal(", m_oBonusItem = ");
		_sb_.Marshal(m_oBonusItem);
		_sb_.Marshal("}");

		return sb;
	}
}
