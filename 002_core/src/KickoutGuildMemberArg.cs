/*
 * Carries a single 64-bit account ID as a CData argument record. Marshal and UnMarshal move only
 * that field, Clear zeroes it, and Clone copies it through a temporary stream.
 */
using OBBENOR;

public class KickoutGuildMemberArg : CData
{
public ulong m_qwAccountID;
public KickoutGuildMemberArg()
{
m_qwAccountID = 0;
}
public override void Clear()
{
m_qwAccountID = 0;
}
public override CData CreateData()
{
return new KickoutGuildMemberArg();
}
/// <summary>
/// The copy goes through the serializer rather than a field assignment, so it holds whatever
/// Marshal writes.
/// </summary>
public override CData Clone()
{
COctetsStream os = new COctetsStream();
CData rt = CreateData();
os.Marshal(this);
os.UnMarshal(rt);
return rt;
}
public override IOctetsStream Marshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.Marshal(m_qwAccountID);
return os2;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.UnMarshal(ref m_qwAccountID);
return os2;
}
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("KickoutGuildMemberArg{");
sb2.Marshal("m_qwAccountID = ");
sb2.Marshal(m_qwAccountID);
sb2.Marshal("}");
return sb;
}
}
