/*
 * Applies a server notice that a hero's skill has reached a new level. Process finds the hero on
 * the account by role ID and scans its skill list for the entry whose group ID equals m_wSkillID.
 * It sets that entry's level, refreshes the hero's notice state and posts a success message. If
 * the hero or a matching skill is missing, nothing changes and no message is posted.
 */
using OBBENOR;
using GameCore;
using core.unit;



public class PtcG2CNtf_SkillLevelUp : CProtocol
{
	public const uint PROTOCOL_TYPE = 1040;

	public uint m_dwRoleID;
	/// <summary>
	/// Compared against each skill's group ID.
	/// </summary>
	public ushort m_wSkillID;
	public ushort m_wSkillLevel;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore ptr = (CCore)pNetworkCallBack;
		HeroInfo singleHero = ptr.GetAccount().GetSingleHero(m_dwRoleID);
		if (singleHero == null)
		{
			return;
		}
		// Linear scan, and the break means only the first matching entry is updated.
		for (int i = 0; i < singleHero.m_oSkillLevel.Count; i++)
		{
			SkillInfo skillInfo = singleHero.m_oSkillLevel[i];
			if (skillInfo.m_wSkillGroupID == m_wSkillID)
			{
				// Sets the level outright instead of incrementing it, so a repeated notice leaves
				// the same level.
				skillInfo.m_wSkillLevel = m_wSkillLevel;
				ptr.NoticeProcessor.UpdateHeroNotice(m_dwRoleID, true);
				// Posted after the level is written, so any handler that reads the skill sees the
				// new value.
				ptr.MessageDispatcher.PostMessage(new SkillLevelupMessage(m_dwRoleID, m_wSkillID, ECliRetCode.ECRC_SUCCESS));
				break;
			}
		}
	}

	public PtcG2CNtf_SkillLevelUp() : base(1040u)
	{
		m_dwRoleID = 0u;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SkillLevelUp";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_dwRoleID = 0u;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SkillLevelUp();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal((CData)this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Write order is role ID, skill ID, level, matching UnMarshal.
		cOctetsStream.Marshal(m_dwRoleID);
		cOctetsStream.Marshal(m_wSkillID);
		cOctetsStream.Marshal(m_wSkillLevel);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwRoleID);
		cOctetsStream.UnMarshal(ref m_wSkillID);
		cOctetsStream.UnMarshal(ref m_wSkillLevel);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_SkillLevelUp{");
		cStringBuilder.Marshal("m_dwRoleID = ");
		cStringBuilder.Marshal(m_dwRoleID);
		cStringBuilder.Marshal(", m_wSkillID = ");
		cStringBuilder.Marshal(m_wSkillID);
		cStringBuilder.Marshal(", m_wSkillLevel = ");
		cStringBuilder.Marshal(m_wSkillLevel);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
