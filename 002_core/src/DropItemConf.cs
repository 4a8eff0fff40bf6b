/*
 * Holds the settings for one item within a drop list: an item ID, two m_wItemNumRand values, two
 * m_wItemProb values, a type byte, and a group of m_wFakeK, m_wFakeRand1 and m_wFakeRand2. Marshal
 * and UnMarshal write and read all nine fields in declaration order, and Clone copies through that
 * pair. The class only stores these values and computes no drop itself.
 */
using System;

using OBBENOR;

public class DropItemConf : CData
{
	//
	// constructor and public interface
	//
	public DropItemConf()
	{
		m_dwItemID = 0;
		m_wItemNumRand1 = 0;
		m_wItemNumRand2 = 0;
		m_wItemProb1 = 0;
		m_wItemProb2 = 0;
		m_btNType = 0;
		m_wFakeK = 0;
		m_wFakeRand1 = 0;
		m_wFakeRand2 = 0;
	}

	// clear
	public override void Clear()
	{
		m_dwItemID = 0;
		m_wItemNumRand1 = 0;
		m_wItemNumRand2 = 0;
		m_wItemProb1 = 0;
		m_wItemProb2 = 0;
		m_btNType = 0;
		m_wFakeK = 0;
		m_wFakeRand1 = 0;
		m_wFakeRand2 = 0;
	}

	// create new data
	public override CData CreateData() { return new DropItemConf(); }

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

		real_os.Marshal(m_dwItemID);
		real_os.Marshal(m_wItemNumRand1);
		real_os.Marshal(m_wItemNumRand2);
		real_os.Marshal(m_wItemProb1);
		real_os.Marshal(m_wItemProb2);
		// m_btNType is a single byte between the probability pair and the m_wFake group. Moving it
		// on one side only shifts every later field when reading.
		real_os.Marshal(m_btNType);
		real_os.Marshal(m_wFakeK);
		real_os.Marshal(m_wFakeRand1);
		real_os.Marshal(m_wFakeRand2);
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		real_os.UnMarshal(ref m_dwItemID);
		real_os.UnMarshal(ref m_wItemNumRand1);
		real_os.UnMarshal(ref m_wItemNumRand2);
		real_os.UnMarshal(ref m_wItemProb1);
		real_os.UnMarshal(ref m_wItemProb2);
		real_os.UnMarshal(ref m_btNType);
		real_os.UnMarshal(ref m_wFakeK);
		real_os.UnMarshal(ref m_wFakeRand1);
		real_os.UnMarshal(ref m_wFakeRand2);
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("DropItemConf{");

		real_sb.Marshal("m_dwItemID = ");
		real_sb.Marshal(m_dwItemID);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wItemNumRand1 = ");
		real_sb.Marshal(m_wItemNumRand1);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wItemNumRand2 = ");
		real_sb.Marshal(m_wItemNumRand2);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wItemProb1 = ");
		real_sb.Marshal(m_wItemProb1);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wItemProb2 = ");
		real_sb.Marshal(m_wItemProb2);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_btNType = ");
		// The type byte is printed through an Int32 cast so it appears as a number.
		real_sb.Marshal((Int32)m_btNType);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wFakeK = ");
		real_sb.Marshal(m_wFakeK);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wFakeRand1 = ");
		real_sb.Marshal(m_wFakeRand1);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wFakeRand2 = ");
		real_sb.Marshal(m_wFakeRand2);

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//
	public uint m_dwItemID;		// "掉落物品id"
	public ushort m_wItemNumRand1;		// "物品会掉落的数量下限"
	public ushort m_wItemNumRand2;		// "物品会掉落的数量上限"
	public ushort m_wItemProb1;		// "掉落概率分子"
	public ushort m_wItemProb2;		// "掉落概率分母"
	public byte m_btNType;		// "掉落伪随机类型: 0-真随机 1-少有1个掉落 2-少有2个掉落"
	/// <summary>
	/// The three m_wFake fields travel as a group after m_btNType. This class keeps no rule linking
	/// them to m_btNType or to the m_wItemProb pair.
	/// </summary>
	public ushort m_wFakeK;		// "波数横坐标"
	public ushort m_wFakeRand1;		// "掉落概率分子"
	public ushort m_wFakeRand2;		// "掉落概率分母"
}
