/*
 * Request argument with no fields. Both stream methods only cast and return, so the encoded body
 * is empty and every instance encodes the same.
 */
using OBBENOR;

public class GetGuildBossRankListArg : CData
{

	public GetGuildBossRankListArg()
	{
	}

	public override void Clear()
	{
	}

	public override CData CreateData()
	{
		return new GetGuildBossRankListArg();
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
		s.Marshal("GetGuildBossRankListArg{");
		s.Marshal("}");
		return sb;
	}
}
