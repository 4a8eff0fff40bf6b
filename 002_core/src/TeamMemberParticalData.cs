/// <summary>
/// Carries a 64-bit ID and an online flag through COctetsStream. Marshal writes the ID and then the
/// flag, and UnMarshal reads them back in that order. Clone copies through a fresh stream into a
/// new instance, and Clear resets the two fields to zero and false.
/// </summary>
public class TeamMemberParticalData : OBBENOR.CData
{
	//角色ID
	public ulong m_qwRoleID;
	//是否在线
	public bool m_bIsOnline;

	public TeamMemberParticalData()
	{
		m_qwRoleID = 0;
		m_bIsOnline = false;
	}

	public override void Clear()
	{
		m_qwRoleID = 0;
		m_bIsOnline = false;
	}

	public override OBBENOR.CData CreateData()
	{
		return new TeamMemberParticalData();
	}

	public override OBBENOR.CData Clone()
	{
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);
		OBBENOR.CData Result = CreateData();
        stream.UnMarshal(Result);
		return Result;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.Marshal(m_qwRoleID);
        // This layout differs from TeamMemberData, which puts a string between the ID and the
        // flag, so data written by one class cannot be read back as the other.
        streamOS.Marshal(m_bIsOnline);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.UnMarshal(ref m_qwRoleID);
        streamOS.UnMarshal(ref m_bIsOnline);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
        CStringBuilder sbx = (CStringBuilder)sb;
        sbx.Marshal("TeamMemberParticalData{");
        sbx.Marshal("m_qwRoleID = ");
        sbx.Marshal(m_qwRoleID);
        sbx.Marshal(", m_bIsOnline = ");
        sbx.Marshal(m_bIsOnline);
        sbx.Marshal("}");
		return sb;
	}
};
