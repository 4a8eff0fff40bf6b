/*
 * Describes a logout by type and message and serializes the two in that order. Clone copies
 * through a new COctetsStream into a fresh LogoutInfo.
 */
using OBBENOR;

public class LogoutInfo : CData
{
	public ELogoutType m_eLogoutType;
	public string m_strLogoutMsg;
	public LogoutInfo()
	{
		// Defaults to ELT_INVALID with an empty message, both on construction and after Clear.
		m_eLogoutType = ELogoutType.ELT_INVALID;
		m_strLogoutMsg = "";
	}
	public override void Clear()
	{
		m_eLogoutType = ELogoutType.ELT_INVALID;
		m_strLogoutMsg = "";
	}
	public override CData CreateData()
	{
		return new LogoutInfo();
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
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_eLogoutType);
		_os_.Marshal(m_strLogoutMsg);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_eLogoutType);
		_os_.UnMarshal(ref m_strLogoutMsg);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _os_ = (CStringBuilder)sb;
		_os_.Marshal("LogoutInfo{");
		_os_.Marshal("m_eLogoutType = ");
		// The enum is printed by name through ToString, while Marshal above passes the enum value
		// itself.
		_os_.Marshal(m_eLogoutType.ToString());
		_os_.Marshal(", m_strLogoutMsg = ");
		_os_.Marshal(m_strLogoutMsg);
		_os_.Marshal("}");
		return sb;
	}
}
