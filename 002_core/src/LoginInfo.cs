/*
 * Pairs a LoginArg with an IP string and a UDP flag and serializes all three. Clone round-trips
 * the object through a new COctetsStream into a fresh LoginInfo.
 */
using OBBENOR;

public class LoginInfo : CData
{
	public LoginArg m_oLoginArg;
	public string m_strIp;
	public bool m_bUdp;
	public LoginInfo()
	{
		m_oLoginArg = new LoginArg();
		m_strIp = "";
		m_bUdp = false;
	}
	public override void Clear()
	{
		// Clears the nested LoginArg in place, keeping the same instance.
		m_oLoginArg.Clear();
		m_strIp = "";
		m_bUdp = false;
	}
	public override CData CreateData()
	{
		return new LoginInfo();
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
		// The nested LoginArg is written first, so all of its fields come before m_strIp on the
		// stream.
		_os_.Marshal(m_oLoginArg);
		_os_.Marshal(m_strIp);
		_os_.Marshal(m_bUdp);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// Fills the LoginArg instance the constructor created.
		_os_.UnMarshal(m_oLoginArg);
		_os_.UnMarshal(ref m_strIp);
		_os_.UnMarshal(ref m_bUdp);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _os_ = (CStringBuilder)sb;
		_os_.Marshal("LoginInfo{");
		_os_.Marshal("m_oLoginArg = ");
		_os_.Marshal(m_oLoginArg);
		_os_.Marshal(", m_strIp = ");
		_os_.Marshal(m_strIp);
		_os_.Marshal(", m_bUdp = ");
		_os_.Marshal(m_bUdp);
		_os_.Marshal("}");
		return sb;
	}
}
