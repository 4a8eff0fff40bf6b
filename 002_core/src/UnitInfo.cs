/*
 * Holds a record of one unit's state: ids, scene flag, account and template ids, a nested
 * HeroInfo, a position, facing, owner and faction, health, tolerance, account name and buffs.
 * Marshal writes all fourteen fields in declaration order, and UnMarshal reads them back in that
 * same order. The nested HeroInfo and position objects and the buff list are written through their
 * own marshaling. On reading, they are filled in place rather than reallocated, so the constructor
 * creates them and Clear resets them without replacing them. Clone builds an independent copy
 * through a stream round trip, and MarshalString lists every field.
 */
using System.Collections.Generic;
using OBBENOR;

public class UnitInfo : CData
{
	public uint m_dwUnitID;

	public bool m_bIsInScene;

	public ulong m_qwAccountID;

	public uint m_dwRoleTemplateID;

	public HeroInfo m_oHeroInfo;

	public FloatVector3 m_oPos;

	public float m_fFaceTo;

	public uint m_dwOwnerID;

	public ushort m_wFactionID;

	public int m_nMaxHP;

	/// <summary>
	/// Nothing in this class ties m_nHP to m_nMaxHP, so a value above the maximum or below zero is
	/// stored and sent as given.
	/// </summary>
	public int m_nHP;

	public int m_nTolerance;

	public string m_strAccountName;

	public List<BuffInfo> m_oBuffs;

	public UnitInfo()
	{
		m_dwUnitID = 0u;
		m_bIsInScene = false;
		m_qwAccountID = 0uL;
		m_dwRoleTemplateID = 0u;
		// Both nested objects are allocated here because UnMarshal reads into the existing
		// instances and would fail on null.
		m_oHeroInfo = new HeroInfo();
		m_oPos = new FloatVector3();
		m_fFaceTo = 0f;
		m_dwOwnerID = 0u;
		m_wFactionID = 0;
		m_nMaxHP = 0;
		m_nHP = 0;
		m_nTolerance = 0;
		m_strAccountName = "";
		m_oBuffs = new List<BuffInfo>();
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_bIsInScene = false;
		m_qwAccountID = 0uL;
		m_dwRoleTemplateID = 0u;
		// Clears the nested objects instead of replacing them, so any code holding these
		// references still sees the same instances.
		m_oHeroInfo.Clear();
		m_oPos.Clear();
		m_fFaceTo = 0f;
		m_dwOwnerID = 0u;
		m_wFactionID = 0;
		m_nMaxHP = 0;
		m_nHP = 0;
		m_nTolerance = 0;
		// The account name is reset to an empty string, not null, matching the constructor.
		m_strAccountName = "";
		m_oBuffs.Clear();
	}

	public override CData CreateData()
	{
		return new UnitInfo();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		// The copy goes through the same wire format, so the nested objects and buff list are
		// copied rather than shared.
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwUnitID);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_bIsInScene);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_qwAccountID);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwRoleTemplateID);
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)m_oHeroInfo);
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)m_oPos);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_fFaceTo);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwOwnerID);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_wFactionID);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_nMaxHP);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_nHP);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_nTolerance);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_strAccountName);
		// The buff list goes through COctetsStream's list overload rather than the IOctetsStream
		// interface.
		cOctetsStream.Marshal(m_oBuffs);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwUnitID);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_bIsInScene);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_qwAccountID);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwRoleTemplateID);
		((IOctetsStream)(object)cOctetsStream).UnMarshal((CData)m_oHeroInfo);
		((IOctetsStream)(object)cOctetsStream).UnMarshal((CData)m_oPos);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_fFaceTo);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwOwnerID);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_wFactionID);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_nMaxHP);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_nHP);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_nTolerance);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_strAccountName);
		// Fills the existing buff list, which must not be null; the constructor guarantees this.
		cOctetsStream.UnMarshal(m_oBuffs);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)(object)cStringBuilder).Marshal("UnitInfo{");
		((IStringBuilder)(object)cStringBuilder).Marshal("m_dwUnitID = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_dwUnitID);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_bIsInScene = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_bIsInScene);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_qwAccountID = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_qwAccountID);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_dwRoleTemplateID = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_dwRoleTemplateID);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_oHeroInfo = ");
		((IStringBuilder)(object)cStringBuilder).Marshal((CData)m_oHeroInfo);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_oPos = ");
		((IStringBuilder)(object)cStringBuilder).Marshal((CData)m_oPos);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_fFaceTo = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_fFaceTo);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_dwOwnerID = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_dwOwnerID);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_wFactionID = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_wFactionID);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_nMaxHP = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_nMaxHP);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_nHP = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_nHP);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_nTolerance = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_nTolerance);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_strAccountName = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_strAccountName);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_oBuffs = ");
		cStringBuilder.Marshal(m_oBuffs);
		((IStringBuilder)(object)cStringBuilder).Marshal("}");
		return sb;
	}
}
