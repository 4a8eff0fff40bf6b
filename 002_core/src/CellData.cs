/*
 * Describes one cell: an ID, a type, a camp, a map, a boss ID with a maximum HP, separate red and
 * blue damage counters, an occupy count and red and blue visible and attack flags. The constructor
 * and Clear set the same defaults: numbers zero, flags false, type ECT_NORMAL and camp
 * ECC_INVALID. Marshal writes all thirteen fields in declared order and UnMarshal reads them in
 * that order. Clone relies on this when it round-trips the object through a new COctetsStream.
 */
using OBBENOR;

public class CellData : CData
{
	/// <summary>
	/// Held as a ushort, so IDs range from 0 to 65535, the same width as m_wCellID in
	/// PtcC2GReq_EnterCellMap.
	/// </summary>
	public ushort m_wCellID;
	public ECellType m_eCellType;
	public ECellCamp m_eCellCamp;

	public uint m_dwMapID;
	public uint m_dwBossID;
	/// <summary>
	/// The boss fields and both damage counters are uint, so each ranges from 0 to 4294967295.
	/// </summary>
	public uint m_dwBossMaxHP;
	public uint m_dwRedDamage;
	public uint m_dwBlueDamage;

	public ushort m_wOccupyCount;
	public bool m_bRedVisible;
	public bool m_bBlueVisible;
	public bool m_bRedAttack;
	public bool m_bBlueAttack;

	public CellData()
	{
		m_wCellID = 0;
		m_eCellType = ECellType.ECT_NORMAL;
		m_eCellCamp = ECellCamp.ECC_INVALID;
		m_dwMapID = 0;
		m_dwBossID = 0;
		m_dwBossMaxHP = 0;
		m_dwRedDamage = 0;
		m_dwBlueDamage = 0;
		m_wOccupyCount = 0;
		m_bRedVisible = false;
		m_bBlueVisible = false;
		m_bRedAttack = false;
		m_bBlueAttack = false;
	}

	public override void Clear()
	{
		m_wCellID = 0;
		m_eCellType = ECellType.ECT_NORMAL;
		m_eCellCamp = ECellCamp.ECC_INVALID;
		m_dwMapID = 0;
		m_dwBossID = 0;
		m_dwBossMaxHP = 0;
		m_dwRedDamage = 0;
		m_dwBlueDamage = 0;
		m_wOccupyCount = 0;
		m_bRedVisible = false;
		m_bBlueVisible = false;
		m_bRedAttack = false;
		m_bBlueAttack = false;
	}

	public override CData CreateData()
	{
		return new CellData();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData retV = CreateData();
		os.Marshal(this);
		os.UnMarshal(retV);

		return retV;
	}

	/// <summary>
	/// The write order here is the layout that UnMarshal expects. If a line is inserted, removed or
	/// reordered without the matching change there, every later field is read from the wrong bytes.
	/// </summary>
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.Marshal(m_wCellID);
		xos.Marshal(m_eCellType);
		xos.Marshal(m_eCellCamp);
		xos.Marshal(m_dwMapID);
		xos.Marshal(m_dwBossID);
		xos.Marshal(m_dwBossMaxHP);
		xos.Marshal(m_dwRedDamage);
		xos.Marshal(m_dwBlueDamage);
		xos.Marshal(m_wOccupyCount);
		xos.Marshal(m_bRedVisible);
		xos.Marshal(m_bBlueVisible);
		xos.Marshal(m_bRedAttack);
		xos.Marshal(m_bBlueAttack);
		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.UnMarshal(ref m_wCellID);
		xos.UnMarshal(ref m_eCellType);
		xos.UnMarshal(ref m_eCellCamp);
		xos.UnMarshal(ref m_dwMapID);
		xos.UnMarshal(ref m_dwBossID);
		xos.UnMarshal(ref m_dwBossMaxHP);
		xos.UnMarshal(ref m_dwRedDamage);
		xos.UnMarshal(ref m_dwBlueDamage);
		xos.UnMarshal(ref m_wOccupyCount);
		xos.UnMarshal(ref m_bRedVisible);
		xos.UnMarshal(ref m_bBlueVisible);
		xos.UnMarshal(ref m_bRedAttack);
		xos.UnMarshal(ref m_bBlueAttack);
		return os;
	}

	/// <summary>
	/// Produces text shaped like CellData{m_wCellID = ..., m_eCellType = ECT_NORMAL, ...}, with
	/// both enums rendered through ToString.
	/// </summary>
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder xos = (CStringBuilder)sb;
		xos.Marshal("CellData{");
		xos.Marshal("m_wCellID = ");
		xos.Marshal(m_wCellID);
		xos.Marshal(", m_eCellType = ");
		xos.Marshal(m_eCellType.ToString());
		xos.Marshal(", m_eCellCamp = ");
		xos.Marshal(m_eCellCamp.ToString());
		xos.Marshal(", m_dwMapID = ");
		xos.Marshal(m_dwMapID);
		xos.Marshal(", m_dwBossID = ");
		xos.Marshal(m_dwBossID);
		xos.Marshal(", m_dwBossMaxHP = ");
		xos.Marshal(m_dwBossMaxHP);
		xos.Marshal(", m_dwRedDamage = ");
		xos.Marshal(m_dwRedDamage);
		xos.Marshal(", m_dwBlueDamage = ");
		xos.Marshal(m_dwBlueDamage);
		xos.Marshal(", m_wOccupyCount = ");
		xos.Marshal(m_wOccupyCount);
		xos.Marshal(", m_bRedVisible = ");
		xos.Marshal(m_bRedVisible);
		xos.Marshal(", m_bBlueVisible = ");
		xos.Marshal(m_bBlueVisible);
		xos.Marshal(", m_bRedAttack = ");
		xos.Marshal(m_bRedAttack);
		xos.Marshal(", m_bBlueAttack = ");
		xos.Marshal(m_bBlueAttack);
		xos.Marshal("}");

		return sb;
	}
}
