/*
 * Builds request message type 1238, which names a mission by its ulong ID and lists the hero IDs
 * sent with it. The ID is written before the list, and UnMarshal reads them in that same order.
 * Clone copies through a fresh stream.
 */
using System.Collections.Generic;
using OBBENOR;




public class PtcC2GReq_EnterSummonBossMap : CProtocol
{

    public const uint PROTOCOL_TYPE = 1238;
    public ulong m_qwMissionID;
    public List<uint> m_oHeroID;

	/// <summary>
	/// The literal passed to base must stay equal to PROTOCOL_TYPE, because the constructor does
	/// not use the constant.
	/// </summary>
	public
	PtcC2GReq_EnterSummonBossMap()
		: base(1238)
	{
		m_qwMissionID = 0;
		m_oHeroID = new List<uint>() ;
	}

	public override string
	GetName()
	{
		return "PtcC2GReq_EnterSummonBossMap";
	}

	/// <summary>
	/// Unlike the other requests in this set, this class does not override IsCanCache, so it keeps
	/// CProtocol's default.
	/// </summary>
	public override ushort
	GetProfileLevel()
	{
		return 0;
	}

	public override void
	Clear()
	{
		m_qwMissionID = 0;
		m_oHeroID.Clear();
	}

	public override CData
	CreateData()
	{
		return (CData) new PtcC2GReq_EnterSummonBossMap();
	}

	public override CData
	Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream
	Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.Marshal(this.m_qwMissionID);
		_os_.Marshal(this.m_oHeroID);
		return os;
	}

	public override IOctetsStream
	UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.UnMarshal(ref this.m_qwMissionID);
		_os_.UnMarshal(this.m_oHeroID);
		return os;
	}

	public override IStringBuilder
	MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sbl_ = (CStringBuilder) sb;
		_sbl_.Marshal("PtcC2GReq_EnterSummonBossMap" + "{");
		_sbl_.Marshal("m_qwMissionID" + " = ");
		_sbl_.Marshal(this.m_qwMissionID);
		_sbl_.Marshal(", " + "m_oHeroID" + " = ");
		_sbl_.Marshal(this.m_oHeroID);
		_sbl_.Marshal("}");
		return sb;
	}
}
