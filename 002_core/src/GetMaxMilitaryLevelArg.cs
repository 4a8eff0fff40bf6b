/*
 * A request with no fields. Marshal and UnMarshal only cast the stream and move no data, Clone
 * returns a new empty instance, and MarshalString prints the class name in braces.
 */
using OBBENOR;

public class GetMaxMilitaryLevelArg : CData
{
	public GetMaxMilitaryLevelArg()
	{
	}

	public override void Clear()
	{
	}

	public override CData CreateData()
	{
		return new GetMaxMilitaryLevelArg();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast still throws InvalidCastException when os is not a COctetsStream, even though
		// the result is not used.
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("GetMaxMilitaryLevelArg{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}
