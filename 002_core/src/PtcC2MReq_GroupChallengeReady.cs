/*
 * Defines protocol message 442, which carries one boolean ready flag. The flag starts false, the
 * stream methods move only that field, and Clone copies the message by marshalling it into a
 * scratch stream and unmarshalling into a new instance.
 */
using OBBENOR;

public class PtcC2MReq_GroupChallengeReady : CProtocol
{
public const uint PROTOCOL_TYPE = 442;
public bool m_bIsReady;
public PtcC2MReq_GroupChallengeReady() : base(442)
{
// A new or cleared message reports not ready; the flag becomes true only when it is assigned or
// read from a stream.
m_bIsReady = false;
}
public override string GetName()
{
return "PtcC2MReq_GroupChallengeReady";
}
public override ushort GetProfileLevel()
{
return 0;
}
public override void Clear()
{
m_bIsReady = false;
}
public override bool IsCanCache()
{
return true;
}
public override CData CreateData()
{
return new PtcC2MReq_GroupChallengeReady();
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
os2.Marshal(m_bIsReady);
return os2;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
// Overwrites the flag from the stream; with one field the read order matches Marshal trivially.
os2.UnMarshal(ref m_bIsReady);
return os2;
}
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("PtcC2MReq_GroupChallengeReady{");
sb2.Marshal("m_bIsReady = ");
sb2.Marshal(m_bIsReady);
sb2.Marshal("}");
return sb;
}
}
