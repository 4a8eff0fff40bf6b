/*
 * Holds the reply to a login: account data, a client return code, two server times and a UTC
 * offset in seconds. Marshal writes the nested AccountInfo first and the scalar fields after it,
 * and UnMarshal reads them back in that same order. Clone uses this pair to copy through a new
 * COctetsStream.
 */
using OBBENOR;

public class LoginRes : CData
{
	public AccountInfo m_oAccountInfo;
	public ECliRetCode m_eCliRetCode;
	public uint m_dwLoginServerTime;
	public uint m_dwStartServerTime;
	public int m_nUtcOffsetSecond;
	public LoginRes()
	{
		m_oAccountInfo = new AccountInfo();
		// A new or cleared reply defaults to ECRC_SUCCESS, not to a failure code.
		m_eCliRetCode = ECliRetCode.ECRC_SUCCESS;
		m_dwLoginServerTime = 0;
		m_dwStartServerTime = 0;
		m_nUtcOffsetSecond = 0;
	}
	public override void Clear()
	{
		m_oAccountInfo.Clear();
		m_eCliRetCode = ECliRetCode.ECRC_SUCCESS;
		m_dwLoginServerTime = 0;
		m_dwStartServerTime = 0;
		m_nUtcOffsetSecond = 0;
	}
	public override CData CreateData()
	{
		return new LoginRes();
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
		_os_.Marshal(m_oAccountInfo);
		_os_.Marshal(m_eCliRetCode);
		_os_.Marshal(m_dwLoginServerTime);
		_os_.Marshal(m_dwStartServerTime);
		_os_.Marshal(m_nUtcOffsetSecond);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// m_oAccountInfo is filled in place, while the other fields are assigned through ref.
		_os_.UnMarshal(m_oAccountInfo);
		_os_.UnMarshal(ref m_eCliRetCode);
		_os_.UnMarshal(ref m_dwLoginServerTime);
		_os_.UnMarshal(ref m_dwStartServerTime);
		_os_.UnMarshal(ref m_nUtcOffsetSecond);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _os_ = (CStringBuilder)sb;
		_os_.Marshal("LoginRes{");
		// The text form leaves out m_oAccountInfo and prints the return code by its enum name.
		_os_.Marshal("m_eCliRetCode = ");
		_os_.Marshal(m_eCliRetCode.ToString());
		_os_.Marshal(", m_dwLoginServerTime = ");
		_os_.Marshal(m_dwLoginServerTime);
		_os_.Marshal(", m_dwStartServerTime = ");
		_os_.Marshal(m_dwStartServerTime);
		_os_.Marshal(", m_nUtcOffsetSecond = ");
		_os_.Marshal(m_nUtcOffsetSecond);
		_os_.Marshal("}");
		return sb;
	}
}
