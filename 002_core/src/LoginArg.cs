/*
 * Carries the arguments of a login request: six strings, an os code and three flags, all
 * serialized through COctetsStream. Marshal and UnMarshal must handle the ten fields in the same
 * order, and Clone depends on that by writing this object to a new stream and reading it into a
 * fresh LoginArg. LoginInfo embeds this type, so this field order is also part of what LoginInfo
 * writes.
 */
using OBBENOR;

public class LoginArg : CData
{
	public string m_strServerName;
	public string m_strUserIdentity;
	public string m_strActivateCode;
	public string m_strToken;
	public string m_strPlatform;
	public string m_strMac;
	public ushort m_wOs;
	public bool m_bIsSessionLogin;
	public bool m_bByAccountID;
	public bool m_bIsLoginForGetAllAccount;
	public LoginArg()
	{
		// Strings start as empty rather than null, and Clear restores the same values.
		m_strServerName = "";
		m_strUserIdentity = "";
		m_strActivateCode = "";
		m_strToken = "";
		m_strPlatform = "";
		m_strMac = "";
		m_wOs = 0;
		m_bIsSessionLogin = false;
		m_bByAccountID = false;
		m_bIsLoginForGetAllAccount = false;
	}
	public override void Clear()
	{
		m_strServerName = "";
		m_strUserIdentity = "";
		m_strActivateCode = "";
		m_strToken = "";
		m_strPlatform = "";
		m_strMac = "";
		m_wOs = 0;
		m_bIsSessionLogin = false;
		m_bByAccountID = false;
		m_bIsLoginForGetAllAccount = false;
	}
	public override CData CreateData()
	{
		return new LoginArg();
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
		_os_.Marshal(m_strServerName);
		_os_.Marshal(m_strUserIdentity);
		_os_.Marshal(m_strActivateCode);
		_os_.Marshal(m_strToken);
		_os_.Marshal(m_strPlatform);
		_os_.Marshal(m_strMac);
		_os_.Marshal(m_wOs);
		_os_.Marshal(m_bIsSessionLogin);
		_os_.Marshal(m_bByAccountID);
		_os_.Marshal(m_bIsLoginForGetAllAccount);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_strServerName);
		_os_.UnMarshal(ref m_strUserIdentity);
		_os_.UnMarshal(ref m_strActivateCode);
		_os_.UnMarshal(ref m_strToken);
		_os_.UnMarshal(ref m_strPlatform);
		_os_.UnMarshal(ref m_strMac);
		_os_.UnMarshal(ref m_wOs);
		_os_.UnMarshal(ref m_bIsSessionLogin);
		_os_.UnMarshal(ref m_bByAccountID);
		_os_.UnMarshal(ref m_bIsLoginForGetAllAccount);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Only the server name, user identity, token and platform appear in the text form. The
		// activate code, mac, os and the three flags are written to the stream but not to this
		// string.
		CStringBuilder _os_ = (CStringBuilder)sb;
		_os_.Marshal("LoginArg{");
		_os_.Marshal("m_strServerName = ");
		_os_.Marshal(m_strServerName);
		_os_.Marshal(", m_strUserIdentity = ");
		_os_.Marshal(m_strUserIdentity);
		_os_.Marshal(", m_strToken = ");
		_os_.Marshal(m_strToken);
		_os_.Marshal(", m_strPlatform = ");
		_os_.Marshal(m_strPlatform);
		_os_.Marshal("}");
		return sb;
	}
}
