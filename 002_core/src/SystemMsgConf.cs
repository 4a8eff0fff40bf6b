/*
 * Holds two strings, a name and a message text, as a CData record that can be written to and read
 * from a COctetsStream, copied, and printed as text. Marshal and UnMarshal handle the two strings
 * in the same order, and Clone depends on that match. The constructor and Clear both leave each
 * string empty rather than null.
 */
using OBBENOR;

public class SystemMsgConf : CData
{
	public string m_strName;
	public string m_strMsgText;
	
	public SystemMsgConf()
	{
		m_strName = "";
		m_strMsgText = "";
	}
	public override void Clear()
	{
		m_strName = "";
		m_strMsgText = "";
	}
	public override CData CreateData()
	{
		return new SystemMsgConf();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		// The copy is made by writing this object and reading it back into the new instance, so it
		// holds only what Marshal writes.
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
	    // AUTO_SIZE_MARSHAL_BEGIN
	    COctetsStream _os_ = (COctetsStream)os;
	    _os_.Marshal(m_strName);
	    _os_.Marshal(m_strMsgText);
	    // AUTO_SIZE_MARSHAL_END
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
	    // AUTO_SIZE_UNMARSHAL_BEGIN
	    COctetsStream _os_ = (COctetsStream)os;
	    _os_.UnMarshal(ref m_strName);
	    _os_.UnMarshal(ref m_strMsgText);
	    // AUTO_SIZE_UNMARSHAL_END
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
	    // AUTO_SIZE_MARSHALSTRING_BEGIN
	    CStringBuilder _sb_ = (CStringBuilder)sb;
	    _sb_.Marshal("SystemMsgConf{");
	    _sb_.Marshal("m_strName = ");
	    _sb_.Marshal(m_strName);
	    _sb_.Marshal(", m_strMsgText = ");
	    _sb_.Marshal(m_strMsgText);
	    _sb_.Marshal("}");
	    // AUTO_SIZE_MARSHALSTRING_END
		return sb;
	}
}
