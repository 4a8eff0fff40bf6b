/*
 * Request argument with no fields. Marshal and UnMarshal only cast the stream and return it, so
 * the encoded body is empty, and Clone yields a fresh empty instance.
 */
using OBBENOR;

public class GetGuildBossHeroListArg : CData
{

	public GetGuildBossHeroListArg()
	{
	}

	public override void Clear()
	{
	}

	public override CData CreateData()
	{
		return new GetGuildBossHeroListArg();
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
		// The cast still runs, so a stream that is not a COctetsStream throws InvalidCastException
		// even though nothing is written.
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
		s.Marshal("GetGuildBossHeroListArg{");
		s.Marshal("}");
		return sb;
	}
}
