/*
 * Protocol message of type 127 carrying a batch of PositionInfo records keyed by uint. A
 * SortedDictionary visits keys in ascending order whatever the insertion order; for example, keys
 * added as 7, 2, 5 come out as 2, 5, 7. The map is handed whole to the stream in both directions.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcC2GNtf_SyncUnitPosition : CProtocol
{
	public const uint PROTOCOL_TYPE = 127;

	public SortedDictionary<uint, PositionInfo> m_oMapPositionInfo;

	public PtcC2GNtf_SyncUnitPosition() : base(127)
	{
		// Keys are unique: Add with an existing key throws, while assignment through the indexer
		// replaces the earlier PositionInfo.
		m_oMapPositionInfo = new SortedDictionary<uint, PositionInfo>();
	}

	public override string GetName() { return "PtcC2GNtf_SyncUnitPosition"; }
	public override ushort GetProfileLevel() { return 3; }

	public override void Clear()
	{
		m_oMapPositionInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcC2GNtf_SyncUnitPosition();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.Marshal(m_oMapPositionInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// Reads into the map this object already holds, which the constructor allocates, so the
		// field is never null here.
		s.UnMarshal(m_oMapPositionInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcC2GNtf_SyncUnitPosition{");
		s.Marshal("m_oMapPositionInfo = ");
		s.Marshal(m_oMapPositionInfo);
		s.Marshal("}");
		return sb;
	}
}
