/*
 * Handles a server notice about one guild war hero, identified by the single wire field
 * m_dwRoleID. Processing counts one more revive for that role in the account's revive-count map.
 * It then drops the role's entries from the HP and hero-attribute maps of the same hero list. All
 * three maps are keyed by the role ID.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcG2CNtf_ReviveGuildWarHeroOutside : CProtocol
{
	public const uint PROTOCOL_TYPE = 1014u;

	public uint m_dwRoleID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = pNetworkCallBack as GameCore.CCore;
		SortedDictionary<uint, ushort> reviveCount = cCore.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oReviveCount;
		// A role with no entry is added with a count of 1 rather than incremented, so the counts
		// go absent → 1 on the first notice and then 1 → 2 on the next.
		if (reviveCount.ContainsKey(m_dwRoleID))
		{
			// The ushort cast keeps the sum in 0..65535, so an increment from 65535 wraps back to
			// 0.
			reviveCount[m_dwRoleID] = (ushort)(reviveCount[m_dwRoleID] + 1);
		}
		else
		{
			reviveCount.Add(m_dwRoleID, 1);
		}
		// HP and attributes are removed after the count is updated, so the role keeps its revive
		// count while its stored HP and attribute entries are discarded.
		cCore.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oHP.Remove(m_dwRoleID);
		cCore.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oHeroAttributes.Remove(m_dwRoleID);
	}

	public PtcG2CNtf_ReviveGuildWarHeroOutside()
		: base(1014u)
	{
		m_dwRoleID = 0u;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_ReviveGuildWarHeroOutside";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_dwRoleID = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_ReviveGuildWarHeroOutside();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = os as COctetsStream;
		cOctetsStream.Marshal(m_dwRoleID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = os as COctetsStream;
		cOctetsStream.UnMarshal(ref m_dwRoleID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = sb as CStringBuilder;
		cStringBuilder.Marshal("PtcG2CNtf_ReviveGuildWarHeroOutside{");
		cStringBuilder.Marshal("m_dwRoleID = ");
		cStringBuilder.Marshal(m_dwRoleID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
