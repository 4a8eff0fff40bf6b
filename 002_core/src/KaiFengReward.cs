/*
 * Carries a ushort enemy head count and a uint drop ID. The stream methods write and read them in
 * that order, and Clone copies by marshalling into a scratch stream and unmarshalling into a new
 * instance.
 */
using OBBENOR;

public class KaiFengReward : CData
{
public ushort m_wEnemyHeadCount;
public uint m_dwDropID;
public KaiFengReward()
{
m_wEnemyHeadCount = 0;
m_dwDropID = 0;
}
public override void Clear()
{
m_wEnemyHeadCount = 0;
m_dwDropID = 0;
}
public override CData CreateData()
{
return new KaiFengReward();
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
/// UnMarshal must read the ushort field before the uint one, matching this order, or both values
/// come out wrong.
/// </summary>
public override IOctetsStream Marshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.Marshal(m_wEnemyHeadCount);
os2.Marshal(m_dwDropID);
return os2;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.UnMarshal(ref m_wEnemyHeadCount);
os2.UnMarshal(ref m_dwDropID);
return os2;
}
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("KaiFengReward{");
sb2.Marshal("m_wEnemyHeadCount = ");
sb2.Marshal(m_wEnemyHeadCount);
sb2.Marshal(", m_dwDropID = ");
sb2.Marshal(m_dwDropID);
sb2.Marshal("}");
return sb;
}
}
