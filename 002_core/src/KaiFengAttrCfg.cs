/*
 * Holds one record of fourteen numeric values, an unsigned ID followed by thirteen signed integer
 * stats. Marshal writes them to a COctetsStream in declaration order and UnMarshal reads them back
 * in that same order. Clone copies the record by chaining the two through a scratch stream, and
 * MarshalString renders a name = value text form.
 */
using OBBENOR;

public class KaiFengAttrCfg : CData
{
public uint m_dwID;
public int m_nHP;
public int m_nPhysicsAttack;
public int m_nMagicalAttack;
public int m_nPhysicsDefence;
public int m_nMagicalDefence;
public int m_nMortalRate;
public int m_nMortalResistRate;
public int m_nMortalAmplify;
public int m_nMortalReduction;
public int m_nDashRate;
public int m_nDashReduction;
public int m_nDamageResist;
public int m_nDamageStrike;
public KaiFengAttrCfg()
{
m_dwID = 0;
m_nHP = 0;
m_nPhysicsAttack = 0;
m_nMagicalAttack = 0;
m_nPhysicsDefence = 0;
m_nMagicalDefence = 0;
m_nMortalRate = 0;
m_nMortalResistRate = 0;
m_nMortalAmplify = 0;
m_nMortalReduction = 0;
m_nDashRate = 0;
m_nDashReduction = 0;
m_nDamageResist = 0;
m_nDamageStrike = 0;
}
/// <summary>
/// Resets the same fields the constructor sets, so a cleared instance marshals exactly like a new
/// one. A field added to the class belongs here and in both stream methods.
/// </summary>
public override void Clear()
{
m_dwID = 0;
m_nHP = 0;
m_nPhysicsAttack = 0;
m_nMagicalAttack = 0;
m_nPhysicsDefence = 0;
m_nMagicalDefence = 0;
m_nMortalRate = 0;
m_nMortalResistRate = 0;
m_nMortalAmplify = 0;
m_nMortalReduction = 0;
m_nDashRate = 0;
m_nDashReduction = 0;
m_nDamageResist = 0;
m_nDamageStrike = 0;
}
public override CData CreateData()
{
return new KaiFengAttrCfg();
}
/// <summary>
/// Copies by value: this record is written into a fresh stream, then those bytes are read into a
/// new instance from CreateData, so the copy holds only what Marshal and UnMarshal both handle.
/// </summary>
public override CData Clone()
{
COctetsStream os = new COctetsStream();
CData rt = CreateData();
os.Marshal(this);
os.UnMarshal(rt);
return rt;
}
/// <summary>
/// The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream. This
/// write order is the wire layout; UnMarshal must read in exactly this order, or every later field
/// shifts.
/// </summary>
public override IOctetsStream Marshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.Marshal(m_dwID);
os2.Marshal(m_nHP);
os2.Marshal(m_nPhysicsAttack);
os2.Marshal(m_nMagicalAttack);
os2.Marshal(m_nPhysicsDefence);
os2.Marshal(m_nMagicalDefence);
os2.Marshal(m_nMortalRate);
os2.Marshal(m_nMortalResistRate);
os2.Marshal(m_nMortalAmplify);
os2.Marshal(m_nMortalReduction);
os2.Marshal(m_nDashRate);
os2.Marshal(m_nDashReduction);
os2.Marshal(m_nDamageResist);
os2.Marshal(m_nDamageStrike);
return os2;
}
/// <summary>
/// Overwrites each field by ref in the sequence Marshal wrote them.
/// </summary>
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream os2 = (COctetsStream)os;
os2.UnMarshal(ref m_dwID);
os2.UnMarshal(ref m_nHP);
os2.UnMarshal(ref m_nPhysicsAttack);
os2.UnMarshal(ref m_nMagicalAttack);
os2.UnMarshal(ref m_nPhysicsDefence);
os2.UnMarshal(ref m_nMagicalDefence);
os2.UnMarshal(ref m_nMortalRate);
os2.UnMarshal(ref m_nMortalResistRate);
os2.UnMarshal(ref m_nMortalAmplify);
os2.UnMarshal(ref m_nMortalReduction);
os2.UnMarshal(ref m_nDashRate);
os2.UnMarshal(ref m_nDashReduction);
os2.UnMarshal(ref m_nDamageResist);
os2.UnMarshal(ref m_nDamageStrike);
return os2;
}
/// <summary>
/// Builds text such as KaiFengAttrCfg{m_dwID = 0, m_nHP = 0, ...} and returns the builder it was
/// given.
/// </summary>
public override IStringBuilder MarshalString(IStringBuilder sb)
{
CStringBuilder sb2 = (CStringBuilder)sb;
sb2.Marshal("KaiFengAttrCfg{");
sb2.Marshal("m_dwID = ");
sb2.Marshal(m_dwID);
sb2.Marshal(", m_nHP = ");
sb2.Marshal(m_nHP);
sb2.Marshal(", m_nPhysicsAttack = ");
sb2.Marshal(m_nPhysicsAttack);
sb2.Marshal(", m_nMagicalAttack = ");
sb2.Marshal(m_nMagicalAttack);
sb2.Marshal(", m_nPhysicsDefence = ");
sb2.Marshal(m_nPhysicsDefence);
sb2.Marshal(", m_nMagicalDefence = ");
sb2.Marshal(m_nMagicalDefence);
sb2.Marshal(", m_nMortalRate = ");
sb2.Marshal(m_nMortalRate);
sb2.Marshal(", m_nMortalResistRate = ");
sb2.Marshal(m_nMortalResistRate);
sb2.Marshal(", m_nMortalAmplify = ");
sb2.Marshal(m_nMortalAmplify);
sb2.Marshal(", m_nMortalReduction = ");
sb2.Marshal(m_nMortalReduction);
sb2.Marshal(", m_nDashRate = ");
sb2.Marshal(m_nDashRate);
sb2.Marshal(", m_nDashReduction = ");
sb2.Marshal(m_nDashReduction);
sb2.Marshal(", m_nDamageResist = ");
sb2.Marshal(m_nDamageResist);
sb2.Marshal(", m_nDamageStrike = ");
sb2.Marshal(m_nDamageStrike);
sb2.Marshal("}");
return sb;
}
}
