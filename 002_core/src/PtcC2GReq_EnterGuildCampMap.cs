/*
 * Defines protocol message 845, which carries one unsigned hero ID. The constructor passes the
 * type number to the base class, the stream methods move only m_dwHeroID, and Clone copies the
 * message by marshalling it into a scratch stream and reading that back into a new instance from
 * CreateData.
 */
using OBBENOR;

public class PtcC2GReq_EnterGuildCampMap : CProtocol
{
/// <summary>
/// Must equal the literal passed to base below; the constructor repeats the number instead of using
/// this constant, so the two change together.
/// </summary>
public const uint PROTOCOL_TYPE = 845;
public uint m_dwHeroID;
public PtcC2GReq_EnterGuildCampMap() : base(845)
{
m_dwHeroID = 0;
}
public override string GetName()
{
return "PtcC2GReq_EnterGuildCampMap";
}
public override ushort GetProfileLevel()
{
return 0;
}
public override void Clear()
{
m_dwHeroID = 0;
}
/// <summary>
/// Returns true unconditionally for this message type.
/// </summary>
public override bool IsCanCache()
{
return true;
}
public override CData CreateData()
{
return new PtcC2GReq_EnterGuildCampMap();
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
os2.Marshal(m_dwHeroID);
return os2;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.UnMarshal(ref m_dwHeroID);
return os2;
}
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("PtcC2GReq_EnterGuildCampMap{");
sb2.Marshal("m_dwHeroID = ");
sb2.Marshal(m_dwHeroID);
sb2.Marshal("}");
return sb;
}
}
