/*
 * Defines request protocol 175, whose only payload is a rank type. Both the constructor and Clear
 * default that rank type to ERT_RANK_NONE.
 */
using OBBENOR;
using System;
public class PtcC2MReq_GetRankList : CProtocol
{
	public const uint PROTOCOL_TYPE = 175;
	public ERankType m_eRankType;

	public PtcC2MReq_GetRankList()
		: base(175)
	{
		m_eRankType = ERankType.ERT_RANK_NONE;
	}

	public override string GetName()
	{
		return "PtcC2MReq_GetRankList";
	}

	public override UInt16 GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_eRankType = ERankType.ERT_RANK_NONE;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_GetRankList();
	}

	public override CData Clone()
	{
		var os = new COctetsStream();
		os.Marshal(this);
		CData d = CreateData();
		os.UnMarshal(d);
		return d;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		_os_.Marshal(m_eRankType);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		// Reads the single enum back from the only slot Marshal writes, so the whole payload is
		// that one value.
		_os_.UnMarshal(ref m_eRankType);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;

		_sb_.Marshal("PtcC2MReq_GetRankList{");
		_sb_.Marshal("m_eRankType = ");
		_sb_.Marshal(m_eRankType.ToString());
		_sb_.Marshal("}");

		return sb;
	}
}
