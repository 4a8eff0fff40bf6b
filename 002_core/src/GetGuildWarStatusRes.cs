/*
 * Carries a serialisable status snapshot of a two-sided guild war: a result code; for both red and
 * blue an ID, name, player count, score dictionary, kill total and map player count dictionary;
 * then timing, self score and kill, and counter fields. It follows the same pattern as the other
 * CData types here. The constructor allocates four dictionaries, which Clear empties and UnMarshal
 * fills in place. Marshal fixes the wire order that UnMarshal must mirror, and Clone copies by a
 * COctetsStream round trip.
 */
using System.Collections.Generic;
using OBBENOR;
public class GetGuildWarStatusRes : CData
{
	public ECliRetCode m_eResult;
	public ulong m_qwRedGuildID;
	public string m_strRedGuildName;
	/// <summary>
	/// A ushort, unlike the uint values in the map dictionaries; changing its type changes the
	/// overload used on the wire on both sides.
	/// </summary>
	public ushort m_wRedGuildPlayerCount;
	public SortedDictionary<uint, uint> m_oRedGuildScore;
	public uint m_dwRedGuildKill;
	/// <summary>
	/// One of four dictionaries created once in the constructor; it must never be set to null,
	/// because Clear calls its Clear method and UnMarshal fills it without ref.
	/// </summary>
	public SortedDictionary<uint, uint> m_oRedMapPlayerCount;
	public ulong m_qwBlueGuildID;
	public string m_strBlueGuildName;
	public ushort m_wBlueGuildPlayerCount;
	public SortedDictionary<uint, uint> m_oBlueGuildScore;
	public uint m_dwBlueGuildKill;
	public SortedDictionary<uint, uint> m_oBlueMapPlayerCount;
	public uint m_dwLastTime;
	public uint m_dwSelfScore;
	public uint m_dwSelfKill;
	public uint m_dwSceneLastTime;
	public uint m_dwSectionCount;
	public uint m_dwWarID;
	public uint m_dwMatchCount;
	public uint m_dwWeeks;
	/// <summary>
	/// All four dictionaries are allocated here and nowhere else, so every instance, including
	/// those from CreateData during Clone, starts with non-null, distinct dictionaries.
	/// </summary>
	public GetGuildWarStatusRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_qwRedGuildID = 0;
		m_strRedGuildName = "";
		m_wRedGuildPlayerCount = 0;
		m_oRedGuildScore = new SortedDictionary<uint, uint>();
		m_dwRedGuildKill = 0;
		m_oRedMapPlayerCount = new SortedDictionary<uint, uint>();
		m_qwBlueGuildID = 0;
		m_strBlueGuildName = "";
		m_wBlueGuildPlayerCount = 0;
		m_oBlueGuildScore = new SortedDictionary<uint, uint>();
		m_dwBlueGuildKill = 0;
		m_oBlueMapPlayerCount = new SortedDictionary<uint, uint>();
		m_dwLastTime = 0;
		m_dwSelfScore = 0;
		m_dwSelfKill = 0;
		m_dwSceneLastTime = 0;
		m_dwSectionCount = 0;
		m_dwWarID = 0;
		m_dwMatchCount = 0;
		m_dwWeeks = 0;
	}
	/// <summary>
	/// Mirrors the constructor's defaults, but empties the dictionaries rather than reallocating
	/// them.
	/// </summary>
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_qwRedGuildID = 0;
		m_strRedGuildName = "";
		m_wRedGuildPlayerCount = 0;
		m_oRedGuildScore.Clear();
		m_dwRedGuildKill = 0;
		m_oRedMapPlayerCount.Clear();
		m_qwBlueGuildID = 0;
		m_strBlueGuildName = "";
		m_wBlueGuildPlayerCount = 0;
		m_oBlueGuildScore.Clear();
		m_dwBlueGuildKill = 0;
		m_oBlueMapPlayerCount.Clear();
		m_dwLastTime = 0;
		m_dwSelfScore = 0;
		m_dwSelfKill = 0;
		m_dwSceneLastTime = 0;
		m_dwSectionCount = 0;
		m_dwWarID = 0;
		m_dwMatchCount = 0;
		m_dwWeeks = 0;
	}
	public override CData CreateData()
	{
			return new GetGuildWarStatusRes();
	}
	/// <summary>
	/// Writes this object to a fresh stream and reads it into a new instance, so the copy shares no
	/// dictionary with the original; a field left out of Marshal or UnMarshal comes back at its
	/// default.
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
			COctetsStream kos = (COctetsStream)os;
			// Wire order is the red block, then the blue block, then the timing, self and counter
			// fields; UnMarshal must list the same fields in the same order and with the same
			// types.
			kos.Marshal(m_eResult);
			kos.Marshal(m_qwRedGuildID);
			kos.Marshal(m_strRedGuildName);
			kos.Marshal(m_wRedGuildPlayerCount);
			kos.Marshal(m_oRedGuildScore);
			kos.Marshal(m_dwRedGuildKill);
			kos.Marshal(m_oRedMapPlayerCount);
			kos.Marshal(m_qwBlueGuildID);
			kos.Marshal(m_strBlueGuildName);
			kos.Marshal(m_wBlueGuildPlayerCount);
			kos.Marshal(m_oBlueGuildScore);
			kos.Marshal(m_dwBlueGuildKill);
			kos.Marshal(m_oBlueMapPlayerCount);
			kos.Marshal(m_dwLastTime);
			kos.Marshal(m_dwSelfScore);
			kos.Marshal(m_dwSelfKill);
			kos.Marshal(m_dwSceneLastTime);
			kos.Marshal(m_dwSectionCount);
			kos.Marshal(m_dwWarID);
			kos.Marshal(m_dwMatchCount);
			kos.Marshal(m_dwWeeks);
	return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
			COctetsStream kos = (COctetsStream)os;
			// Reads into this instance via ref in Marshal's order; the four dictionaries are
			// passed without ref and filled in place.
			kos.UnMarshal(ref m_eResult);
			kos.UnMarshal(ref m_qwRedGuildID);
			kos.UnMarshal(ref m_strRedGuildName);
			kos.UnMarshal(ref m_wRedGuildPlayerCount);
			kos.UnMarshal(m_oRedGuildScore);
			kos.UnMarshal(ref m_dwRedGuildKill);
			kos.UnMarshal(m_oRedMapPlayerCount);
			kos.UnMarshal(ref m_qwBlueGuildID);
			kos.UnMarshal(ref m_strBlueGuildName);
			kos.UnMarshal(ref m_wBlueGuildPlayerCount);
			kos.UnMarshal(m_oBlueGuildScore);
			kos.UnMarshal(ref m_dwBlueGuildKill);
			kos.UnMarshal(m_oBlueMapPlayerCount);
			kos.UnMarshal(ref m_dwLastTime);
			kos.UnMarshal(ref m_dwSelfScore);
			kos.UnMarshal(ref m_dwSelfKill);
			kos.UnMarshal(ref m_dwSceneLastTime);
			kos.UnMarshal(ref m_dwSectionCount);
			kos.UnMarshal(ref m_dwWarID);
			kos.UnMarshal(ref m_dwMatchCount);
			kos.UnMarshal(ref m_dwWeeks);
	return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
			// Produces one line of labelled fields in wire order, with the enum printed by name
			// through ToString.
			CStringBuilder s = (CStringBuilder)sb;
			s.Marshal("GetGuildWarStatusRes{");
			s.Marshal("m_eResult = ");
			s.Marshal(m_eResult.ToString());
			s.Marshal(", m_qwRedGuildID = ");
			s.Marshal(m_qwRedGuildID);
			s.Marshal(", m_strRedGuildName = ");
			s.Marshal(m_strRedGuildName);
			s.Marshal(", m_wRedGuildPlayerCount = ");
			s.Marshal(m_wRedGuildPlayerCount);
			s.Marshal(", m_oRedGuildScore = ");
			s.Marshal(m_oRedGuildScore);
			s.Marshal(", m_dwRedGuildKill = ");
			s.Marshal(m_dwRedGuildKill);
			s.Marshal(", m_oRedMapPlayerCount = ");
			s.Marshal(m_oRedMapPlayerCount);
			s.Marshal(", m_qwBlueGuildID = ");
			s.Marshal(m_qwBlueGuildID);
			s.Marshal(", m_strBlueGuildName = ");
			s.Marshal(m_strBlueGuildName);
			s.Marshal(", m_wBlueGuildPlayerCount = ");
			s.Marshal(m_wBlueGuildPlayerCount);
			s.Marshal(", m_oBlueGuildScore = ");
			s.Marshal(m_oBlueGuildScore);
			s.Marshal(", m_dwBlueGuildKill = ");
			s.Marshal(m_dwBlueGuildKill);
			s.Marshal(", m_oBlueMapPlayerCount = ");
			s.Marshal(m_oBlueMapPlayerCount);
			s.Marshal(", m_dwLastTime = ");
			s.Marshal(m_dwLastTime);
			s.Marshal(", m_dwSelfScore = ");
			s.Marshal(m_dwSelfScore);
			s.Marshal(", m_dwSelfKill = ");
			s.Marshal(m_dwSelfKill);
			s.Marshal(", m_dwSceneLastTime = ");
			s.Marshal(m_dwSceneLastTime);
			s.Marshal(", m_dwSectionCount = ");
			s.Marshal(m_dwSectionCount);
			s.Marshal(", m_dwWarID = ");
			s.Marshal(m_dwWarID);
			s.Marshal(", m_dwMatchCount = ");
			s.Marshal(m_dwMatchCount);
			s.Marshal(", m_dwWeeks = ");
			s.Marshal(m_dwWeeks);
			s.Marshal("}");
		return sb;
	}
}
