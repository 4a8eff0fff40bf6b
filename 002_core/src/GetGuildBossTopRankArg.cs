/// <summary>
/// Request argument with no fields. Marshal and UnMarshal write and read nothing and return the
/// stream as given, Clear has nothing to reset, and MarshalString renders only the type name and
/// braces, as GetGuildBossTopRankArg{}.
/// </summary>
public class GetGuildBossTopRankArg : OBBENOR.CData
{
	public GetGuildBossTopRankArg()
	{
	}

	public override void Clear()
	{
	}

	public override OBBENOR.CData CreateData()
	{
		return new GetGuildBossTopRankArg();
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

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("GetGuildBossTopRankArg{");
		csb.Marshal("}");
		return sb;
	}
}
