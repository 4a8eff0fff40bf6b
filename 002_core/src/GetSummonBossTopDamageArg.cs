/*
 * An empty request with no fields, so Marshal and UnMarshal move no data and Clone only returns a
 * new instance from CreateData.
 */
using OBBENOR;

public class GetSummonBossTopDamageArg : CData
{
	public GetSummonBossTopDamageArg()
	{
	}

	public override void Clear()
	{
	}

	public override CData CreateData()
	{
		return new GetSummonBossTopDamageArg();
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
		// The cast fails with InvalidCastException for any other IOctetsStream implementation,
		// although nothing is written.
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
		// The output is only the class name and empty braces.
		cStringBuilder.Marshal("GetSummonBossTopDamageArg{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}
