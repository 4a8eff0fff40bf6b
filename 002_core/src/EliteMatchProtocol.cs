/*
 * Defines message and configuration records for an elite match feature, each of which can write
 * itself to a byte stream, read itself back, reset itself, deep-copy itself and print itself as
 * text. Each class derives from OBBENOR.CData and overrides the same six members: Clear,
 * CreateData, Clone, Marshal, UnMarshal and MarshalString. Marshal writes the fields in one fixed
 * order, and UnMarshal must read them back in that same order. Clone copies an object by writing
 * it to a new COctetsStream and reading the bytes into a blank instance from CreateData. Records
 * nest through CData fields and through lists and sorted dictionaries, so writing a parent also
 * writes its children.
 */
using System.Collections.Generic;

/// <summary>
/// 获取段位详情请求
/// </summary>
public class DivisionInfoArg : global::OBBENOR.CData
{
	/// <summary>
	/// The only field this request carries: an unsigned 16-bit value in the range 0 to 65535, which
	/// is 0 until it is set.
	/// </summary>
	public ushort m_wID;

	/// <summary>
	/// construct
	/// </summary>
	public DivisionInfoArg()
	{
		m_wID = 0;
	}

	/// <summary>
	/// Resets the field to its constructor value so a pooled or reused instance starts empty.
	/// </summary>
	public override void Clear()
	{
		m_wID = 0;
	}

	/// <summary>
	/// Factory that Clone uses to get a blank instance of this exact type. A subclass that does not
	/// override it would be cloned as a plain DivisionInfoArg.
	/// </summary>
	public override global::OBBENOR.CData CreateData()
	{
		return new DivisionInfoArg();
	}

	public override global::OBBENOR.CData Clone()
	{
		// Deep copy by serialization round trip. The fields are written to a fresh stream and then
		// read into the new instance, so the copy shares no state with the original.
		COctetsStream os = new COctetsStream();
		global::OBBENOR.CData clone = this.CreateData();

		((global::OBBENOR.IOctetsStream)os).Marshal((global::OBBENOR.CData)this);
		((global::OBBENOR.IOctetsStream)os).UnMarshal(clone);

		return clone;
	}

	public override global::OBBENOR.IOctetsStream Marshal(global::OBBENOR.IOctetsStream os)
	{
		// The cast requires the concrete COctetsStream. Passing any other IOctetsStream
		// implementation throws InvalidCastException before anything is written.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_wID);

		// Returns the same stream it was given, so calls can be chained.
		return os;
	}

	public override global::OBBENOR.IOctetsStream UnMarshal(global::OBBENOR.IOctetsStream os)
	{
		// Reads the single field in the order Marshal wrote it. Adding a field means adding it at
		// the same position in both methods.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_wID);

		return os;
	}

	public override global::OBBENOR.IStringBuilder MarshalString(global::OBBENOR.IStringBuilder sb)
	{
		// Appends the pieces "DivisionInfoArg{", "m_wID = ", the value and "}" in that order. For
		// example, m_wID 7 gives the type name, the label, then 7, then a closing brace.
		CStringBuilder stream = (CStringBuilder)sb;

		((global::OBBENOR.IStringBuilder)stream).Marshal("DivisionInfoArg{");
		((global::OBBENOR.IStringBuilder)stream).Marshal("m_wID = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_wID);
		((global::OBBENOR.IStringBuilder)stream).Marshal("}");

		return sb;
	}
}

/// <summary>
/// 获取段位详情返回
/// </summary>
public class DivisionInfoRes : global::OBBENOR.CData
{
	/// <summary>
	/// The nested division record is created once in the constructor. UnMarshal and Clear both work
	/// on this same instance, so it must not be null when either is called.
	/// </summary>
	public EliteMatchDivisionInfo m_oinfo;

	/// <summary>
	/// construct
	/// </summary>
	public DivisionInfoRes()
	{
		m_oinfo = new EliteMatchDivisionInfo();
	}

	public override void Clear()
	{
		// Delegates to the nested record's own Clear and keeps the same nested instance instead of
		// replacing it.
		m_oinfo.Clear();
	}

	public override global::OBBENOR.CData CreateData()
	{
		return new DivisionInfoRes();
	}

	public override global::OBBENOR.CData Clone()
	{
		// The clone's constructor gives it its own nested record, and UnMarshal fills that record,
		// so the copy does not share the nested object with the original.
		COctetsStream os = new COctetsStream();
		global::OBBENOR.CData clone = this.CreateData();

		((global::OBBENOR.IOctetsStream)os).Marshal((global::OBBENOR.CData)this);
		((global::OBBENOR.IOctetsStream)os).UnMarshal(clone);

		return clone;
	}

	public override global::OBBENOR.IOctetsStream Marshal(global::OBBENOR.IOctetsStream os)
	{
		// Writes nothing of its own. The nested record is passed to the stream's CData overload,
		// so its bytes depend on that record's Marshal.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).Marshal((global::OBBENOR.CData)this.m_oinfo);

		return os;
	}

	public override global::OBBENOR.IOctetsStream UnMarshal(global::OBBENOR.IOctetsStream os)
	{
		// Fills the existing nested record in place from the stream rather than creating a new
		// one.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).UnMarshal((global::OBBENOR.CData)this.m_oinfo);

		return os;
	}

	public override global::OBBENOR.IStringBuilder MarshalString(global::OBBENOR.IStringBuilder sb)
	{
		// Prints the nested record inside this record's braces, so the output is a nested text
		// form of the whole response.
		CStringBuilder stream = (CStringBuilder)sb;

		((global::OBBENOR.IStringBuilder)stream).Marshal("DivisionInfoRes{");
		((global::OBBENOR.IStringBuilder)stream).Marshal("m_oinfo = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal((global::OBBENOR.CData)this.m_oinfo);
		((global::OBBENOR.IStringBuilder)stream).Marshal("}");

		return sb;
	}
}

/// <summary>
/// Config2EliteMatch
/// </summary>
public class DivisionRewardCfg : global::OBBENOR.CData
{
	/// <summary>
	/// Unsigned 16-bit identifier written before the reward map. UnMarshal depends on that order.
	/// </summary>
	public ushort m_wDivisionID;
	/// <summary>
	/// A SortedDictionary keyed by int. Enumerating it always yields ascending keys, so it holds at
	/// most one reward entry per key, and the entry order does not depend on the order they were
	/// inserted. For example, entries added under keys 3 and then 1 enumerate as 1, 3.
	/// </summary>
	public SortedDictionary<int, EliteMatchMailCfg> m_oReward;

	/// <summary>
	/// construct
	/// </summary>
	public DivisionRewardCfg()
	{
		m_wDivisionID = 0;
		// The dictionary is created once here and never reassigned by the code shown. Clear and
		// UnMarshal both act on this one instance.
		m_oReward = new SortedDictionary<int, EliteMatchMailCfg>();
	}

	public override void Clear()
	{
		m_wDivisionID = 0;
		// Empties the dictionary in place. Any other code holding a reference to m_oReward sees it
		// emptied too.
		m_oReward.Clear();
	}

	public override global::OBBENOR.CData CreateData()
	{
		return new DivisionRewardCfg();
	}

	public override global::OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		global::OBBENOR.CData clone = this.CreateData();

		((global::OBBENOR.IOctetsStream)os).Marshal((global::OBBENOR.CData)this);
		((global::OBBENOR.IOctetsStream)os).UnMarshal(clone);

		return clone;
	}

	public override global::OBBENOR.IOctetsStream Marshal(global::OBBENOR.IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_wDivisionID);
		// The collection overload is called on the concrete COctetsStream, not through the
		// IOctetsStream interface cast used for the scalar field above.
		stream.Marshal(this.m_oReward);

		return os;
	}

	public override global::OBBENOR.IOctetsStream UnMarshal(global::OBBENOR.IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_wDivisionID);
		// Reads into the existing dictionary instance rather than assigning a new one.
		stream.UnMarshal(this.m_oReward);

		return os;
	}

	public override global::OBBENOR.IStringBuilder MarshalString(global::OBBENOR.IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;

		((global::OBBENOR.IStringBuilder)stream).Marshal("DivisionRewardCfg{");
		((global::OBBENOR.IStringBuilder)stream).Marshal("m_wDivisionID = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_wDivisionID);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_oReward = ");
		// The collection's text form comes from the CStringBuilder overload, called without the
		// interface cast.
		stream.Marshal(this.m_oReward);
		((global::OBBENOR.IStringBuilder)stream).Marshal("}");

		return sb;
	}
}

/// <summary>
/// Buff信息
/// </summary>
public class EliteBuff : global::OBBENOR.CData
{
	/// <summary>
	/// Three fields, written in this order: two unsigned 16-bit values and then one unsigned 32-bit
	/// value.
	/// </summary>
	public ushort m_wID;
	public ushort m_wSupport;
	public uint m_dwDropID;

	/// <summary>
	/// construct
	/// </summary>
	public EliteBuff()
	{
		m_wID = 0;
		m_wSupport = 0;
		m_dwDropID = 0;
	}

	/// <summary>
	/// Returns all three fields to 0, which is the same state the constructor leaves them in.
	/// </summary>
	public override void Clear()
	{
		m_wID = 0;
		m_wSupport = 0;
		m_dwDropID = 0;
	}

	public override global::OBBENOR.CData CreateData()
	{
		return new EliteBuff();
	}

	public override global::OBBENOR.CData Clone()
	{
		// Copies by writing all three fields to a fresh stream and reading them back into a new
		// EliteBuff.
		COctetsStream os = new COctetsStream();
		global::OBBENOR.CData clone = this.CreateData();

		((global::OBBENOR.IOctetsStream)os).Marshal((global::OBBENOR.CData)this);
		((global::OBBENOR.IOctetsStream)os).UnMarshal(clone);

		return clone;
	}

	public override global::OBBENOR.IOctetsStream Marshal(global::OBBENOR.IOctetsStream os)
	{
		// The write order is m_wID, m_wSupport, m_dwDropID. UnMarshal reads in this exact order,
		// and swapping two lines in only one method would mix up the fields.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_wID);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_wSupport);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwDropID);

		return os;
	}

	public override global::OBBENOR.IOctetsStream UnMarshal(global::OBBENOR.IOctetsStream os)
	{
		// Mirrors Marshal field for field. The 16-bit and 32-bit reads must line up with the
		// widths that were written.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_wID);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_wSupport);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwDropID);

		return os;
	}

	public override global::OBBENOR.IStringBuilder MarshalString(global::OBBENOR.IStringBuilder sb)
	{
		// Writes the fields comma-separated in declaration order, between "EliteBuff{" and "}".
		CStringBuilder stream = (CStringBuilder)sb;

		((global::OBBENOR.IStringBuilder)stream).Marshal("EliteBuff{");
		((global::OBBENOR.IStringBuilder)stream).Marshal("m_wID = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_wID);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_wSupport = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_wSupport);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwDropID = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwDropID);
		((global::OBBENOR.IStringBuilder)stream).Marshal("}");

		return sb;
	}
}

/// <summary>
/// Config2EliteMatch
/// </summary>
public class EliteMatchCfg : global::OBBENOR.CData
{
	/// <summary>
	/// The first value written and read. Everything after it in the byte layout depends on its
	/// position.
	/// </summary>
	public uint m_dwEnable;
	/// <summary>
	/// Four maps from a byte key in the range 0 to 255 to a string, written right after m_dwEnable.
	/// Because they are SortedDictionary, enumerating them lists keys in ascending order, and each
	/// key appears at most once per map.
	/// </summary>
	public SortedDictionary<byte, string> m_oRegisterOpen;
	public SortedDictionary<byte, string> m_oRegisterClose;
	public SortedDictionary<byte, string> m_oDivisionOpen;
	public SortedDictionary<byte, string> m_oMatchOpen;
	/// <summary>
	/// Scalar settings follow the four maps. The ushort fields hold 0 to 65535 and the uint fields
	/// hold 0 to 4294967295.
	/// </summary>
	public ushort m_wMapID;
	public uint m_dwRedTeamID;
	public uint m_dwBlueTeamID;
	public ushort m_wPayRespectLimit;
	public uint m_dwPayRespectReward;
	public uint m_dwGameSeconds;
	public uint m_dwGameBreakSeconds;
	public uint m_dwTitleCD;
	public ushort m_wRewardLevel;
	/// <summary>
	/// Two min/max pairs. The code here does not check that the minimum is no greater than the
	/// maximum, so that rule is up to whoever supplies the values.
	/// </summary>
	public uint m_dwFakeFollowMinSeconds;
	public uint m_dwFakeFollowMaxSeconds;
	public uint m_dwFakeFollowMinNumber;
	public uint m_dwFakeFollowMaxNumber;
	/// <summary>
	/// Six strings, written last in the byte layout in the declared order.
	/// </summary>
	public string m_strUnqualifiedMailTitle;
	public string m_strUnqualifiedMailTemplate;
	public string m_strUnqualifiedMailSender;
	public string m_strMatchStartMailTitle;
	public string m_strMatchStartMailTemplate;
	public string m_strMatchStartMailSender;

	/// <summary>
	/// construct
	/// </summary>
	public EliteMatchCfg()
	{
		// Sets every field to its default and creates the four maps once. Clear later resets to
		// exactly these values without allocating new maps.
		m_dwEnable = 0;
		m_oRegisterOpen = new SortedDictionary<byte, string>();
		m_oRegisterClose = new SortedDictionary<byte, string>();
		m_oDivisionOpen = new SortedDictionary<byte, string>();
		m_oMatchOpen = new SortedDictionary<byte, string>();
		m_wMapID = 0;
		m_dwRedTeamID = 0;
		m_dwBlueTeamID = 0;
		m_wPayRespectLimit = 0;
		m_dwPayRespectReward = 0;
		m_dwGameSeconds = 0;
		m_dwGameBreakSeconds = 0;
		m_dwTitleCD = 0;
		m_wRewardLevel = 0;
		m_dwFakeFollowMinSeconds = 0;
		m_dwFakeFollowMaxSeconds = 0;
		m_dwFakeFollowMinNumber = 0;
		m_dwFakeFollowMaxNumber = 0;
		m_strUnqualifiedMailTitle = "";
		m_strUnqualifiedMailTemplate = "";
		m_strUnqualifiedMailSender = "";
		m_strMatchStartMailTitle = "";
		m_strMatchStartMailTemplate = "";
		m_strMatchStartMailSender = "";
	}

	/// <summary>
	/// Must stay in step with the constructor. A field added to the class has to be reset here, and
	/// also written and read in Marshal and UnMarshal and printed in MarshalString.
	/// </summary>
	public override void Clear()
	{
		m_dwEnable = 0;
		m_oRegisterOpen.Clear();
		m_oRegisterClose.Clear();
		m_oDivisionOpen.Clear();
		m_oMatchOpen.Clear();
		m_wMapID = 0;
		m_dwRedTeamID = 0;
		m_dwBlueTeamID = 0;
		m_wPayRespectLimit = 0;
		m_dwPayRespectReward = 0;
		m_dwGameSeconds = 0;
		m_dwGameBreakSeconds = 0;
		m_dwTitleCD = 0;
		m_wRewardLevel = 0;
		m_dwFakeFollowMinSeconds = 0;
		m_dwFakeFollowMaxSeconds = 0;
		m_dwFakeFollowMinNumber = 0;
		m_dwFakeFollowMaxNumber = 0;
		m_strUnqualifiedMailTitle = "";
		m_strUnqualifiedMailTemplate = "";
		m_strUnqualifiedMailSender = "";
		m_strMatchStartMailTitle = "";
		m_strMatchStartMailTemplate = "";
		m_strMatchStartMailSender = "";
	}

	public override global::OBBENOR.CData CreateData()
	{
		return new EliteMatchCfg();
	}

	public override global::OBBENOR.CData Clone()
	{
		// Deep copy through serialization. The clone gets its own four maps, filled from the
		// bytes, so editing the clone's maps does not touch the original's.
		COctetsStream os = new COctetsStream();
		global::OBBENOR.CData clone = this.CreateData();

		((global::OBBENOR.IOctetsStream)os).Marshal((global::OBBENOR.CData)this);
		((global::OBBENOR.IOctetsStream)os).UnMarshal(clone);

		return clone;
	}

	public override global::OBBENOR.IOctetsStream Marshal(global::OBBENOR.IOctetsStream os)
	{
		// Layout: one uint, the four maps through the concrete stream's collection overload,
		// thirteen scalars, then the six strings, in the order the lines appear.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwEnable);
		stream.Marshal(this.m_oRegisterOpen);
		stream.Marshal(this.m_oRegisterClose);
		stream.Marshal(this.m_oDivisionOpen);
		stream.Marshal(this.m_oMatchOpen);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_wMapID);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwRedTeamID);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwBlueTeamID);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_wPayRespectLimit);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwPayRespectReward);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwGameSeconds);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwGameBreakSeconds);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwTitleCD);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_wRewardLevel);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwFakeFollowMinSeconds);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwFakeFollowMaxSeconds);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwFakeFollowMinNumber);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwFakeFollowMaxNumber);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_strUnqualifiedMailTitle);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_strUnqualifiedMailTemplate);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_strUnqualifiedMailSender);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_strMatchStartMailTitle);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_strMatchStartMailTemplate);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_strMatchStartMailSender);

		return os;
	}

	public override global::OBBENOR.IOctetsStream UnMarshal(global::OBBENOR.IOctetsStream os)
	{
		// Reads in the same order Marshal writes. If one field is misplaced, every later field is
		// read from the wrong bytes, because no names or tags are written between values.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwEnable);
		// Each map is filled in place, so the instances created in the constructor stay the ones
		// in use.
		stream.UnMarshal(this.m_oRegisterOpen);
		stream.UnMarshal(this.m_oRegisterClose);
		stream.UnMarshal(this.m_oDivisionOpen);
		stream.UnMarshal(this.m_oMatchOpen);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_wMapID);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwRedTeamID);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwBlueTeamID);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_wPayRespectLimit);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwPayRespectReward);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwGameSeconds);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwGameBreakSeconds);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwTitleCD);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_wRewardLevel);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwFakeFollowMinSeconds);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwFakeFollowMaxSeconds);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwFakeFollowMinNumber);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwFakeFollowMaxNumber);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_strUnqualifiedMailTitle);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_strUnqualifiedMailTemplate);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_strUnqualifiedMailSender);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_strMatchStartMailTitle);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_strMatchStartMailTemplate);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_strMatchStartMailSender);

		return os;
	}

	public override global::OBBENOR.IStringBuilder MarshalString(global::OBBENOR.IStringBuilder sb)
	{
		// Writes each field as ", name = value" after the first, in declaration order, with the
		// maps printed through the concrete CStringBuilder overload.
		CStringBuilder stream = (CStringBuilder)sb;

		((global::OBBENOR.IStringBuilder)stream).Marshal("EliteMatchCfg{");
		((global::OBBENOR.IStringBuilder)stream).Marshal("m_dwEnable = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwEnable);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_oRegisterOpen = ");
		stream.Marshal(this.m_oRegisterOpen);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_oRegisterClose = ");
		stream.Marshal(this.m_oRegisterClose);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_oDivisionOpen = ");
		stream.Marshal(this.m_oDivisionOpen);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_oMatchOpen = ");
		stream.Marshal(this.m_oMatchOpen);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_wMapID = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_wMapID);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwRedTeamID = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwRedTeamID);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwBlueTeamID = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwBlueTeamID);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_wPayRespectLimit = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_wPayRespectLimit);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwPayRespectReward = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwPayRespectReward);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwGameSeconds = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwGameSeconds);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwGameBreakSeconds = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwGameBreakSeconds);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwTitleCD = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwTitleCD);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_wRewardLevel = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_wRewardLevel);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwFakeFollowMinSeconds = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwFakeFollowMinSeconds);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwFakeFollowMaxSeconds = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwFakeFollowMaxSeconds);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwFakeFollowMinNumber = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwFakeFollowMinNumber);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwFakeFollowMaxNumber = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwFakeFollowMaxNumber);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_strUnqualifiedMailTitle = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_strUnqualifiedMailTitle);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_strUnqualifiedMailTemplate = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_strUnqualifiedMailTemplate);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_strUnqualifiedMailSender = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_strUnqualifiedMailSender);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_strMatchStartMailTitle = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_strMatchStartMailTitle);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_strMatchStartMailTemplate = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_strMatchStartMailTemplate);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_strMatchStartMailSender = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_strMatchStartMailSender);
		((global::OBBENOR.IStringBuilder)stream).Marshal("}");

		return sb;
	}
}

/// <summary>
/// Config2EliteMatch
/// </summary>
public class EliteMatchDivisionCfg : global::OBBENOR.CData
{
	/// <summary>
	/// The first field written: an unsigned 16-bit identifier.
	/// </summary>
	public ushort m_wDivisionID;
	/// <summary>
	/// A List of unsigned 16-bit values. Unlike the sorted maps, it keeps insertion order and
	/// allows duplicates, so values written as 5, 2, 5 are read back as 5, 2, 5.
	/// </summary>
	public List<ushort> m_oZoneIDList;
	public string m_strDescription;

	/// <summary>
	/// construct
	/// </summary>
	public EliteMatchDivisionCfg()
	{
		m_wDivisionID = 0;
		// The list and the string are set here, and Clear resets them to the same values. The list
		// instance is never replaced, only emptied or filled.
		m_oZoneIDList = new List<ushort>();
		m_strDescription = "";
	}

	public override void Clear()
	{
		m_wDivisionID = 0;
		m_oZoneIDList.Clear();
		m_strDescription = "";
	}

	public override global::OBBENOR.CData CreateData()
	{
		return new EliteMatchDivisionCfg();
	}

	public override global::OBBENOR.CData Clone()
	{
		// Copies through a stream round trip, giving the clone its own list with the same elements
		// in the same order.
		COctetsStream os = new COctetsStream();
		global::OBBENOR.CData clone = this.CreateData();

		((global::OBBENOR.IOctetsStream)os).Marshal((global::OBBENOR.CData)this);
		((global::OBBENOR.IOctetsStream)os).UnMarshal(clone);

		return clone;
	}

	public override global::OBBENOR.IOctetsStream Marshal(global::OBBENOR.IOctetsStream os)
	{
		// Writes the identifier, then the list, then the description. The list goes through the
		// concrete stream's collection overload.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_wDivisionID);
		stream.Marshal(this.m_oZoneIDList);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_strDescription);

		return os;
	}

	public override global::OBBENOR.IOctetsStream UnMarshal(global::OBBENOR.IOctetsStream os)
	{
		// Reads the three fields in the order they were written, filling the existing list in
		// place.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_wDivisionID);
		stream.UnMarshal(this.m_oZoneIDList);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_strDescription);

		return os;
	}

	public override global::OBBENOR.IStringBuilder MarshalString(global::OBBENOR.IStringBuilder sb)
	{
		// Prints the fields between "EliteMatchDivisionCfg{" and "}", with the list in its own
		// text form.
		CStringBuilder stream = (CStringBuilder)sb;

		((global::OBBENOR.IStringBuilder)stream).Marshal("EliteMatchDivisionCfg{");
		((global::OBBENOR.IStringBuilder)stream).Marshal("m_wDivisionID = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_wDivisionID);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_oZoneIDList = ");
		stream.Marshal(this.m_oZoneIDList);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_strDescription = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_strDescription);
		((global::OBBENOR.IStringBuilder)stream).Marshal("}");

		return sb;
	}
}

/// <summary>
/// 段位信息
/// </summary>
public class EliteMatchDivisionInfo : global::OBBENOR.CData
{
	/// <summary>
	/// An unsigned 16-bit identifier and an unsigned 32-bit counter, written before the two
	/// collections.
	/// </summary>
	public ushort m_wDivisionID;
	public uint m_dwSeason;
	/// <summary>
	/// Maps an unsigned 16-bit key to a list of unsigned 64-bit values. Keys enumerate in ascending
	/// order, and each key owns its own inner list.
	/// </summary>
	public SortedDictionary<ushort, List<ulong>> m_oQualifiers;
	/// <summary>
	/// A list of nested records, written and read through the stream's collection overload.
	/// </summary>
	public List<EliteMatchResult> m_oMatchResults;

	/// <summary>
	/// construct
	/// </summary>
	public EliteMatchDivisionInfo()
	{
		// Both collections are created once here. Clear and UnMarshal reuse these instances.
		m_wDivisionID = 0;
		m_dwSeason = 0;
		m_oQualifiers = new SortedDictionary<ushort, List<ulong>>();
		m_oMatchResults = new List<EliteMatchResult>();
	}

	/// <summary>
	/// Clearing the map drops its entries and their inner lists from this record, but it does not
	/// empty those inner lists. Code still holding one keeps its contents.
	/// </summary>
	public override void Clear()
	{
		m_wDivisionID = 0;
		m_dwSeason = 0;
		m_oQualifiers.Clear();
		m_oMatchResults.Clear();
	}

	public override global::OBBENOR.CData CreateData()
	{
		return new EliteMatchDivisionInfo();
	}

	public override global::OBBENOR.CData Clone()
	{
		// The round trip rebuilds the map, its inner lists and the result list inside the clone,
		// so the copy shares no collections with the original.
		COctetsStream os = new COctetsStream();
		global::OBBENOR.CData clone = this.CreateData();

		((global::OBBENOR.IOctetsStream)os).Marshal((global::OBBENOR.CData)this);
		((global::OBBENOR.IOctetsStream)os).UnMarshal(clone);

		return clone;
	}

	public override global::OBBENOR.IOctetsStream Marshal(global::OBBENOR.IOctetsStream os)
	{
		// Layout: identifier, counter, the map of lists, then the result list.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_wDivisionID);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_dwSeason);
		stream.Marshal(this.m_oQualifiers);
		stream.Marshal(this.m_oMatchResults);

		return os;
	}

	public override global::OBBENOR.IOctetsStream UnMarshal(global::OBBENOR.IOctetsStream os)
	{
		// Reads back in that same order, filling the existing map and list.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_wDivisionID);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_dwSeason);
		stream.UnMarshal(this.m_oQualifiers);
		stream.UnMarshal(this.m_oMatchResults);

		return os;
	}

	public override global::OBBENOR.IStringBuilder MarshalString(global::OBBENOR.IStringBuilder sb)
	{
		// Prints the scalars first, then the map and the result list in their own text forms, all
		// between "EliteMatchDivisionInfo{" and "}".
		CStringBuilder stream = (CStringBuilder)sb;

		((global::OBBENOR.IStringBuilder)stream).Marshal("EliteMatchDivisionInfo{");
		((global::OBBENOR.IStringBuilder)stream).Marshal("m_wDivisionID = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_wDivisionID);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_dwSeason = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_dwSeason);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_oQualifiers = ");
		stream.Marshal(this.m_oQualifiers);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_oMatchResults = ");
		stream.Marshal(this.m_oMatchResults);
		((global::OBBENOR.IStringBuilder)stream).Marshal("}");

		return sb;
	}
}

/// <summary>
/// 比赛结果
/// </summary>
public class EliteMatchGameResult : global::OBBENOR.CData
{
	/// <summary>
	/// Written first, as an unsigned 16-bit value. The shown code gives no meaning to particular
	/// values.
	/// </summary>
	public ushort m_wWinner;
	/// <summary>
	/// The two scores are signed 32-bit integers, so they can hold negative values, unlike the
	/// unsigned fields elsewhere in this file.
	/// </summary>
	public int m_nRedScore;
	public int m_nBlueScore;
	/// <summary>
	/// Two lists of unsigned 64-bit values, one per side. They keep insertion order and allow
	/// duplicates.
	/// </summary>
	public List<ulong> m_oRedPlayers;
	public List<ulong> m_oBluePlayers;

	/// <summary>
	/// construct
	/// </summary>
	public EliteMatchGameResult()
	{
		// Sets the scalars to 0 and creates both lists. Clear restores this same state, reusing
		// the lists.
		m_wWinner = 0;
		m_nRedScore = 0;
		m_nBlueScore = 0;
		m_oRedPlayers = new List<ulong>();
		m_oBluePlayers = new List<ulong>();
	}

	public override void Clear()
	{
		m_wWinner = 0;
		m_nRedScore = 0;
		m_nBlueScore = 0;
		m_oRedPlayers.Clear();
		m_oBluePlayers.Clear();
	}

	public override global::OBBENOR.CData CreateData()
	{
		return new EliteMatchGameResult();
	}

	public override global::OBBENOR.CData Clone()
	{
		// Copies through a fresh stream. The clone ends up with its own two lists holding the same
		// values in the same order.
		COctetsStream os = new COctetsStream();
		global::OBBENOR.CData clone = this.CreateData();

		((global::OBBENOR.IOctetsStream)os).Marshal((global::OBBENOR.CData)this);
		((global::OBBENOR.IOctetsStream)os).UnMarshal(clone);

		return clone;
	}

	public override global::OBBENOR.IOctetsStream Marshal(global::OBBENOR.IOctetsStream os)
	{
		// Layout: winner, red score, blue score, red list, blue list. The two lists go through the
		// concrete stream's collection overload.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_wWinner);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_nRedScore);
		((global::OBBENOR.IOctetsStream)stream).Marshal(this.m_nBlueScore);
		stream.Marshal(this.m_oRedPlayers);
		stream.Marshal(this.m_oBluePlayers);

		return os;
	}

	public override global::OBBENOR.IOctetsStream UnMarshal(global::OBBENOR.IOctetsStream os)
	{
		// Reads in the order Marshal wrote. The red and blue lists are filled in place, so
		// swapping these two lines would swap the teams' contents.
		COctetsStream stream = (COctetsStream)os;

		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_wWinner);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_nRedScore);
		((global::OBBENOR.IOctetsStream)stream).UnMarshal(ref this.m_nBlueScore);
		stream.UnMarshal(this.m_oRedPlayers);
		stream.UnMarshal(this.m_oBluePlayers);

		return os;
	}

	public override global::OBBENOR.IStringBuilder MarshalString(global::OBBENOR.IStringBuilder sb)
	{
		// Prints the five fields comma-separated between "EliteMatchGameResult{" and "}", with
		// each list in its own text form.
		CStringBuilder stream = (CStringBuilder)sb;

		((global::OBBENOR.IStringBuilder)stream).Marshal("EliteMatchGameResult{");
		((global::OBBENOR.IStringBuilder)stream).Marshal("m_wWinner = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_wWinner);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_nRedScore = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_nRedScore);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_nBlueScore = ");
		((global::OBBENOR.IStringBuilder)stream).Marshal(this.m_nBlueScore);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_oRedPlayers = ");
		stream.Marshal(this.m_oRedPlayers);
		((global::OBBENOR.IStringBuilder)stream).Marshal(", m_oBluePlayers = ");
		stream.Marshal(this.m_oBluePlayers);
		((global::OBBENOR.IStringBuilder)stream).Marshal("}");

		return sb;
	}
}
