/*
 * Serialisable request holding a guild ID and an account ID; Marshal writes them in that order,
 * UnMarshal must read them in the same order, and Clone copies them by a round trip through a new
 * COctetsStream.
 */
using OBBENOR;
public class GetGuildWarStatusArg : CData
{
	public ulong m_qwGuildID;
	public ulong m_qwAccountID;
	public GetGuildWarStatusArg()
	{
		m_qwGuildID = 0;
		m_qwAccountID = 0;
	}
	public override void Clear()
	{
		m_qwGuildID = 0;
		m_qwAccountID = 0;
	}
	public override CData CreateData()
	{
			return new GetGuildWarStatusArg();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
			COctetsStream kos = (COctetsStream)os;
			// Guild ID goes first; swapping these two lines without also swapping UnMarshal would
			// decode each value into the other field, with no type mismatch to catch it, since
			// both are ulong.
			kos.Marshal(m_qwGuildID);
			kos.Marshal(m_qwAccountID);
	return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
			COctetsStream kos = (COctetsStream)os;
			kos.UnMarshal(ref m_qwGuildID);
			kos.UnMarshal(ref m_qwAccountID);
	return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
			CStringBuilder s = (CStringBuilder)sb;
			s.Marshal("GetGuildWarStatusArg{");
			s.Marshal("m_qwGuildID = ");
			s.Marshal(m_qwGuildID);
			s.Marshal(", m_qwAccountID = ");
			s.Marshal(m_qwAccountID);
			s.Marshal("}");
		return sb;
	}
}
