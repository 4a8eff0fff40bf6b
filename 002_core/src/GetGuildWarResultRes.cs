/*
 * Carries the outcome of a two-sided guild war result query as a serialisable CData: a result
 * code, a matching block of fields for the red side and the blue side, and the winning guild's ID.
 * Clone, Marshal and UnMarshal all go through COctetsStream, and the order of calls in Marshal
 * alone fixes the byte layout, which UnMarshal must read back in the same order and with the same
 * field types. The two score dictionaries are created once in the constructor and kept for the
 * object's life, since both Clear and UnMarshal work on the existing instances. MarshalString
 * renders the same fields as labelled text.
 */
using System.Collections.Generic;
using OBBENOR;
public class GetGuildWarResultRes : CData
{
	/// <summary>
	/// Defaults to ECRC_SUCCESS in both the constructor and Clear, so a new or reset instance reads
	/// as a success.
	/// </summary>
	public ECliRetCode m_eResult;
	public ulong m_qwRedGuildID;
	public string m_strRedGuildName;
	public uint m_dwRedGuildIconID;
	public ulong m_qwRedGuildFightingGrade;
	public ushort m_wRedGuildZoneID;
	public uint m_dwRedGuildLevel;
	/// <summary>
	/// Created in the constructor and never reassigned; Clear empties it and UnMarshal fills it in
	/// place, so setting it to null would break both.
	/// </summary>
	public SortedDictionary<uint, uint> m_oRedGuildScore;
	public uint m_dwRedGuildKill;
	public string m_strRedGuildScoreMVPName;
	public uint m_dwRedGuildScoreMVPScore;
	public string m_strRedGuildKillMVPName;
	public uint m_dwRedGuildKillMVPKill;
	public ulong m_qwBlueGuildID;
	public string m_strBlueGuildName;
	public uint m_dwBlueGuildIconID;
	public ulong m_qwBlueGuildFightingGrade;
	public ushort m_wBlueGuildZoneID;
	public uint m_dwBlueGuildLevel;
	public SortedDictionary<uint, uint> m_oBlueGuildScore;
	public uint m_dwBlueGuildKill;
	public string m_strBlueGuildScoreMVPName;
	public uint m_dwBlueGuildScoreMVPScore;
	public string m_strBlueGuildKillMVPName;
	public uint m_dwBlueGuildKillMVPKill;
	/// <summary>
	/// One winner ID for the whole war rather than a per-side flag; it is 0 after construction or
	/// Clear.
	/// </summary>
	public ulong m_qwWinGuildID;
	/// <summary>
	/// Sets every field to its zero or empty value and allocates both dictionaries; CreateData
	/// relies on this, so cloned and decoded instances start with non-null dictionaries.
	/// </summary>
	public GetGuildWarResultRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_qwRedGuildID = 0;
		m_strRedGuildName = "";
		m_dwRedGuildIconID = 0;
		m_qwRedGuildFightingGrade = 0;
		m_wRedGuildZoneID = 0;
		m_dwRedGuildLevel = 0;
		m_oRedGuildScore = new SortedDictionary<uint, uint>();
		m_dwRedGuildKill = 0;
		m_strRedGuildScoreMVPName = "";
		m_dwRedGuildScoreMVPScore = 0;
		m_strRedGuildKillMVPName = "";
		m_dwRedGuildKillMVPKill = 0;
		m_qwBlueGuildID = 0;
		m_strBlueGuildName = "";
		m_dwBlueGuildIconID = 0;
		m_qwBlueGuildFightingGrade = 0;
		m_wBlueGuildZoneID = 0;
		m_dwBlueGuildLevel = 0;
		m_oBlueGuildScore = new SortedDictionary<uint, uint>();
		m_dwBlueGuildKill = 0;
		m_strBlueGuildScoreMVPName = "";
		m_dwBlueGuildScoreMVPScore = 0;
		m_strBlueGuildKillMVPName = "";
		m_dwBlueGuildKillMVPKill = 0;
		m_qwWinGuildID = 0;
	}
	/// <summary>
	/// Resets to the constructor's values but empties the dictionaries instead of allocating new
	/// ones, so any outside reference to them sees the cleared contents.
	/// </summary>
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_qwRedGuildID = 0;
		m_strRedGuildName = "";
		m_dwRedGuildIconID = 0;
		m_qwRedGuildFightingGrade = 0;
		m_wRedGuildZoneID = 0;
		m_dwRedGuildLevel = 0;
		m_oRedGuildScore.Clear();
		m_dwRedGuildKill = 0;
		m_strRedGuildScoreMVPName = "";
		m_dwRedGuildScoreMVPScore = 0;
		m_strRedGuildKillMVPName = "";
		m_dwRedGuildKillMVPKill = 0;
		m_qwBlueGuildID = 0;
		m_strBlueGuildName = "";
		m_dwBlueGuildIconID = 0;
		m_qwBlueGuildFightingGrade = 0;
		m_wBlueGuildZoneID = 0;
		m_dwBlueGuildLevel = 0;
		m_oBlueGuildScore.Clear();
		m_dwBlueGuildKill = 0;
		m_strBlueGuildScoreMVPName = "";
		m_dwBlueGuildScoreMVPScore = 0;
		m_strBlueGuildKillMVPName = "";
		m_dwBlueGuildKillMVPKill = 0;
		m_qwWinGuildID = 0;
	}
	/// <summary>
	/// Factory hook used by Clone; each call returns a fresh, constructor-initialised instance of
	/// this exact type.
	/// </summary>
	public override CData CreateData()
	{
			return new GetGuildWarResultRes();
	}
	/// <summary>
	/// Copies by a byte round trip: this object is written to a new stream and read back into a new
	/// instance from CreateData. The copy therefore gets its own dictionary objects, and any field
	/// left out of Marshal or UnMarshal comes back at its default.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
			// The cast throws InvalidCastException if a different IOctetsStream implementation is
			// passed in.
			COctetsStream kos = (COctetsStream)os;
			// Fields are written in a fixed sequence that defines the wire layout; reordering,
			// adding or retyping a field here needs the same change at the same position in
			// UnMarshal, or later fields decode wrongly. For example, m_wRedGuildZoneID goes
			// through the ushort overload, so changing its type changes what both sides must read
			// and write.
			kos.Marshal(m_eResult);
			kos.Marshal(m_qwRedGuildID);
			kos.Marshal(m_strRedGuildName);
			kos.Marshal(m_dwRedGuildIconID);
			kos.Marshal(m_qwRedGuildFightingGrade);
			kos.Marshal(m_wRedGuildZoneID);
			kos.Marshal(m_dwRedGuildLevel);
			kos.Marshal(m_oRedGuildScore);
			kos.Marshal(m_dwRedGuildKill);
			kos.Marshal(m_strRedGuildScoreMVPName);
			kos.Marshal(m_dwRedGuildScoreMVPScore);
			kos.Marshal(m_strRedGuildKillMVPName);
			kos.Marshal(m_dwRedGuildKillMVPKill);
			kos.Marshal(m_qwBlueGuildID);
			kos.Marshal(m_strBlueGuildName);
			kos.Marshal(m_dwBlueGuildIconID);
			kos.Marshal(m_qwBlueGuildFightingGrade);
			kos.Marshal(m_wBlueGuildZoneID);
			kos.Marshal(m_dwBlueGuildLevel);
			kos.Marshal(m_oBlueGuildScore);
			kos.Marshal(m_dwBlueGuildKill);
			kos.Marshal(m_strBlueGuildScoreMVPName);
			kos.Marshal(m_dwBlueGuildScoreMVPScore);
			kos.Marshal(m_strBlueGuildKillMVPName);
			kos.Marshal(m_dwBlueGuildKillMVPKill);
			kos.Marshal(m_qwWinGuildID);
	return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
			COctetsStream kos = (COctetsStream)os;
			// Reads back into this instance's fields via ref, in exactly the order Marshal wrote
			// them.
			kos.UnMarshal(ref m_eResult);
			kos.UnMarshal(ref m_qwRedGuildID);
			kos.UnMarshal(ref m_strRedGuildName);
			kos.UnMarshal(ref m_dwRedGuildIconID);
			kos.UnMarshal(ref m_qwRedGuildFightingGrade);
			kos.UnMarshal(ref m_wRedGuildZoneID);
			kos.UnMarshal(ref m_dwRedGuildLevel);
			// Dictionaries are passed without ref, so the stream works on the existing object and
			// cannot replace the field; the field must therefore be non-null, which the
			// constructor ensures.
			kos.UnMarshal(m_oRedGuildScore);
			kos.UnMarshal(ref m_dwRedGuildKill);
			kos.UnMarshal(ref m_strRedGuildScoreMVPName);
			kos.UnMarshal(ref m_dwRedGuildScoreMVPScore);
			kos.UnMarshal(ref m_strRedGuildKillMVPName);
			kos.UnMarshal(ref m_dwRedGuildKillMVPKill);
			kos.UnMarshal(ref m_qwBlueGuildID);
			kos.UnMarshal(ref m_strBlueGuildName);
			kos.UnMarshal(ref m_dwBlueGuildIconID);
			kos.UnMarshal(ref m_qwBlueGuildFightingGrade);
			kos.UnMarshal(ref m_wBlueGuildZoneID);
			kos.UnMarshal(ref m_dwBlueGuildLevel);
			kos.UnMarshal(m_oBlueGuildScore);
			kos.UnMarshal(ref m_dwBlueGuildKill);
			kos.UnMarshal(ref m_strBlueGuildScoreMVPName);
			kos.UnMarshal(ref m_dwBlueGuildScoreMVPScore);
			kos.UnMarshal(ref m_strBlueGuildKillMVPName);
			kos.UnMarshal(ref m_dwBlueGuildKillMVPKill);
			kos.UnMarshal(ref m_qwWinGuildID);
	return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
			CStringBuilder s = (CStringBuilder)sb;
			// Builds one line of text with fields in wire order: the enum by name via ToString,
			// all other values through the builder's overloads.
			s.Marshal("GetGuildWarResultRes{");
			s.Marshal("m_eResult = ");
			s.Marshal(m_eResult.ToString());
			s.Marshal(", m_qwRedGuildID = ");
			s.Marshal(m_qwRedGuildID);
			s.Marshal(", m_strRedGuildName = ");
			s.Marshal(m_strRedGuildName);
			s.Marshal(", m_dwRedGuildIconID = ");
			s.Marshal(m_dwRedGuildIconID);
			s.Marshal(", m_qwRedGuildFightingGrade = ");
			s.Marshal(m_qwRedGuildFightingGrade);
			s.Marshal(", m_wRedGuildZoneID = ");
			s.Marshal(m_wRedGuildZoneID);
			s.Marshal(", m_dwRedGuildLevel = ");
			s.Marshal(m_dwRedGuildLevel);
			s.Marshal(", m_oRedGuildScore = ");
			s.Marshal(m_oRedGuildScore);
			s.Marshal(", m_dwRedGuildKill = ");
			s.Marshal(m_dwRedGuildKill);
			s.Marshal(", m_strRedGuildScoreMVPName = ");
			s.Marshal(m_strRedGuildScoreMVPName);
			s.Marshal(", m_dwRedGuildScoreMVPScore = ");
			s.Marshal(m_dwRedGuildScoreMVPScore);
			s.Marshal(", m_strRedGuildKillMVPName = ");
			s.Marshal(m_strRedGuildKillMVPName);
			s.Marshal(", m_dwRedGuildKillMVPKill = ");
			s.Marshal(m_dwRedGuildKillMVPKill);
			s.Marshal(", m_qwBlueGuildID = ");
			s.Marshal(m_qwBlueGuildID);
			s.Marshal(", m_strBlueGuildName = ");
			s.Marshal(m_strBlueGuildName);
			s.Marshal(", m_dwBlueGuildIconID = ");
			s.Marshal(m_dwBlueGuildIconID);
			s.Marshal(", m_qwBlueGuildFightingGrade = ");
			s.Marshal(m_qwBlueGuildFightingGrade);
			s.Marshal(", m_wBlueGuildZoneID = ");
			s.Marshal(m_wBlueGuildZoneID);
			s.Marshal(", m_dwBlueGuildLevel = ");
			s.Marshal(m_dwBlueGuildLevel);
			s.Marshal(", m_oBlueGuildScore = ");
			s.Marshal(m_oBlueGuildScore);
			s.Marshal(", m_dwBlueGuildKill = ");
			s.Marshal(m_dwBlueGuildKill);
			s.Marshal(", m_strBlueGuildScoreMVPName = ");
			s.Marshal(m_strBlueGuildScoreMVPName);
			s.Marshal(", m_dwBlueGuildScoreMVPScore = ");
			s.Marshal(m_dwBlueGuildScoreMVPScore);
			s.Marshal(", m_strBlueGuildKillMVPName = ");
			s.Marshal(m_strBlueGuildKillMVPName);
			s.Marshal(", m_dwBlueGuildKillMVPKill = ");
			s.Marshal(m_dwBlueGuildKillMVPKill);
			s.Marshal(", m_qwWinGuildID = ");
			s.Marshal(m_qwWinGuildID);
			s.Marshal("}");
		return sb;
	}
}
