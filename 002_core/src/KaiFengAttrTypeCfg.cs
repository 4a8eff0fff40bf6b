/*
 * Pairs two unsigned IDs, a role and a type, as a CData record. Marshal and UnMarshal move them in
 * the order role then type, and Clone copies them by round-tripping through a temporary stream.
 */
using OBBENOR;

public class KaiFengAttrTypeCfg : CData
{
public uint m_dwRoleID;
public uint m_dwTypeID;
public KaiFengAttrTypeCfg()
{
m_dwRoleID = 0;
m_dwTypeID = 0;
}
public override void Clear()
{
m_dwRoleID = 0;
m_dwTypeID = 0;
}
public override CData CreateData()
{
return new KaiFengAttrTypeCfg();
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
os2.Marshal(m_dwTypeID);
return os2;
}
/// <summary>
/// Reads the role ID before the type ID, mirroring Marshal; swapping the order on either side
/// silently swaps the two values.
/// </summary>
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.UnMarshal(ref m_dwRoleID);
os2.UnMarshal(ref m_dwTypeID);
return os2;
}
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("KaiFengAttrTypeCfg{");
sb2.Marshal("m_dwRoleID = ");
sb2.Marshal(m_dwRoleID);
sb2.Marshal(", m_dwTypeID = ");
sb2.Marshal(m_dwTypeID);
sb2.Marshal("}");
return sb;
}
}
