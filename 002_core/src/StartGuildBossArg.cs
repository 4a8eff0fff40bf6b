/// <summary>
/// Argument with no payload: nothing is written or read and Clear has no state. Clone yields a
/// fresh empty instance after an empty round trip, and MarshalString produces StartGuildBossArg{}
/// with nothing between the braces.
/// </summary>
public class StartGuildBossArg : OBBENOR.CData
{
	public StartGuildBossArg()
	{
	}

	public override void Clear()
	{
	}

	public override OBBENOR.CData CreateData()
	{
		return new StartGuildBossArg();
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
		csb.Marshal("StartGuildBossArg{");
		csb.Marshal("}");
		return sb;
	}
}
