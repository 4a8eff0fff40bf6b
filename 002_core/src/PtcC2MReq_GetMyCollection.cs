/*
 * Defines protocol message 727, which has no payload. Marshal and UnMarshal move no bytes, Clear
 * has nothing to reset, and Clone returns a new empty message.
 */
using OBBENOR;

public class PtcC2MReq_GetMyCollection : CProtocol
{
/// <summary>
/// Kept equal to the 727 passed to the base constructor; the two are written separately and change
/// together.
/// </summary>
public const uint PROTOCOL_TYPE = 727;
public PtcC2MReq_GetMyCollection() : base(727)
{
}
public override string GetName()
{
return "PtcC2MReq_GetMyCollection";
}
public override ushort GetProfileLevel()
{
return 0;
}
public override void Clear()
{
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
return new PtcC2MReq_GetMyCollection();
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
sb2.Marshal("PtcC2MReq_GetMyCollection{");
sb2.Marshal("}");
return sb;
}
}
