/*
 * Request argument with no fields; Marshal and UnMarshal move nothing, so the message body is
 * empty.
 */
using OBBENOR;

public class GetGuildBossStatusArg : CData
{

	public GetGuildBossStatusArg()
	{
	}

	public override void Clear()
	{
	}

	public override CData CreateData()
	{
		return new GetGuildBossStatusArg();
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
		// The cast runs even with nothing to write, so a stream of another type throws
		// InvalidCastException.
		COctetsStream s = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("GetGuildBossStatusArg{");
		s.Marshal("}");
		return sb;
	}
}
