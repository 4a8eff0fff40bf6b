/*
 * Holds one record of configuration values (two unsigned indices, three strings, a 16-bit level
 * and 24 signed stat, cost and ratio values) and moves it through a byte stream or into readable
 * text. Marshal writes the fields to a COctetsStream in a fixed order, and UnMarshal reads them
 * back in that same order, so the two lists must stay matched field for field. Clone copies the
 * record by writing it to a fresh stream and reading it into a blank instance made by CreateData.
 * The constructor and Clear set identical zero and empty-string defaults.
 */
#region Using directives

using System;
using OBBENOR;

#endregion

/// <summary>
/// All fields are public and this class checks none of them, so whatever a caller stores, including
/// negative stat values, is what Marshal writes.
/// </summary>
public class MeridianStructCfgNode : CData
{
    /// <summary>
    /// Unsigned 32-bit, so it spans 0 to 4294967295, and it is the first field written and read.
    /// </summary>
    public uint m_dwMeridianIndex;

    /// <summary>
    /// Starts as an empty string rather than null, both after construction and after Clear; the
    /// same holds for the two other string fields.
    /// </summary>
    public string m_strMeridianName;

    public uint m_dwAcupointIndex;

    public string m_strAcupointName;

    public string m_strAcupointDesc;

    /// <summary>
    /// This field and the next four are signed 32-bit values with no range check, written in the
    /// order declared here.
    /// </summary>
    public Int32 m_nMaxHP;

    public Int32 m_nPhysicsAttack;

    public Int32 m_nPhysicsDefence;

    public Int32 m_nMagicalAttack;

    public Int32 m_nMagicalDefence;

    /// <summary>
    /// Thirteen fields ending in _award run from here down to m_nDamageStrike_award, and they sit
    /// in the stream between the five base stats and m_nAcupointCost.
    /// </summary>
    public Int32 m_nMaxHP_award;

    public Int32 m_nPhysicsAttack_award;

    public Int32 m_nPhysicsDefence_award;

    public Int32 m_nMagicalAttack_award;

    public Int32 m_nMagicalDefence_award;

    public Int32 m_nMortalRate_award;

    public Int32 m_nMortalResistRate_award;

    public Int32 m_nMortalAmplify_award;

    public Int32 m_nMortalReduction_award;

    public Int32 m_nDashRate_award;

    public Int32 m_nDashReduction_award;

    public Int32 m_nDamageResist_award;

    public Int32 m_nDamageStrike_award;

    /// <summary>
    /// Signed 32-bit, placed in stream order between the award block and the five ratio fields.
    /// </summary>
    public Int32 m_nAcupointCost;

    /// <summary>
    /// First of five ratio fields, one for each base stat from HP through magical defence; this
    /// class stores them as plain integers and applies no scale.
    /// </summary>
    public Int32 m_nHPRatio;

    public Int32 m_nPhysicsAttackRatio;

    public Int32 m_nPhysicsDefenceRatio;

    public Int32 m_nMagicalAttackRatio;

    public Int32 m_nMagicalDefenceRatio;

    /// <summary>
    /// UInt16, so it holds 0 to 65535 and is the last field written and read; assigning from an int
    /// needs an explicit cast, which in an unchecked context keeps only the low 16 bits, so 70000
    /// becomes 4464.
    /// </summary>
    public UInt16 m_wHeroLevel;

    /// <summary>
    /// Sets the same defaults that Clear restores, so a new instance and a cleared one match field
    /// for field.
    /// </summary>
    public MeridianStructCfgNode()
    {
        m_dwMeridianIndex = 0;
        m_strMeridianName = "";
        m_dwAcupointIndex = 0;
        m_strAcupointName = "";
        m_strAcupointDesc = "";
        m_nMaxHP = 0;
        m_nPhysicsAttack = 0;
        m_nPhysicsDefence = 0;
        m_nMagicalAttack = 0;
        m_nMagicalDefence = 0;
        m_nMaxHP_award = 0;
        m_nPhysicsAttack_award = 0;
        m_nPhysicsDefence_award = 0;
        m_nMagicalAttack_award = 0;
        m_nMagicalDefence_award = 0;
        m_nMortalRate_award = 0;
        m_nMortalResistRate_award = 0;
        m_nMortalAmplify_award = 0;
        m_nMortalReduction_award = 0;
        m_nDashRate_award = 0;
        m_nDashReduction_award = 0;
        m_nDamageResist_award = 0;
        m_nDamageStrike_award = 0;
        m_nAcupointCost = 0;
        m_nHPRatio = 0;
        m_nPhysicsAttackRatio = 0;
        m_nPhysicsDefenceRatio = 0;
        m_nMagicalAttackRatio = 0;
        m_nMagicalDefenceRatio = 0;
        m_wHeroLevel = 0;
    }

    /// <summary>
    /// Resets the instance in place so one object can be reused. Any field added to the class must
    /// be reset both here and in the constructor.
    /// </summary>
    public override void Clear()
    {
        m_dwMeridianIndex = 0;
        m_strMeridianName = "";
        m_dwAcupointIndex = 0;
        m_strAcupointName = "";
        m_strAcupointDesc = "";
        m_nMaxHP = 0;
        m_nPhysicsAttack = 0;
        m_nPhysicsDefence = 0;
        m_nMagicalAttack = 0;
        m_nMagicalDefence = 0;
        m_nMaxHP_award = 0;
        m_nPhysicsAttack_award = 0;
        m_nPhysicsDefence_award = 0;
        m_nMagicalAttack_award = 0;
        m_nMagicalDefence_award = 0;
        m_nMortalRate_award = 0;
        m_nMortalResistRate_award = 0;
        m_nMortalAmplify_award = 0;
        m_nMortalReduction_award = 0;
        m_nDashRate_award = 0;
        m_nDashReduction_award = 0;
        m_nDamageResist_award = 0;
        m_nDamageStrike_award = 0;
        m_nAcupointCost = 0;
        m_nHPRatio = 0;
        m_nPhysicsAttackRatio = 0;
        m_nPhysicsDefenceRatio = 0;
        m_nMagicalAttackRatio = 0;
        m_nMagicalDefenceRatio = 0;
        m_wHeroLevel = 0;
    }

    /// <summary>
    /// Clone relies on this returning a fresh instance of this exact type, because it unmarshals
    /// this object's bytes into whatever comes back.
    /// </summary>
    public override CData CreateData()
    {
        return new MeridianStructCfgNode();
    }

    /// <summary>
    /// Copies by round trip: this object is written into a new stream and then read into the blank
    /// instance, so the copy carries only what Marshal writes and UnMarshal reads.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream _os_ = new COctetsStream();
        CData _dest_ = CreateData();
        _os_.Marshal(this);
        _os_.UnMarshal(_dest_);
        return _dest_;
    }

    /// <summary>
    /// Writes all thirty fields in declaration order and returns the same stream so that calls can
    /// chain.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException when the stream passed in is any other
        // IOctetsStream implementation, so only a COctetsStream works here.
        COctetsStream _os_ = (COctetsStream) os;
        _os_.Marshal(m_dwMeridianIndex);
        _os_.Marshal(m_strMeridianName);
        _os_.Marshal(m_dwAcupointIndex);
        _os_.Marshal(m_strAcupointName);
        _os_.Marshal(m_strAcupointDesc);
        _os_.Marshal(m_nMaxHP);
        _os_.Marshal(m_nPhysicsAttack);
        _os_.Marshal(m_nPhysicsDefence);
        _os_.Marshal(m_nMagicalAttack);
        _os_.Marshal(m_nMagicalDefence);
        _os_.Marshal(m_nMaxHP_award);
        _os_.Marshal(m_nPhysicsAttack_award);
        _os_.Marshal(m_nPhysicsDefence_award);
        _os_.Marshal(m_nMagicalAttack_award);
        _os_.Marshal(m_nMagicalDefence_award);
        _os_.Marshal(m_nMortalRate_award);
        _os_.Marshal(m_nMortalResistRate_award);
        _os_.Marshal(m_nMortalAmplify_award);
        _os_.Marshal(m_nMortalReduction_award);
        _os_.Marshal(m_nDashRate_award);
        _os_.Marshal(m_nDashReduction_award);
        _os_.Marshal(m_nDamageResist_award);
        _os_.Marshal(m_nDamageStrike_award);
        _os_.Marshal(m_nAcupointCost);
        _os_.Marshal(m_nHPRatio);
        _os_.Marshal(m_nPhysicsAttackRatio);
        _os_.Marshal(m_nPhysicsDefenceRatio);
        _os_.Marshal(m_nMagicalAttackRatio);
        _os_.Marshal(m_nMagicalDefenceRatio);
        _os_.Marshal(m_wHeroLevel);
        return os;
    }

    /// <summary>
    /// Reads the fields back through ref arguments in exactly the order Marshal wrote them; moving,
    /// adding or removing a line on one side only would shift every later field onto the wrong
    /// value.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(ref m_dwMeridianIndex);
        _os_.UnMarshal(ref m_strMeridianName);
        _os_.UnMarshal(ref m_dwAcupointIndex);
        _os_.UnMarshal(ref m_strAcupointName);
        _os_.UnMarshal(ref m_strAcupointDesc);
        _os_.UnMarshal(ref m_nMaxHP);
        _os_.UnMarshal(ref m_nPhysicsAttack);
        _os_.UnMarshal(ref m_nPhysicsDefence);
        _os_.UnMarshal(ref m_nMagicalAttack);
        _os_.UnMarshal(ref m_nMagicalDefence);
        _os_.UnMarshal(ref m_nMaxHP_award);
        _os_.UnMarshal(ref m_nPhysicsAttack_award);
        _os_.UnMarshal(ref m_nPhysicsDefence_award);
        _os_.UnMarshal(ref m_nMagicalAttack_award);
        _os_.UnMarshal(ref m_nMagicalDefence_award);
        _os_.UnMarshal(ref m_nMortalRate_award);
        _os_.UnMarshal(ref m_nMortalResistRate_award);
        _os_.UnMarshal(ref m_nMortalAmplify_award);
        _os_.UnMarshal(ref m_nMortalReduction_award);
        _os_.UnMarshal(ref m_nDashRate_award);
        _os_.UnMarshal(ref m_nDashReduction_award);
        _os_.UnMarshal(ref m_nDamageResist_award);
        _os_.UnMarshal(ref m_nDamageStrike_award);
        _os_.UnMarshal(ref m_nAcupointCost);
        _os_.UnMarshal(ref m_nHPRatio);
        _os_.UnMarshal(ref m_nPhysicsAttackRatio);
        _os_.UnMarshal(ref m_nPhysicsDefenceRatio);
        _os_.UnMarshal(ref m_nMagicalAttackRatio);
        _os_.UnMarshal(ref m_nMagicalDefenceRatio);
        _os_.UnMarshal(ref m_wHeroLevel);
        return os;
    }

    /// <summary>
    /// Builds debug text that starts with the class name and an opening brace, followed by label
    /// and value pairs; every label except the first carries its own leading comma.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("MeridianStructCfgNode{");
        _sb_.Marshal("m_dwMeridianIndex = ");
        _sb_.Marshal(m_dwMeridianIndex);
        _sb_.Marshal(", m_strMeridianName = ");
        _sb_.Marshal(m_strMeridianName);
        _sb_.Marshal(", m_dwAcupointIndex = ");
        _sb_.Marshal(m_dwAcupointIndex);
        _sb_.Marshal(", m_strAcupointName = ");
        _sb_.Marshal(m_strAcupointName);
        _sb_.Marshal(", m_strAcupointDesc = ");
        _sb_.Marshal(m_strAcupointDesc);
        _sb_.Marshal(", m_nMaxHP = ");
        _sb_.Marshal(m_nMaxHP);
        _sb_.Marshal(", m_nPhysicsAttack = ");
        _sb_.Marshal(m_nPhysicsAttack);
        _sb_.Marshal(", m_nPhysicsDefence = ");
        _sb_.Marshal(m_nPhysicsDefence);
        _sb_.Marshal(", m_nMagicalAttack = ");
        _sb_.Marshal(m_nMagicalAttack);
        _sb_.Marshal(", m_nMagicalDefence = ");
        _sb_.Marshal(m_nMagicalDefence);
        _sb_.Marshal(", m_nMaxHP_award = ");
        _sb_.Marshal(m_nMaxHP_award);
        _sb_.Marshal(", m_nPhysicsAttack_award = ");
        _sb_.Marshal(m_nPhysicsAttack_award);
        _sb_.Marshal(", m_nPhysicsDefence_award = ");
        _sb_.Marshal(m_nPhysicsDefence_award);
        _sb_.Marshal(", m_nMagicalAttack_award = ");
        _sb_.Marshal(m_nMagicalAttack_award);
        _sb_.Marshal(", m_nMagicalDefence_award = ");
        _sb_.Marshal(m_nMagicalDefence_award);
        _sb_.Marshal(", m_nMortalRate_award = ");
        _sb_.Marshal(m_nMortalRate_award);
        _sb_.Marshal(", m_nMortalResistRate_award = ");
        _sb_.Marshal(m_nMortalResistRate_award);
        _sb_.Marshal(", m_nMortalAmplify_award = ");
        _sb_.Marshal(m_nMortalAmplify_award);
        _sb_.Marshal(", m_nMortalReduction_award = ");
        _sb_.Marshal(m_nMortalReduction_award);
        _sb_.Marshal(", m_nDashRate_award = ");
        _sb_.Marshal(m_nDashRate_award);
        _sb_.Marshal(", m_nDashReduction_award = ");
        _sb_.Marshal(m_nDashReduction_award);
        _sb_.Marshal(", m_nDamageResist_award = ");
        _sb_.Marshal(m_nDamageResist_award);
        _sb_.Marshal(", m_nDamageStrike_award = ");
        _sb_.Marshal(m_nDamageStrike_award);
        _sb_.Marshal(", m_nAcupointCost = ");
        _sb_.Marshal(m_nAcupointCost);
        _sb_.Marshal(", m_nHPRatio = ");
        _sb_.Marshal(m_nHPRatio);
        _sb_.Marshal(", m_nPhysicsAttackRatio = ");
        _sb_.Marshal(m_nPhysicsAttackRatio);
        _sb_.Marshal(", m_nPhysicsDefenceRatio = ");
        _sb_.Marshal(m_nPhysicsDefenceRatio);
        _sb_.Marshal(", m_nMagicalAttackRatio = ");
        _sb_.Marshal(m_nMagicalAttackRatio);
        _sb_.Marshal(", m_nMagicalDefenceRatio = ");
        _sb_.Marshal(m_nMagicalDefenceRatio);
        _sb_.Marshal(", m_wHeroLevel = ");
        _sb_.Marshal(m_wHeroLevel);
        // The closing brace ends the text, and the builder is returned so callers can keep
        // appending.
        _sb_.Marshal("}");
        return sb;
    }
}
