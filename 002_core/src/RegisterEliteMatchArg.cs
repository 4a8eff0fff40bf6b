/*
 * Defines an empty CData message with no fields. Marshal and UnMarshal leave the stream as they
 * found it, Clear does nothing, and Clone returns a fresh instance.
 */
using OBBENOR;
public class RegisterEliteMatchArg : CData
{
	public RegisterEliteMatchArg()
	{
	}
	public override void Clear()
	{
		;
	}
	public override CData CreateData()
	{
		return new RegisterEliteMatchArg();
	}
	public override CData Clone()
	{
		COctetsStream kStream = new COctetsStream();
		CData kData = CreateData();
		kStream.Marshal(this);
		kStream.UnMarshal(kData);
		return kData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		return os;
	}
	/// <summary>
	/// Prints only the class name and braces, since there is nothing else to show.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("RegisterEliteMatchArg{");
		kStringBuilder.Marshal("}");
		return sb;
	}
}
