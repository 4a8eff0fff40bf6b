/*
 * Defines the team-related request and notice messages as CProtocol subclasses, each with a fixed
 * type number, a few public fields and the same set of overrides. A caller sets the public fields,
 * and Marshal writes them one by one into a COctetsStream. A fresh instance from CreateData is
 * rebuilt by UnMarshal, which must read the fields in exactly the order Marshal wrote them. Clone
 * uses that same write-then-read round trip to make an independent copy. Clear puts an instance
 * back to its constructor defaults, and MarshalString renders a Name{field = value, ...} text
 * form.
 */
using System;
using OBBENOR;
/// <summary>
/// Carries two UInt64 account IDs and no other data.
/// </summary>
public class PtcC2BReq_KickOutTeam : CProtocol
{
	/// <summary>
	/// The literal passed to base below repeats this value, and nothing ties the two together, so
	/// both must change together. Within this file each class uses a different type number.
	/// </summary>
	public const UInt32 PROTOCOL_TYPE = 1090;
	public UInt64 m_qwAccountID;
	public UInt64 m_qwKickOutAccountID;
	public PtcC2BReq_KickOutTeam():base( 1090 )
	{
		m_qwAccountID = 0;
		m_qwKickOutAccountID = 0;
	}
	public override string GetName() 
	{
		return "PtcC2BReq_KickOutTeam";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	/// <summary>
	/// Resets to the same zeros the constructor sets, so a reused instance keeps no IDs from an
	/// earlier message.
	/// </summary>
	public override void Clear() 
	{
		m_qwAccountID = 0;
		m_qwKickOutAccountID = 0;
	}
	/// <summary>
	/// Returns true for this type. Any reuse based on that answer depends on Clear resetting every
	/// field.
	/// </summary>
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2BReq_KickOutTeam();
	}
	/// <summary>
	/// Copies by a full round trip: this instance is written into a new stream, then a blank
	/// instance from CreateData reads it back. The copy therefore holds exactly the fields Marshal
	/// writes.
	/// </summary>
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		// The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream;
		// every Marshal and UnMarshal in this file makes the same cast.
		COctetsStream cos = (COctetsStream)os;
		// The layout is m_qwAccountID then m_qwKickOutAccountID, both UInt64. Because the two
		// types match, swapping the order on one side only would swap the IDs without any error.
		cos.Marshal( m_qwAccountID );
		cos.Marshal( m_qwKickOutAccountID );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.UnMarshal( ref m_qwAccountID );
		cos.UnMarshal( ref m_qwKickOutAccountID );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		// For IDs 5 and 9 the pieces joined are PtcC2BReq_KickOutTeam{m_qwAccountID = 5,
		// m_qwKickOutAccountID = 9}.
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2BReq_KickOutTeam{");
		csb.Marshal("m_qwAccountID = ");
		csb.Marshal(m_qwAccountID);
		csb.Marshal(", m_qwKickOutAccountID = ");
		csb.Marshal(m_qwKickOutAccountID);
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Single-field message: one UInt64 account ID under type 1079.
/// </summary>
public class PtcC2BReq_LeaveTeam : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 1079;
	public UInt64 m_qwAccountID;
	public PtcC2BReq_LeaveTeam():base( 1079 )
	{
		m_qwAccountID = 0;
	}
	public override string GetName() 
	{
		return "PtcC2BReq_LeaveTeam";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear() 
	{
		m_qwAccountID = 0;
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2BReq_LeaveTeam();
	}
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	/// <summary>
	/// Writes only the account ID, so the body is one UInt64 and Clone copies just that value.
	/// </summary>
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.Marshal( m_qwAccountID );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.UnMarshal( ref m_qwAccountID );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2BReq_LeaveTeam{");
		csb.Marshal("m_qwAccountID = ");
		csb.Marshal(m_qwAccountID);
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Carries an account ID and a ready flag.
/// </summary>
public class PtcC2BReq_ReadyMapCopyTeam : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 1087;
	public UInt64 m_qwAccountID;
	public bool m_bReady;
	public PtcC2BReq_ReadyMapCopyTeam():base( 1087 )
	{
		m_qwAccountID = 0;
		m_bReady = false;
	}
	public override string GetName() 
	{
		return "PtcC2BReq_ReadyMapCopyTeam";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	/// <summary>
	/// m_bReady goes back to false, the constructor's default, along with the ID.
	/// </summary>
	public override void Clear() 
	{
		m_qwAccountID = 0;
		m_bReady = false;
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2BReq_ReadyMapCopyTeam();
	}
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		// The order is UInt64 then bool. UnMarshal must read the ID first, or the flag would be
		// taken from the ID's bytes.
		cos.Marshal( m_qwAccountID );
		cos.Marshal( m_bReady );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.UnMarshal( ref m_qwAccountID );
		cos.UnMarshal( ref m_bReady );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2BReq_ReadyMapCopyTeam{");
		csb.Marshal("m_qwAccountID = ");
		csb.Marshal(m_qwAccountID);
		csb.Marshal(", m_bReady = ");
		csb.Marshal(m_bReady);
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// The payload is an account ID plus m_wQueueCfgID, a UInt16.
/// </summary>
public class PtcC2BReq_SelectTeamMapCopyMapID : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 1095;
	public UInt64 m_qwAccountID;
	public UInt16 m_wQueueCfgID;
	public PtcC2BReq_SelectTeamMapCopyMapID():base( 1095 )
	{
		m_qwAccountID = 0;
		m_wQueueCfgID = 0;
	}
	public override string GetName() 
	{
		return "PtcC2BReq_SelectTeamMapCopyMapID";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear() 
	{
		m_qwAccountID = 0;
		m_wQueueCfgID = 0;
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2BReq_SelectTeamMapCopyMapID();
	}
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		// The 16-bit field follows the 64-bit one. Changing m_wQueueCfgID's type would change the
		// bytes written here and read in UnMarshal, so both must change together.
		cos.Marshal( m_qwAccountID );
		cos.Marshal( m_wQueueCfgID );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.UnMarshal( ref m_qwAccountID );
		cos.UnMarshal( ref m_wQueueCfgID );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2BReq_SelectTeamMapCopyMapID{");
		csb.Marshal("m_qwAccountID = ");
		csb.Marshal(m_qwAccountID);
		csb.Marshal(", m_wQueueCfgID = ");
		csb.Marshal(m_wQueueCfgID);
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Carries a queue-match flag and an account ID.
/// </summary>
public class PtcC2BReq_StartMapCopyTeam : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 1086;
	public bool m_bByQueueMatch;
	public UInt64 m_qwAccountID;
	public PtcC2BReq_StartMapCopyTeam():base( 1086 )
	{
		m_bByQueueMatch = false;
		m_qwAccountID = 0;
	}
	public override string GetName() 
	{
		return "PtcC2BReq_StartMapCopyTeam";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear() 
	{
		m_bByQueueMatch = false;
		m_qwAccountID = 0;
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2BReq_StartMapCopyTeam();
	}
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		// Unlike the other messages here that carry an account ID and a second field, the bool is
		// written before the account ID. Marshal and UnMarshal must keep this order.
		cos.Marshal( m_bByQueueMatch );
		cos.Marshal( m_qwAccountID );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.UnMarshal( ref m_bByQueueMatch );
		cos.UnMarshal( ref m_qwAccountID );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2BReq_StartMapCopyTeam{");
		csb.Marshal("m_bByQueueMatch = ");
		csb.Marshal(m_bByQueueMatch);
		csb.Marshal(", m_qwAccountID = ");
		csb.Marshal(m_qwAccountID);
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Has no fields: the type number 1109 is the whole message.
/// </summary>
public class PtcC2GReq_BuyShenDiaoExtraRewardCount : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 1109;
	public PtcC2GReq_BuyShenDiaoExtraRewardCount():base( 1109 )
	{
	}
	public override string GetName() 
	{
		return "PtcC2GReq_BuyShenDiaoExtraRewardCount";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	/// <summary>
	/// Nothing to reset, since the class has no fields.
	/// </summary>
	public override void Clear() 
	{
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2GReq_BuyShenDiaoExtraRewardCount();
	}
	/// <summary>
	/// With no fields, the round trip writes nothing and returns a new empty instance.
	/// </summary>
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		// Writes nothing, but the cast still runs, so a non-COctetsStream argument fails here as
		// it does in the other messages.
		COctetsStream cos = (COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_BuyShenDiaoExtraRewardCount{");
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Carries only a UInt16 queue configuration ID.
/// </summary>
public class PtcC2GReq_CreateMapCopyTeam : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 1067;
	public UInt16 m_wQueueCfgID;
	public PtcC2GReq_CreateMapCopyTeam():base( 1067 )
	{
		m_wQueueCfgID = 0;
	}
	public override string GetName() 
	{
		return "PtcC2GReq_CreateMapCopyTeam";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	/// <summary>
	/// Zero is both the constructor default and the value after Clear.
	/// </summary>
	public override void Clear() 
	{
		m_wQueueCfgID = 0;
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2GReq_CreateMapCopyTeam();
	}
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.Marshal( m_wQueueCfgID );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.UnMarshal( ref m_wQueueCfgID );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_CreateMapCopyTeam{");
		csb.Marshal("m_wQueueCfgID = ");
		csb.Marshal(m_wQueueCfgID);
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Carries a queue configuration ID and a team ID.
/// </summary>
public class PtcC2GReq_JoinMapCopyTeam : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 1082;
	public UInt16 m_wQueueCfgID;
	public UInt32 m_dwTeamID;
	public PtcC2GReq_JoinMapCopyTeam():base( 1082 )
	{
		m_wQueueCfgID = 0;
		m_dwTeamID = 0;
	}
	public override string GetName() 
	{
		return "PtcC2GReq_JoinMapCopyTeam";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear() 
	{
		m_wQueueCfgID = 0;
		m_dwTeamID = 0;
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2GReq_JoinMapCopyTeam();
	}
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		// The layout is UInt16 m_wQueueCfgID then UInt32 m_dwTeamID. UnMarshal reads in the same
		// order, and the different widths mean a swap would misread both values.
		cos.Marshal( m_wQueueCfgID );
		cos.Marshal( m_dwTeamID );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.UnMarshal( ref m_wQueueCfgID );
		cos.UnMarshal( ref m_dwTeamID );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_JoinMapCopyTeam{");
		csb.Marshal("m_wQueueCfgID = ");
		csb.Marshal(m_wQueueCfgID);
		csb.Marshal(", m_dwTeamID = ");
		csb.Marshal(m_dwTeamID);
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Carries a variable-length list of hero IDs.
/// </summary>
public class PtcC2GReq_TeamMapCopyHero : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 1092;
	/// <summary>
	/// Created once in the constructor and never reassigned, so it is never null for the life of
	/// the instance.
	/// </summary>
	public System.Collections.Generic.List<UInt32> m_oVecHeroID;
	public PtcC2GReq_TeamMapCopyHero():base( 1092 )
	{
		m_oVecHeroID= new System.Collections.Generic.List<UInt32>();
	}
	public override string GetName() 
	{
		return "PtcC2GReq_TeamMapCopyHero";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	/// <summary>
	/// Empties the existing list rather than replacing it, so every reference to the same List
	/// object sees the change.
	/// </summary>
	public override void Clear() 
	{
		m_oVecHeroID.Clear();
	}
	/// <summary>
	/// This class does not override IsCanCache, unlike the others in this file, so CProtocol's
	/// answer applies.
	/// </summary>
	public override CData CreateData()
	{
		return new PtcC2GReq_TeamMapCopyHero();
	}
	public override CData Clone()
	{
		// The copy builds its own list in its constructor, and UnMarshal fills that list. The
		// clone and the source therefore never share a List object.
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		// Hands the whole list to the stream. How the element count is written is up to
		// COctetsStream.
		cos.Marshal( m_oVecHeroID );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		// The list is passed without ref, so the stream fills the existing List object; this
		// relies on the constructor having created it.
		cos.UnMarshal( m_oVecHeroID );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_TeamMapCopyHero{");
		csb.Marshal("m_oVecHeroID = ");
		csb.Marshal(m_oVecHeroID);
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Carries the inviter's role ID and an EInviteRes answer.
/// </summary>
public class PtcC2MNtf_AnswerInvite : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 254;
	public UInt64 m_qwInviterRoleID;
	/// <summary>
	/// Defaults to EINVITE_ACCEPT in both the constructor and Clear, so an answer that is never set
	/// reads as acceptance.
	/// </summary>
	public EInviteRes m_eResult;
	public PtcC2MNtf_AnswerInvite():base( 254 )
	{
		m_qwInviterRoleID = 0;
		m_eResult = EInviteRes.EINVITE_ACCEPT;
	}
	public override string GetName() 
	{
		return "PtcC2MNtf_AnswerInvite";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear() 
	{
		m_qwInviterRoleID = 0;
		m_eResult = EInviteRes.EINVITE_ACCEPT;
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2MNtf_AnswerInvite();
	}
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.Marshal( m_qwInviterRoleID );
		// The enum is written after the role ID. UnMarshal reads them in the same order.
		cos.Marshal( m_eResult );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.UnMarshal( ref m_qwInviterRoleID );
		cos.UnMarshal( ref m_eResult );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2MNtf_AnswerInvite{");
		csb.Marshal("m_qwInviterRoleID = ");
		csb.Marshal(m_qwInviterRoleID);
		csb.Marshal(", m_eResult = ");
		// ToString prints the member name, such as EINVITE_ACCEPT. A value not defined in
		// EInviteRes prints as its number.
		csb.Marshal(m_eResult.ToString());
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Carries a single UInt64 role ID.
/// </summary>
public class PtcC2MReq_AcceptApply : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 522;
	public UInt64 m_qwRoleID;
	public PtcC2MReq_AcceptApply():base( 522 )
	{
		m_qwRoleID = 0;
	}
	public override string GetName() 
	{
		return "PtcC2MReq_AcceptApply";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear() 
	{
		m_qwRoleID = 0;
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2MReq_AcceptApply();
	}
	/// <summary>
	/// Like the other Clone overrides, the copy holds exactly the one field Marshal writes.
	/// </summary>
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		// The body is one UInt64, the role ID.
		cos.Marshal( m_qwRoleID );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.UnMarshal( ref m_qwRoleID );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2MReq_AcceptApply{");
		csb.Marshal("m_qwRoleID = ");
		csb.Marshal(m_qwRoleID);
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Same shape as PtcC2MReq_AcceptApply, with one UInt64 role ID, but under type 246.
/// </summary>
public class PtcC2MReq_ChangeTeamLeader : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 246;
	public UInt64 m_qwRoleID;
	public PtcC2MReq_ChangeTeamLeader():base( 246 )
	{
		m_qwRoleID = 0;
	}
	public override string GetName() 
	{
		return "PtcC2MReq_ChangeTeamLeader";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	/// <summary>
	/// Resets the role ID to zero, matching the constructor.
	/// </summary>
	public override void Clear() 
	{
		m_qwRoleID = 0;
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2MReq_ChangeTeamLeader();
	}
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		// Writes only m_qwRoleID, so UnMarshal must read exactly one UInt64.
		cos.Marshal( m_qwRoleID );
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		cos.UnMarshal( ref m_qwRoleID );
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2MReq_ChangeTeamLeader{");
		csb.Marshal("m_qwRoleID = ");
		csb.Marshal(m_qwRoleID);
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Has no fields: type 248 alone is the message.
/// </summary>
public class PtcC2MReq_GetApplyList : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 248;
	public PtcC2MReq_GetApplyList():base( 248 )
	{
	}
	public override string GetName() 
	{
		return "PtcC2MReq_GetApplyList";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear() 
	{
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2MReq_GetApplyList();
	}
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	/// <summary>
	/// Writes nothing, so the encoded body is empty.
	/// </summary>
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		// Output is just PtcC2MReq_GetApplyList{}, since there are no fields.
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2MReq_GetApplyList{");
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Has no fields: type 247 alone is the message.
/// </summary>
public class PtcC2MReq_GetTeamSetting : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = 247;
	public PtcC2MReq_GetTeamSetting():base( 247 )
	{
	}
	public override string GetName() 
	{
		return "PtcC2MReq_GetTeamSetting";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear() 
	{
	}
	public override bool IsCanCache() 
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2MReq_GetTeamSetting();
	}
	/// <summary>
	/// With nothing to write, Clone returns a fresh empty instance.
	/// </summary>
	public override CData Clone()
	{
		var os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		return os;
	}
	/// <summary>
	/// Reads nothing. The cast still fails for a non-COctetsStream argument.
	/// </summary>
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream cos = (COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		// Output is just PtcC2MReq_GetTeamSetting{}, since there are no fields.
		var csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2MReq_GetTeamSetting{");
		csb.Marshal("}");
		return sb;
	}
}
