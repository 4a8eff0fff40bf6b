/*
 * Defines protocol message 1013, which carries one unsigned role ID. The constructor hands the
 * type number to the base class, Marshal and UnMarshal move only m_dwRoleID, and Clone copies the
 * message by round-tripping it through a temporary stream into a new instance.
 */
using OBBENOR;

public class PtcC2GReq_ReviveGuildWarHeroOutside : CProtocol
{
/// <summary>
/// Must equal the 1013 passed to the base constructor; the number is written twice, so the two
/// values change together.
/// </summary>
public const uint PROTOCOL_TYPE = 1013;
public uint m_dwRoleID;
public PtcC2GReq_ReviveGuildWarHeroOutside() : base(1013)
{
m_dwRoleID = 0;
}
public override string GetName()
{
return "PtcC2GReq_ReviveGuildWarHeroOutside";
}
public override ushort GetProfileLevel()
{
return 0;
}
public override void Clear()
{
m_dwRoleID = 0;
}
public override bool IsCanCache()
{
return true;
}
public override CData CreateData()
{
return new PtcC2GReq_ReviveGuildWarHeroOutside();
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
os2.Marshal(m_dwRoleID);
return os2;
}
/// <summary>
/// Reads the single role ID; a field added later must be read here in the same position Marshal
/// writes it.
/// </summary>
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.UnMarshal(ref m_dwRoleID);
return os2;
}
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("PtcC2GReq_ReviveGuildWarHeroOutside{");
sb2.Marshal("m_dwRoleID = ");
sb2.Marshal(m_dwRoleID);
sb2.Marshal("}");
return sb;
}
}
