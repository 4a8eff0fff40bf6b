/*
 * Carries the guild boss status reply: a UInt16-keyed map of ClientBossInfo, a message string, a
 * rank byte, a 64-bit damage total, a boss ID and a reward flag. Marshal writes the six fields in
 * a fixed order, and UnMarshal reads them back in that same order. The byte layout is therefore
 * positional, and the two lists must change together. Clone builds its copy by marshaling into a
 * fresh COctetsStream and unmarshaling into a new instance.
 */
using System;

public class GetGuildBossStatusRes : OBBENOR.CData
{
	/// <summary>
	/// Created once in the constructor and only emptied by Clear, because UnMarshal fills this
	/// existing instance rather than assigning a new one.
	/// </summary>
	public System.Collections.Generic.SortedDictionary<UInt16, ClientBossInfo> m_oGuildBossList;
	public string m_strGuildBossMessage;
	public byte m_btRank;
	public UInt64 m_qwDamage;
	public UInt32 m_dwFirstKilledFinalBossID;
	public bool m_bHasTakenFinalBossReward;

	public GetGuildBossStatusRes()
	{
		m_oGuildBossList = new System.Collections.Generic.SortedDictionary<UInt16, ClientBossInfo>();
		m_strGuildBossMessage = "";
		m_btRank = 0;
		m_qwDamage = 0;
		m_dwFirstKilledFinalBossID = 0;
		m_bHasTakenFinalBossReward = false;
	}

	public override void Clear()
	{
		m_oGuildBossList.Clear();
		m_strGuildBossMessage = "";
		m_btRank = 0;
		m_qwDamage = 0;
		m_dwFirstKilledFinalBossID = 0;
		m_bHasTakenFinalBossReward = false;
	}

	public override OBBENOR.CData CreateData()
	{
		return new GetGuildBossStatusRes();
	}

	public override OBBENOR.CData Clone()
	{
		var os = new COctetsStream();
		OBBENOR.CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		// The stream must be a COctetsStream; any other IOctetsStream makes the cast yield null
		// and the next call throw.
		var ros = os as COctetsStream;
		ros.Marshal(m_oGuildBossList);
		ros.Marshal(m_strGuildBossMessage);
		ros.Marshal(m_btRank);
		ros.Marshal(m_qwDamage);
		ros.Marshal(m_dwFirstKilledFinalBossID);
		ros.Marshal(m_bHasTakenFinalBossReward);

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.UnMarshal(m_oGuildBossList);
		ros.UnMarshal(ref m_strGuildBossMessage);
		ros.UnMarshal(ref m_btRank);
		ros.UnMarshal(ref m_qwDamage);
		ros.UnMarshal(ref m_dwFirstKilledFinalBossID);
		ros.UnMarshal(ref m_bHasTakenFinalBossReward);

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("GetGuildBossStatusRes{");
		csb.Marshal("m_oGuildBossList = ");
		csb.Marshal(m_oGuildBossList);
		csb.Marshal(", ");
		csb.Marshal("m_strGuildBossMessage = ");
		csb.Marshal(m_strGuildBossMessage);
		csb.Marshal(", ");
		csb.Marshal("m_btRank = ");
		csb.Marshal((int)m_btRank);
		csb.Marshal(", ");
		csb.Marshal("m_qwDamage = ");
		csb.Marshal(m_qwDamage);
		csb.Marshal(", ");
		csb.Marshal("m_dwFirstKilledFinalBossID = ");
		csb.Marshal(m_dwFirstKilledFinalBossID);
		csb.Marshal(", ");
		csb.Marshal("m_bHasTakenFinalBossReward = ");
		csb.Marshal(m_bHasTakenFinalBossReward);
		csb.Marshal("}");
		return sb;
	}
}
