/// <summary>
/// Reply holding one ECliRetCode result, set to ECRC_SUCCESS in both the constructor and Clear, so
/// a fresh or cleared reply reads as success. The enum is marshaled as its only field.
/// MarshalString uses ToString, which gives the member name, or the number for a value with no
/// named member.
/// </summary>
public class StartGuildBossRes : OBBENOR.CData
{
	public ECliRetCode m_eResult;

	public StartGuildBossRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override OBBENOR.CData CreateData()
	{
		return new StartGuildBossRes();
	}

	public override OBBENOR.CData Clone()
	{
		var os = new COctetsStream();
		OBBENOR.CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.Marshal(m_eResult);

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.UnMarshal(ref m_eResult);

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("StartGuildBossRes{");
		csb.Marshal("m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		csb.Marshal("}");
		return sb;
	}
}
