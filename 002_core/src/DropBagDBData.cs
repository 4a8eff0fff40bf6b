/*
 * Keeps two sorted maps, one from byte keys to ushort values and one from ushort keys to
 * BattleDropInfo records. It serializes m_oFakeN before m_oDropRecord. Clone copies by a round
 * trip through a fresh COctetsStream into a new instance.
 */
using System.Collections.Generic;

using OBBENOR;

public class DropBagDBData : CData
{
	//
	// constructor and public interface
	//
	public DropBagDBData()
	{
		// A SortedDictionary holds at most one entry per key and enumerates its keys in ascending
		// order. Any walk over either map therefore sees the same contents in the same order.
		m_oFakeN = new SortedDictionary<byte, ushort>();
		m_oDropRecord = new SortedDictionary<ushort, BattleDropInfo>();
	}

	// clear
	public override void Clear()
	{
		m_oFakeN.Clear();
		m_oDropRecord.Clear();
	}

	// create new data
	public override CData CreateData() { return new DropBagDBData(); }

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

		real_os.Marshal(m_oFakeN);
		real_os.Marshal(m_oDropRecord);
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		real_os.UnMarshal(m_oFakeN);
		// m_oDropRecord is read second, after m_oFakeN, to match Marshal. Both maps are filled in
		// place rather than replaced.
		real_os.UnMarshal(m_oDropRecord);
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("DropBagDBData{");

		real_sb.Marshal("m_oFakeN = ");
		real_sb.Marshal(m_oFakeN);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_oDropRecord = ");
		real_sb.Marshal(m_oDropRecord);

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//
	public SortedDictionary<byte, ushort> m_oFakeN;		// "隔波所需剩余的波数，k为波数，v为随机值"
	public SortedDictionary<ushort, BattleDropInfo> m_oDropRecord;		// "掉落模型"
}
