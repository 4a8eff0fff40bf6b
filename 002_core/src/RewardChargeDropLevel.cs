/*
 * Holds a reward drop ID paired with a level limit and carries it through the OBBENOR streams.
 * Marshal writes both fields in a fixed order and UnMarshal reads them back in that order. Clone
 * copies by writing into a temporary stream and reading into a new instance from CreateData.
 */
using System;
using OBBENOR;
public class RewardChargeDropLevel : CData
{

		public UInt32 m_dwRewardDropID;
		public UInt16 m_wLimitLevel;

	public RewardChargeDropLevel()
	{

		   m_dwRewardDropID = 0;
		   m_wLimitLevel = 0;
	}

	public override void Clear()
	{
		        m_dwRewardDropID = 0;
		        m_wLimitLevel = 0;

	}

	public override CData CreateData()
	{
		   return new RewardChargeDropLevel();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData o = CreateData();
		os.Marshal(this);
		os.UnMarshal(o);
		return o;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// UnMarshal must read in this same order, ID then level, or each value lands in the other
		// field.
		oct.Marshal(m_dwRewardDropID);
		oct.Marshal(m_wLimitLevel);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_dwRewardDropID);
		oct.UnMarshal(ref m_wLimitLevel);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("RewardChargeDropLevel{");
			os.Marshal("m_dwRewardDropID = ");
			os.Marshal(m_dwRewardDropID);
			os.Marshal(", m_wLimitLevel = ");
			os.Marshal(m_wLimitLevel);
		os.Marshal("}");
		return sb;
	}
}
