/*
 * Holds one battle's drop result and moves it through COctetsStream: a gold amount, a m_wYuanBao
 * count, a list of ItemChangeInfo entries, m_dwGuildContribution and m_dwTili. Marshal and
 * UnMarshal handle these five fields in one fixed order, and that order is the byte layout. Clone
 * uses the same pair to copy.
 */
using System.Collections.Generic;

using OBBENOR;

public class BattleDropInfo : CData
{
	//
	// constructor and public interface
	//
	public BattleDropInfo()
	{
		m_nGold = 0;
		m_wYuanBao = 0;
		// This class creates the list once, here, and never replaces it. Clear and UnMarshal both
		// work on this same object, so it must not be null when either is called.
		m_oItems = new List<ItemChangeInfo>();
		m_dwGuildContribution = 0;
		m_dwTili = 0;
	}

	// clear
	public override void Clear()
	{
		m_nGold = 0;
		m_wYuanBao = 0;
		m_oItems.Clear();
		m_dwGuildContribution = 0;
		m_dwTili = 0;
	}

	// create new data
	public override CData CreateData() { return new BattleDropInfo(); }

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

		real_os.Marshal(m_nGold);
		real_os.Marshal(m_wYuanBao);
		// The list sits between m_wYuanBao and m_dwGuildContribution. If UnMarshal reads in a
		// different order, every field after the change is misread.
		real_os.Marshal(m_oItems);
		real_os.Marshal(m_dwGuildContribution);
		real_os.Marshal(m_dwTili);
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		real_os.UnMarshal(ref m_nGold);
		real_os.UnMarshal(ref m_wYuanBao);
		// The list is passed without ref, so entries are read into the existing object rather than
		// into a new one.
		real_os.UnMarshal(m_oItems);
		real_os.UnMarshal(ref m_dwGuildContribution);
		real_os.UnMarshal(ref m_dwTili);
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("BattleDropInfo{");

		real_sb.Marshal("m_nGold = ");
		real_sb.Marshal(m_nGold);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wYuanBao = ");
		real_sb.Marshal(m_wYuanBao);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_oItems = ");
		real_sb.Marshal(m_oItems);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_dwGuildContribution = ");
		real_sb.Marshal(m_dwGuildContribution);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_dwTili = ");
		real_sb.Marshal(m_dwTili);

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//
	public int m_nGold;
	public ushort m_wYuanBao;		// "元宝"
	public List<ItemChangeInfo> m_oItems;		// "虚拟掉落物品"
	public uint m_dwGuildContribution;		// "公会贡献值"
	public uint m_dwTili;		// "体力"
}
