/// <summary>
/// Holds eight values of mixed types and moves them through COctetsStream: a 64-bit ID, a string, a
/// flag, two ushort values and three uint values. Marshal and UnMarshal handle the eight fields in
/// one fixed order, so the read side must mirror the write side type for type. Clone serializes
/// into a fresh instance, and Clear restores the constructor's defaults.
/// </summary>
public class TeamMemberData : OBBENOR.CData
{
	//角色ID
	public ulong m_qwRoleID;
	//角色名
	public string m_strRoleName;
	//是否在线
	public bool m_bIsOnline;
	//神品质
	public ushort m_wShenLevel;
	//头像ID
	public uint m_dwHeadImage;
	//头像框ID
	public uint m_dwHeadFrame;
	//等级
	public ushort m_wLevel;
	//勇士积分
	public uint m_dwPK2V2Score;

	public TeamMemberData()
	{
		m_qwRoleID = 0;
		// The name starts as an empty string rather than null, both here and in Clear, so a fresh
		// or cleared instance has a non-null name to marshal.
		m_strRoleName = "";
		m_bIsOnline = false;
		m_wShenLevel = 0;
		m_dwHeadImage = 0;
		m_dwHeadFrame = 0;
		m_wLevel = 0;
		m_dwPK2V2Score = 0;
	}

	public override void Clear()
	{
		m_qwRoleID = 0;
		m_strRoleName = "";
		m_bIsOnline = false;
		m_wShenLevel = 0;
		m_dwHeadImage = 0;
		m_dwHeadFrame = 0;
		m_wLevel = 0;
		m_dwPK2V2Score = 0;
	}

	public override OBBENOR.CData CreateData()
	{
		return new TeamMemberData();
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
        // Wire order is ulong, string, bool, ushort, uint, uint, ushort, uint, and UnMarshal reads
        // in exactly this sequence.
        streamOS.Marshal(m_qwRoleID);
        streamOS.Marshal(m_strRoleName);
        streamOS.Marshal(m_bIsOnline);
        streamOS.Marshal(m_wShenLevel);
        streamOS.Marshal(m_dwHeadImage);
        streamOS.Marshal(m_dwHeadFrame);
        streamOS.Marshal(m_wLevel);
        streamOS.Marshal(m_dwPK2V2Score);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.UnMarshal(ref m_qwRoleID);
        // Passed by ref so the stream can replace the string reference with the one it reads,
        // since a string cannot be changed in place.
        streamOS.UnMarshal(ref m_strRoleName);
        streamOS.UnMarshal(ref m_bIsOnline);
        streamOS.UnMarshal(ref m_wShenLevel);
        streamOS.UnMarshal(ref m_dwHeadImage);
        streamOS.UnMarshal(ref m_dwHeadFrame);
        streamOS.UnMarshal(ref m_wLevel);
        streamOS.UnMarshal(ref m_dwPK2V2Score);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
        CStringBuilder sbx = (CStringBuilder)sb;
        // Builds TeamMemberData{m_qwRoleID = …, m_strRoleName = …, …}, listing the fields in wire
        // order.
        sbx.Marshal("TeamMemberData{");
        sbx.Marshal("m_qwRoleID = ");
        sbx.Marshal(m_qwRoleID);
        sbx.Marshal(", m_strRoleName = ");
        sbx.Marshal(m_strRoleName);
        sbx.Marshal(", m_bIsOnline = ");
        sbx.Marshal(m_bIsOnline);
        sbx.Marshal(", m_wShenLevel = ");
        sbx.Marshal(m_wShenLevel);
        sbx.Marshal(", m_dwHeadImage = ");
        sbx.Marshal(m_dwHeadImage);
        sbx.Marshal(", m_dwHeadFrame = ");
        sbx.Marshal(m_dwHeadFrame);
        sbx.Marshal(", m_wLevel = ");
        sbx.Marshal(m_wLevel);
        sbx.Marshal(", m_dwPK2V2Score = ");
        sbx.Marshal(m_dwPK2V2Score);
        sbx.Marshal("}");
		return sb;
	}
};
