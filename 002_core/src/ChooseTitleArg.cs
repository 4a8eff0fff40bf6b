/*
 * Holds one 16-bit ID as a payload, with stream, copy and text forms. Its wire form is just that
 * one value.
 */
using OBBENOR;

public class ChooseTitleArg : CData
{
	//  Arg
	public ushort m_wID;

	public ChooseTitleArg()
	{
		m_wID = 0;
	}

	public override void Clear()
	{
		m_wID = 0;
	}

	public override CData CreateData()
	{
		return new ChooseTitleArg();
	}

	public override CData Clone()
	{
		// The copy is built by marshalling this object into a new stream and unmarshalling into a
		// fresh instance from CreateData.
		COctetsStream t_OS = new COctetsStream();
		CData t_Data = CreateData();
		t_OS.Marshal(this);
		t_OS.UnMarshal(t_Data);
		return t_Data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream t_OS = (COctetsStream)os;
		t_OS.Marshal(m_wID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream t_OS = (COctetsStream)os;
		t_OS.UnMarshal(ref m_wID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t_SB = (CStringBuilder)sb;
		t_SB.Marshal("ChooseTitleArg{");
		t_SB.Marshal("m_wID = ");
		t_SB.Marshal(m_wID);
		t_SB.Marshal("}");
		return sb;
	}
}
