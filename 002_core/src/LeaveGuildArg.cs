/*
 * Defines an argument record with no fields: Marshal and UnMarshal write and read nothing, Clear
 * does nothing, and Clone yields a fresh empty instance.
 */
using OBBENOR;

public class LeaveGuildArg : CData
{
public LeaveGuildArg()
{
}
public override void Clear()
{
}
public override CData CreateData()
{
return new LeaveGuildArg();
}
public override CData Clone()
{
COctetsStream os = new COctetsStream();
CData rt = CreateData();
os.Marshal(this);
os.UnMarshal(rt);
return rt;
}
/// <summary>
/// The cast still runs, so a stream that is not a COctetsStream throws even though no bytes are
/// written.
/// </summary>
public override IOctetsStream Marshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
return os2;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
return os2;
}
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("LeaveGuildArg{");
sb2.Marshal("}");
return sb;
}
}
