/*
 * Defines network message payloads: the CProtocol classes each pass a fixed numeric type to the
 * base constructor, and the CData classes hold request arguments and results. Every class writes
 * its fields to a COctetsStream in Marshal and reads them back in the same order in UnMarshal, so
 * that field sequence is the wire layout. Clone reuses that pair: it marshals the instance into a
 * new stream and unmarshals into a fresh object from CreateData. Clear returns fields to the
 * constructor defaults, and MarshalString renders a readable "Name{field = value}" text.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Two-field message with type 226, carrying an account ID and a boolean accept flag.
/// </summary>
public class PtcC2MAck_FriendApplication : CProtocol
{
	/// <summary>
	/// Same value as the literal passed to base in the constructor, so the two must be changed
	/// together.
	/// </summary>
	public const uint PROTOCOL_TYPE = 226;

	public ulong m_qwAccountID;
	public bool m_bAccept;

	public PtcC2MAck_FriendApplication()
		: base(226u)
	{
		m_qwAccountID = 0uL;
		m_bAccept = false;
	}

	/// <summary>
	/// Hard-coded literal rather than derived from the type, so renaming the class leaves this
	/// string and the MarshalString prefix unchanged.
	/// </summary>
	public override string GetName()
	{
		return "PtcC2MAck_FriendApplication";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Restores exactly the constructor defaults, 0 and false, so a cleared instance marshals the
	/// same as a newly built one.
	/// </summary>
	public override void Clear()
	{
		m_qwAccountID = 0uL;
		m_bAccept = false;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MAck_FriendApplication();
	}

	/// <summary>
	/// Deep copy by round trip: the copy holds only what Marshal wrote and UnMarshal read back, so
	/// a field left out of either method would come back at its constructor default instead of its
	/// current value.
	/// </summary>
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
		// The cast throws InvalidCastException when given any other IOctetsStream implementation.
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Account ID is written before the flag and UnMarshal reads them in this same order;
		// reordering one side alone would pair the values with the wrong fields.
		cOctetsStream.Marshal(m_qwAccountID);
		cOctetsStream.Marshal(m_bAccept);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwAccountID);
		cOctetsStream.UnMarshal(ref m_bAccept);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		// Output is shaped like PtcC2MAck_FriendApplication{m_qwAccountID = <id>, m_bAccept =
		// <flag>}, with the separators written as separate literals.
		cStringBuilder.Marshal("PtcC2MAck_FriendApplication{");
		cStringBuilder.Marshal("m_qwAccountID = ");
		cStringBuilder.Marshal(m_qwAccountID);
		cStringBuilder.Marshal(", m_bAccept = ");
		cStringBuilder.Marshal(m_bAccept);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Single-field message with type 228 carrying only an account ID; its methods follow the same
/// pattern as the class above.
/// </summary>
public class PtcC2MReq_AddAccountToBlackList : CProtocol
{
	/// <summary>
	/// Type numbers in this file are not in declaration order (228 here, then 230, 229 and 227), so
	/// look messages up by this constant rather than by position.
	/// </summary>
	public const uint PROTOCOL_TYPE = 228;

	public ulong m_qwAccountID;

	public PtcC2MReq_AddAccountToBlackList()
		: base(228u)
	{
		m_qwAccountID = 0uL;
	}

	public override string GetName()
	{
		return "PtcC2MReq_AddAccountToBlackList";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_AddAccountToBlackList();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwAccountID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwAccountID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2MReq_AddAccountToBlackList{");
		cStringBuilder.Marshal("m_qwAccountID = ");
		cStringBuilder.Marshal(m_qwAccountID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Single account ID message with type 230, laid out like the 228 message.
/// </summary>
public class PtcC2MReq_ApplyForFriend : CProtocol
{
	public const uint PROTOCOL_TYPE = 230;

	public ulong m_qwAccountID;

	public PtcC2MReq_ApplyForFriend()
		: base(230u)
	{
		m_qwAccountID = 0uL;
	}

	public override string GetName()
	{
		return "PtcC2MReq_ApplyForFriend";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_ApplyForFriend();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwAccountID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwAccountID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2MReq_ApplyForFriend{");
		cStringBuilder.Marshal("m_qwAccountID = ");
		cStringBuilder.Marshal(m_qwAccountID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Single account ID message with type 229; its wire body is identical to the other one-ID
/// messages, so only the type number tells them apart.
/// </summary>
public class PtcC2MReq_RemoveAccountFromBlackList : CProtocol
{
	public const uint PROTOCOL_TYPE = 229;

	public ulong m_qwAccountID;

	public PtcC2MReq_RemoveAccountFromBlackList()
		: base(229u)
	{
		m_qwAccountID = 0uL;
	}

	public override string GetName()
	{
		return "PtcC2MReq_RemoveAccountFromBlackList";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_RemoveAccountFromBlackList();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwAccountID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwAccountID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2MReq_RemoveAccountFromBlackList{");
		cStringBuilder.Marshal("m_qwAccountID = ");
		cStringBuilder.Marshal(m_qwAccountID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Single account ID message with type 227, same layout as the other one-ID messages.
/// </summary>
public class PtcC2MReq_RemoveFriend : CProtocol
{
	public const uint PROTOCOL_TYPE = 227;

	public ulong m_qwAccountID;

	public PtcC2MReq_RemoveFriend()
		: base(227u)
	{
		m_qwAccountID = 0uL;
	}

	public override string GetName()
	{
		return "PtcC2MReq_RemoveFriend";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_RemoveFriend();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwAccountID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwAccountID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2MReq_RemoveFriend{");
		cStringBuilder.Marshal("m_qwAccountID = ");
		cStringBuilder.Marshal(m_qwAccountID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Type 308 message that names the target by a string instead of a numeric account ID.
/// </summary>
public class PtcC2MReq_ApplyForFriendByName : CProtocol
{
	public const uint PROTOCOL_TYPE = 308;

	public string m_strAccountName;

	public PtcC2MReq_ApplyForFriendByName()
		: base(308u)
	{
		// Starts from an empty string rather than null, and Clear restores the same value, so
		// neither construction nor Clear hands Marshal a null.
		m_strAccountName = "";
	}

	public override string GetName()
	{
		return "PtcC2MReq_ApplyForFriendByName";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_strAccountName = "";
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_ApplyForFriendByName();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_strAccountName);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_strAccountName);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2MReq_ApplyForFriendByName{");
		cStringBuilder.Marshal("m_strAccountName = ");
		cStringBuilder.Marshal(m_strAccountName);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Type 815 message with no fields, so its body is empty and only the type number carries meaning.
/// </summary>
public class PtcC2MReq_CancelInviteFight : CProtocol
{
	public const uint PROTOCOL_TYPE = 815;

	public PtcC2MReq_CancelInviteFight()
		: base(815u)
	{
	}

	public override string GetName()
	{
		return "PtcC2MReq_CancelInviteFight";
	}

	public override ushort GetProfileLevel()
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
		return new PtcC2MReq_CancelInviteFight();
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
		// The discarded cast still checks the stream type and throws InvalidCastException for
		// other implementations, like the other Marshal methods; nothing is written.
		_ = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		_ = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2MReq_CancelInviteFight{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Argument payload built on CData, so it has no type number, GetName or profile and cache
/// overrides; it carries one target ID.
/// </summary>
public class InviteFightArg : CData
{
	public ulong m_qwTargetID;

	public InviteFightArg()
	{
		m_qwTargetID = 0uL;
	}

	public override void Clear()
	{
		m_qwTargetID = 0uL;
	}

	public override CData CreateData()
	{
		return new InviteFightArg();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwTargetID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwTargetID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("InviteFightArg{");
		cStringBuilder.Marshal("m_qwTargetID = ");
		cStringBuilder.Marshal(m_qwTargetID);
		cStringBuilder.Marshal("}");
		// Returns the cast builder, which is the same object that was passed in as sb.
		return cStringBuilder;
	}
}

/// <summary>
/// Result payload pairing a return code with a numeric m_dwCD value.
/// </summary>
public class InviteFightRes : CData
{
	public ECliRetCode m_eResult;

	public uint m_dwCD;

	public InviteFightRes()
	{
		// A new or cleared result reads as ECRC_SUCCESS with m_dwCD 0, so a default instance
		// cannot be told apart from a real success by m_eResult alone.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCD = 0u;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCD = 0u;
	}

	public override CData CreateData()
	{
		return new InviteFightRes();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Result code goes first, then m_dwCD; UnMarshal mirrors this order and any change must be
		// made on both sides.
		cOctetsStream.Marshal(m_eResult);
		cOctetsStream.Marshal(m_dwCD);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eResult);
		cOctetsStream.UnMarshal(ref m_dwCD);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("InviteFightRes{");
		cStringBuilder.Marshal("m_eResult = ");
		// The text form uses the enum's name via ToString, while the binary form marshals the enum
		// value directly.
		cStringBuilder.Marshal(m_eResult.ToString());
		cStringBuilder.Marshal(", m_dwCD = ");
		cStringBuilder.Marshal(m_dwCD);
		cStringBuilder.Marshal("}");
		return cStringBuilder;
	}
}

/// <summary>
/// Result payload wrapping a list of ClientStranger entries.
/// </summary>
public class GetStrangerListRes : CData
{
	public List<ClientStranger> m_oStrangerList;

	public GetStrangerListRes()
	{
		// Allocated once here; Clear empties this list rather than replacing it, so the field
		// stays non-null after construction and after Clear.
		m_oStrangerList = new List<ClientStranger>();
	}

	public override void Clear()
	{
		m_oStrangerList.Clear();
	}

	public override CData CreateData()
	{
		return new GetStrangerListRes();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_oStrangerList);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Passes the existing list instance instead of a ref, so reading relies on m_oStrangerList
		// already being allocated; in Clone the target comes from CreateData and so starts with
		// the empty list from its constructor.
		cOctetsStream.UnMarshal(m_oStrangerList);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("GetStrangerListRes{");
		cStringBuilder.Marshal("m_oStrangerList = ");
		// The whole list goes to the builder in one call, so how each element is formatted is
		// decided by CStringBuilder.
		cStringBuilder.Marshal(m_oStrangerList);
		cStringBuilder.Marshal("}");
		return cStringBuilder;
	}
}
