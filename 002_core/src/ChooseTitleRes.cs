/*
 * Holds one result code that starts as ECRC_SUCCESS, and writes, reads, copies and prints it.
 */
using OBBENOR;

public class ChooseTitleRes : CData
{
	//  结果参数
	public ECliRetCode m_eResult;

	public ChooseTitleRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		// Clear restores the constructor's default, so a reused instance reads as success until a
		// result is set or unmarshalled.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{
		return new ChooseTitleRes();
	}

	public override CData Clone()
	{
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
		t_SB.Marshal("ChooseTitleRes{");
		t_SB.Marshal("m_eResult = ");
		t_SB.Marshal(m_eResult.ToString());
		t_SB.Marshal("}");
		return sb;
	}
}
