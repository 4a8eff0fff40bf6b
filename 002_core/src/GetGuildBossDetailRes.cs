/*
 * Response body pairing a result code with one ClientBossInfo. The code is encoded first and then
 * the nested record's own fields, so UnMarshal must read them in that order. The nested object is
 * created once and is only reset in place afterwards.
 */
using OBBENOR;

public class GetGuildBossDetailRes : CData
{
	public ECliRetCode m_eResult;
	public ClientBossInfo m_oGuildBossInfo;

	public GetGuildBossDetailRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oGuildBossInfo = new ClientBossInfo();
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// Resets the existing nested record instead of replacing it, so the reference stays the
		// same.
		m_oGuildBossInfo.Clear();
	}

	public override CData CreateData()
	{
		return new GetGuildBossDetailRes();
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
		COctetsStream s = (COctetsStream)os;
		s.Marshal(m_eResult);
		s.Marshal(m_oGuildBossInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.UnMarshal(ref m_eResult);
		// Fills the ClientBossInfo this object already holds, which the constructor always
		// allocates, so the field is never null here.
		s.UnMarshal(m_oGuildBossInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("GetGuildBossDetailRes{");
		s.Marshal("m_eResult = ");
		// The result code appears in the text by its enum name, not its number.
		s.Marshal(m_eResult.ToString());
		s.Marshal(", ");
		s.Marshal("m_oGuildBossInfo = ");
		s.Marshal(m_oGuildBossInfo);
		s.Marshal("}");
		return sb;
	}
}
