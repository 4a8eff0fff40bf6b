/*
 * Defines request protocol 343, which carries an account ID and a map type. It serializes those
 * two fields in order, clones itself by a serialize-and-read round trip, and prints itself as
 * text.
 */
using OBBENOR;
using System;
public class PtcC2MReq_GetRankInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 343;
	public UInt64 m_qwAccountID;
	public EMapType m_eMapType;

	public PtcC2MReq_GetRankInfo()
		: base(343)
	{
		m_qwAccountID = 0;
		m_eMapType = EMapType.EMT_HOME;
	}

	public override string GetName()
	{
		return "PtcC2MReq_GetRankInfo";
	}

	public override UInt16 GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_qwAccountID = 0;
		m_eMapType = EMapType.EMT_HOME;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_GetRankInfo();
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

		_os_.Marshal(m_qwAccountID);
		_os_.Marshal(m_eMapType);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		_os_.UnMarshal(ref m_qwAccountID);
		_os_.UnMarshal(ref m_eMapType);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;

		_sb_.Marshal("PtcC2MReq_GetRankInfo{");
		_sb_.Marshal("m_qwAccountID = ");
		_sb_.Marshal(m_qwAccountID);
		_sb_.Marshal(", m_eMapType = ");
		// The enum is printed through ToString, so a defined value shows as its member name and an
		// undefined one shows as its number.
		_sb_.Marshal(m_eMapType.ToString());
		_sb_.Marshal("}");

		return sb;
	}
}
