/*
 * Holds festival lottery state: draws made, reward pools already opened, the draw start date,
 * yuanbao spent and the theme. Marshal and UnMarshal walk the five fields in the same order, and
 * that order is the stream layout. Clone reuses this pair to copy the object through a temporary
 * stream.
 */
using System.Collections.Generic;
using OBBENOR;

/******************
*抽奖信息
******************/
public class FestivalLotteryInfo : CData
{
	public FestivalLotteryInfo()
	{
		m_dwDrawCount = 0;
		// The set is created only here; Clear empties it in place, and UnMarshal fills this same
		// set because it is passed without ref.
		m_oOpenedRewards = new OBBENOR.SortedSet<uint>();
		m_dwDrawDate = 0;
		m_dwCostYuanbao = 0;
		m_nTheme = 0;
	}

	public override void Clear()
	{
		m_dwDrawCount = 0;
		m_oOpenedRewards.Clear();
		m_dwDrawDate = 0;
		m_dwCostYuanbao = 0;
		m_nTheme = 0;
	}

	public override CData CreateData()
	{
		return new FestivalLotteryInfo();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData rhs = CreateData();

		// Writing this object out and reading it into a CreateData instance gives the copy its own
		// reward set instead of sharing this one.
		os.Marshal(this);
		os.UnMarshal(rhs);

		return rhs;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast accepts only a COctetsStream; any other IOctetsStream implementation throws
		// InvalidCastException.
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_dwDrawCount);
		o.Marshal(m_oOpenedRewards);
		o.Marshal(m_dwDrawDate);
		o.Marshal(m_dwCostYuanbao);
		o.Marshal(m_nTheme);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// Fields must be read in exactly the order Marshal writes them, or every later field is
		// decoded wrongly.
		o.UnMarshal(ref m_dwDrawCount);
		o.UnMarshal(m_oOpenedRewards);
		o.UnMarshal(ref m_dwDrawDate);
		o.UnMarshal(ref m_dwCostYuanbao);
		o.UnMarshal(ref m_nTheme);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("FestivalLotteryInfo{");
		o.Marshal("m_dwDrawCount = "); o.Marshal(m_dwDrawCount);
		o.Marshal(", m_oOpenedRewards = "); o.Marshal(m_oOpenedRewards);
		o.Marshal(", m_dwDrawDate = "); o.Marshal(m_dwDrawDate);
		o.Marshal(", m_dwCostYuanbao = "); o.Marshal(m_dwCostYuanbao);
		o.Marshal(", m_nTheme = "); o.Marshal(m_nTheme);
		o.Marshal("}");
		return sb;
	}

	//0, 已抽次数
	public uint	m_dwDrawCount;
	//1, 已开箱的奖池
	public OBBENOR.SortedSet<uint>	m_oOpenedRewards;
	//2, 开抽的日期
	public uint	m_dwDrawDate;
	//3, 抽奖消耗的元宝
	public uint	m_dwCostYuanbao;
	//4, 抽奖主题
	public int	m_nTheme;
}
