/*
 * Carries one ECliRetCode result as a CData record; Marshal and UnMarshal stream that field alone.
 */
using OBBENOR;

public class KickoutGuildMemberRes : CData
{
public ECliRetCode m_eResult;
public KickoutGuildMemberRes()
{
// A new or cleared instance holds ECRC_SUCCESS rather than an error code, so a result that was
// never set reads as success.
m_eResult = ECliRetCode.ECRC_SUCCESS;
}
public override void Clear()
{
m_eResult = ECliRetCode.ECRC_SUCCESS;
}
public override CData CreateData()
{
return new KickoutGuildMemberRes();
}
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
os2.Marshal(m_eResult);
return os2;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.UnMarshal(ref m_eResult);
return os2;
}
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("KickoutGuildMemberRes{");
sb2.Marshal("m_eResult = ");
// Writes the enum member name via ToString; a value with no named member prints as its number.
sb2.Marshal(m_eResult.ToString());
sb2.Marshal("}");
return sb;
}
}
