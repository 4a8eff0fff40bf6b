/*
 * Carries one ECliRetCode result, streamed alone by Marshal and UnMarshal and printed by member
 * name in MarshalString.
 */
using OBBENOR;

public class LeaveGuildRes : CData
{
public ECliRetCode m_eResult;
public LeaveGuildRes()
{
// Starts at ECRC_SUCCESS and Clear resets it to ECRC_SUCCESS, so an instance that was never filled
// reads as success.
m_eResult = ECliRetCode.ECRC_SUCCESS;
}
public override void Clear()
{
m_eResult = ECliRetCode.ECRC_SUCCESS;
}
public override CData CreateData()
{
return new LeaveGuildRes();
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
/// <summary>
/// Replaces m_eResult with the value read from the stream, so the constructor default only survives
/// if nothing is unmarshalled.
/// </summary>
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.UnMarshal(ref m_eResult);
return os2;
}
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("LeaveGuildRes{");
sb2.Marshal("m_eResult = ");
sb2.Marshal(m_eResult.ToString());
sb2.Marshal("}");
return sb;
}
}
