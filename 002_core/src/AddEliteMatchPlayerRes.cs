/*
 * Holds one result code that starts as ECRC_SUCCESS and is reset to it by Clear, and writes,
 * reads, copies and prints that code.
 */
using OBBENOR;

public class AddEliteMatchPlayerRes : CData
{
	//  结果参数
	public ECliRetCode m_eResult;

	public AddEliteMatchPlayerRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{
		return new AddEliteMatchPlayerRes();
	}

	public override CData Clone()
	{
		// Clone round-trips through a new stream, so the copy holds exactly what Marshal writes
		// and UnMarshal reads.
		COctetsStream t_OS = new COctetsStream();
		CData t_Data = CreateData();
		t_OS.Marshal(this);
		t_OS.UnMarshal(t_Data);
		return t_Data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream t_OS = (COctetsStream)os;
		t_OS.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream t_OS = (COctetsStream)os;
		t_OS.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t_SB = (CStringBuilder)sb;
		t_SB.Marshal("AddEliteMatchPlayerRes{");
		t_SB.Marshal("m_eResult = ");
		// Enum ToString writes the member name, or the number if the value has no named member.
		t_SB.Marshal(m_eResult.ToString());
		t_SB.Marshal("}");
		return sb;
	}
}
