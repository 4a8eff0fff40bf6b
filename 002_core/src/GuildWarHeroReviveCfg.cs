/*
 * Pairs a revive count with its m_dwCostYuanbao value as a two-field CData. Marshal and UnMarshal
 * handle the ushort count first and the uint cost second, and Clone copies both through a round
 * trip in a new stream.
 */
using OBBENOR;



public class GuildWarHeroReviveCfg : CData
{
	public ushort m_wReviveCount;
	public uint m_dwCostYuanbao;

	public GuildWarHeroReviveCfg()
	{
		m_wReviveCount = 0;
		m_dwCostYuanbao = 0;
	}

	public override void Clear()
	{
		m_wReviveCount = 0;
		m_dwCostYuanbao = 0;
	}

	public override CData CreateData()
	{

		return new GuildWarHeroReviveCfg();
	}

	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData ret = this.CreateData();
		oos.Marshal(this);
		oos.UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(this.m_wReviveCount);
		oos.Marshal(this.m_dwCostYuanbao);
		return os;
	}

	/// <summary>
	/// The ushort is read before the uint, matching Marshal. Swapping the two here would read each
	/// value with the other's type.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref this.m_wReviveCount);
		oos.UnMarshal(ref this.m_dwCostYuanbao);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		sb.Marshal("GuildWarHeroReviveCfg{");
		sb.Marshal("m_wReviveCount = ");
		sb.Marshal(this.m_wReviveCount);
		sb.Marshal(", m_dwCostYuanbao = ");
		sb.Marshal(this.m_dwCostYuanbao);
		sb.Marshal("}");
		return sb;
	}
}
