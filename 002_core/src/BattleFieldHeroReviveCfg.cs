/*
 * Stores a revive count as a ushort and a wait in seconds as a uint, and serializes them through
 * COctetsStream in that order. Clone copies by marshalling into a fresh stream and unmarshalling
 * into a new instance from CreateData. Both fields start at zero, and Clear returns them to zero.
 */
using OBBENOR;

public class BattleFieldHeroReviveCfg : CData
{
	//
	// constructor and public interface
	//
	public BattleFieldHeroReviveCfg()
	{
		m_wReviveCount = 0;
		m_dwReviveSeconds = 0;
	}

	// clear
	public override void Clear()
	{
		m_wReviveCount = 0;
		m_dwReviveSeconds = 0;
	}

	// create new data
	public override CData CreateData() { return new BattleFieldHeroReviveCfg(); }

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

		// The count goes first and the seconds second. UnMarshal reads them in the same order, so
		// swapping the order on one side only misreads both values.
		real_os.Marshal(m_wReviveCount);
		real_os.Marshal(m_dwReviveSeconds);
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		real_os.UnMarshal(ref m_wReviveCount);
		real_os.UnMarshal(ref m_dwReviveSeconds);
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("BattleFieldHeroReviveCfg{");

		real_sb.Marshal("m_wReviveCount = ");
		real_sb.Marshal(m_wReviveCount);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_dwReviveSeconds = ");
		real_sb.Marshal(m_dwReviveSeconds);

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//
	public ushort m_wReviveCount;		// "复活次数"
	public uint m_dwReviveSeconds;		// "等待秒数"
}
