/*
 * Carries a server notice that replaces one hero's skill levels, chosen by role ID. Process looks
 * the hero up through the core singleton rather than through the callback argument. It drops the
 * notice when no hero matches. On the wire the role ID comes first and the skill list second, and
 * Marshal, UnMarshal and MarshalString all keep that order.
 */
using GameCore;
using System.Collections.Generic;

public class PtcG2CNtf_UpdateSkillLevel : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 162; //协议类型 
	/// <summary>
	/// Chooses the hero whose skill list is replaced; Clear resets it to 0.
	/// </summary>
	public uint m_dwRoleID = 0;
	public List<SkillInfo> m_oSkillLevel = new List<SkillInfo>();

	#region implemented abstract members of OBBENOR.CProtocol

	public override void Process (OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// Unlike the other notices in this group, this one does not cast pNetworkCallBack, so it
		// gets the account through CSingletonCore.
		HeroInfo a_Hero = CSingletonCore.Instance ().Core.GetAccount ().GetSingleHero (this.m_dwRoleID);
		// If no hero has this role ID, the notice is dropped and nothing is stored.
		if (a_Hero == null)
			return;
		// The hero now holds a reference to this packet's list object rather than a copy of its
		// entries, and it replaces whatever list the hero held before.
		a_Hero.m_oSkillLevel = this.m_oSkillLevel;
	}

	#endregion

	public PtcG2CNtf_UpdateSkillLevel () : base (PROTOCOL_TYPE)
	{
	}

	public override string GetName ()
	{
		return "PtcG2CNtf_UpdateSkillLevel";
	}

	public override ushort GetProfileLevel ()
	{
		return 0;
	}

	public override void Clear ()
	{
		this.m_dwRoleID = (uint)0;
		this.m_oSkillLevel.Clear ();
	}

	public override OBBENOR.CData CreateData ()
	{
		return new PtcG2CNtf_UpdateSkillLevel ();
	}

	public override OBBENOR.CData Clone ()
	{
		COctetsStream a_Stream = new COctetsStream ();
		OBBENOR.CData clone = this.CreateData ();
		((OBBENOR.IOctetsStream)a_Stream).Marshal (this);
		((OBBENOR.IOctetsStream)a_Stream).UnMarshal (clone);
		return clone;
	}

	#region 序列号

	public override OBBENOR.IOctetsStream Marshal (OBBENOR.IOctetsStream os)
	{
		COctetsStream mos = (COctetsStream)os;
		((OBBENOR.IOctetsStream)mos).Marshal (this.m_dwRoleID);
		// The role ID is written before the list, and UnMarshal reads them in the same order;
		// swapping either side would misread every field after the first.
		mos.Marshal (this.m_oSkillLevel);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal (OBBENOR.IOctetsStream os)
	{
		COctetsStream mos = (COctetsStream)os;
		((OBBENOR.IOctetsStream)mos).UnMarshal (ref this.m_dwRoleID);
		mos.UnMarshal (this.m_oSkillLevel);
		return os;
	}

	#endregion

	public override OBBENOR.IStringBuilder MarshalString (OBBENOR.IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;
		((OBBENOR.IStringBuilder)csb).Marshal ("PtcG2CNtf_UpdateSkillLevel{");
		((OBBENOR.IStringBuilder)csb).Marshal ("m_dwRoleID = "); ((OBBENOR.IStringBuilder)csb).Marshal (this.m_dwRoleID); ((OBBENOR.IStringBuilder)csb).Marshal (", ");
		((OBBENOR.IStringBuilder)csb).Marshal ("m_oSkillLevel = ");
		csb.Marshal (this.m_oSkillLevel);
		((OBBENOR.IStringBuilder)csb).Marshal ("}");
		return sb;
	}
}
