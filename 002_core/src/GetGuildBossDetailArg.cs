/*
 * Request argument holding one 16-bit position value; Marshal and UnMarshal move only that ushort,
 * and Clone copies it by writing to and reading from a new COctetsStream.
 */
using OBBENOR;

public class GetGuildBossDetailArg : CData
{
	/// <summary>
	/// Ranges from 0 to 65535; 0 is both the default and the value after Clear.
	/// </summary>
	public ushort m_wPosition;

	public GetGuildBossDetailArg()
	{
		m_wPosition = 0;
	}

	public override void Clear()
	{
		m_wPosition = 0;
	}

	public override CData CreateData()
	{
		return new GetGuildBossDetailArg();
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
		s.Marshal(m_wPosition);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.UnMarshal(ref m_wPosition);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("GetGuildBossDetailArg{");
		s.Marshal("m_wPosition = ");
		s.Marshal(m_wPosition);
		s.Marshal("}");
		return sb;
	}
}
