/*
 * Defines protocol message 687, which carries one 64-bit member ID. The constructor passes the
 * type number to the base class, Marshal and UnMarshal move only m_qwMemberID, and Clone copies
 * the message through a temporary stream.
 */
using OBBENOR;

public class PtcC2MReq_KickCollection : CProtocol
{
/// <summary>
/// Must equal the 687 given to the base constructor; the number is repeated there, so the two
/// change together.
/// </summary>
public const uint PROTOCOL_TYPE = 687;
public ulong m_qwMemberID;
public PtcC2MReq_KickCollection() : base(687)
{
m_qwMemberID = 0;
}
public override string GetName()
{
return "PtcC2MReq_KickCollection";
}
public override ushort GetProfileLevel()
{
return 0;
}
public override void Clear()
{
m_qwMemberID = 0;
}
public override bool IsCanCache()
{
return true;
}
public override CData CreateData()
{
return new PtcC2MReq_KickCollection();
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
os2.Marshal(m_qwMemberID);
return os2;
}
/// <summary>
/// Reads the member ID back; Marshal writes the same ulong field, so the two stay in step.
/// </summary>
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.UnMarshal(ref m_qwMemberID);
return os2;
}
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("PtcC2MReq_KickCollection{");
sb2.Marshal("m_qwMemberID = ");
sb2.Marshal(m_qwMemberID);
sb2.Marshal("}");
return sb;
}
}
