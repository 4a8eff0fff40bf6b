/*
 * Holds one row of per-level numeric settings and moves it through the OBBENOR data framework by
 * overriding the lifecycle and serialization hooks of CData. The constructor and Clear set all 38
 * fields to zero. Marshal writes the fields to a COctetsStream in declaration order, and UnMarshal
 * reads them back in the same order, so together the two define one binary layout. Clone is built
 * on that pair: it writes this object into a fresh stream and reads it into a blank instance from
 * CreateData. MarshalString renders the same fields as one brace-wrapped line of text.
 */
using System;
using OBBENOR;

/// <summary>
/// Five members list every field: the constructor, Clear, Marshal, UnMarshal and MarshalString. A
/// new field must be added to all five, or it is lost from copies and serialized data.
/// </summary>
public class MilitaryLevelCfg : OBBENOR.CData
{
    /// <summary>
    /// This is the only UInt16 field, and every other field is UInt32. It therefore goes through
    /// the stream's UInt16 overloads, not the UInt32 ones.
    /// </summary>
    public UInt16 m_wMilitaryLevel;
    public UInt32 m_dwLevelUpExp;
    /// <summary>
    /// From here the fields come in twelve triples: a drop ID, then a lower bound, then an upper
    /// bound. This class never checks that a lower bound is at most its upper bound, so any such
    /// rule must be kept by the data or by its readers.
    /// </summary>
    public UInt32 m_dwSimpleStartDropID;
    public UInt32 m_dwSimpleStartLoopLowerBound;
    public UInt32 m_dwSimpleStartLoopUpperBound;
    public UInt32 m_dwSimpleEnterDropID;
    public UInt32 m_dwSimpleEnterLoopLowerBound;
    public UInt32 m_dwSimpleEnterLoopUpperBound;
    public UInt32 m_dwNormalStartDropID;
    public UInt32 m_dwNormalStartLoopLowerBound;
    public UInt32 m_dwNormalStartLoopUpperBound;
    public UInt32 m_dwNormalEnterDropID;
    public UInt32 m_dwNormalEnterLoopLowerBound;
    public UInt32 m_dwNormalEnterLoopUpperBound;
    public UInt32 m_dwHardStartDropID;
    public UInt32 m_dwHardStartLoopLowerBound;
    public UInt32 m_dwHardStartLoopUpperBound;
    public UInt32 m_dwHardEnterDropID;
    public UInt32 m_dwHardEnterLoopLowerBound;
    public UInt32 m_dwHardEnterLoopUpperBound;
    public UInt32 m_dwTianTiDropID;
    public UInt32 m_dwTianTiLoopLowerBound;
    public UInt32 m_dwTianTiLoopUpperBound;
    public UInt32 m_dwPK3V3DropID;
    public UInt32 m_dwPK3V3LoopLowerBound;
    public UInt32 m_dwPK3V3LoopUpperBound;
    public UInt32 m_dwGuildWarDropID;
    public UInt32 m_dwGuildWarLoopLowerBound;
    public UInt32 m_dwGuildWarLoopUpperBound;
    public UInt32 m_dwEliteDropID;
    public UInt32 m_dwEliteLoopLowerBound;
    public UInt32 m_dwEliteLoopUpperBound;
    /// <summary>
    /// The last two triples name their bounds without Loop, unlike the ten above. They are still
    /// stored, cleared and serialized exactly like the others.
    /// </summary>
    public UInt32 m_dwMoneyGift1DropID;
    public UInt32 m_dwMoneyGift1LowerBound;
    public UInt32 m_dwMoneyGift1UpperBound;
    public UInt32 m_dwMoneyGift2DropID;
    public UInt32 m_dwMoneyGift2LowerBound;
    public UInt32 m_dwMoneyGift2UpperBound;

    /// <summary>
    /// Assigns zero to every field, which matches the default C# already gives them. These values
    /// must stay identical to those in Clear, so that a cleared instance and a new one look the
    /// same to Clone and Marshal.
    /// </summary>
    public MilitaryLevelCfg()
    {
        m_wMilitaryLevel = 0;
        m_dwLevelUpExp = 0;
        m_dwSimpleStartDropID = 0;
        m_dwSimpleStartLoopLowerBound = 0;
        m_dwSimpleStartLoopUpperBound = 0;
        m_dwSimpleEnterDropID = 0;
        m_dwSimpleEnterLoopLowerBound = 0;
        m_dwSimpleEnterLoopUpperBound = 0;
        m_dwNormalStartDropID = 0;
        m_dwNormalStartLoopLowerBound = 0;
        m_dwNormalStartLoopUpperBound = 0;
        m_dwNormalEnterDropID = 0;
        m_dwNormalEnterLoopLowerBound = 0;
        m_dwNormalEnterLoopUpperBound = 0;
        m_dwHardStartDropID = 0;
        m_dwHardStartLoopLowerBound = 0;
        m_dwHardStartLoopUpperBound = 0;
        m_dwHardEnterDropID = 0;
        m_dwHardEnterLoopLowerBound = 0;
        m_dwHardEnterLoopUpperBound = 0;
        m_dwTianTiDropID = 0;
        m_dwTianTiLoopLowerBound = 0;
        m_dwTianTiLoopUpperBound = 0;
        m_dwPK3V3DropID = 0;
        m_dwPK3V3LoopLowerBound = 0;
        m_dwPK3V3LoopUpperBound = 0;
        m_dwGuildWarDropID = 0;
        m_dwGuildWarLoopLowerBound = 0;
        m_dwGuildWarLoopUpperBound = 0;
        m_dwEliteDropID = 0;
        m_dwEliteLoopLowerBound = 0;
        m_dwEliteLoopUpperBound = 0;
        m_dwMoneyGift1DropID = 0;
        m_dwMoneyGift1LowerBound = 0;
        m_dwMoneyGift1UpperBound = 0;
        m_dwMoneyGift2DropID = 0;
        m_dwMoneyGift2LowerBound = 0;
        m_dwMoneyGift2UpperBound = 0;
    }
    
    /// <summary>
    /// Resets the object in place to the constructor's state, so one instance can be reused for
    /// another row. Any field left out here would carry its old value into the next use.
    /// </summary>
    public override void Clear()
    {
        m_wMilitaryLevel = 0;
        m_dwLevelUpExp = 0;
        m_dwSimpleStartDropID = 0;
        m_dwSimpleStartLoopLowerBound = 0;
        m_dwSimpleStartLoopUpperBound = 0;
        m_dwSimpleEnterDropID = 0;
        m_dwSimpleEnterLoopLowerBound = 0;
        m_dwSimpleEnterLoopUpperBound = 0;
        m_dwNormalStartDropID = 0;
        m_dwNormalStartLoopLowerBound = 0;
        m_dwNormalStartLoopUpperBound = 0;
        m_dwNormalEnterDropID = 0;
        m_dwNormalEnterLoopLowerBound = 0;
        m_dwNormalEnterLoopUpperBound = 0;
        m_dwHardStartDropID = 0;
        m_dwHardStartLoopLowerBound = 0;
        m_dwHardStartLoopUpperBound = 0;
        m_dwHardEnterDropID = 0;
        m_dwHardEnterLoopLowerBound = 0;
        m_dwHardEnterLoopUpperBound = 0;
        m_dwTianTiDropID = 0;
        m_dwTianTiLoopLowerBound = 0;
        m_dwTianTiLoopUpperBound = 0;
        m_dwPK3V3DropID = 0;
        m_dwPK3V3LoopLowerBound = 0;
        m_dwPK3V3LoopUpperBound = 0;
        m_dwGuildWarDropID = 0;
        m_dwGuildWarLoopLowerBound = 0;
        m_dwGuildWarLoopUpperBound = 0;
        m_dwEliteDropID = 0;
        m_dwEliteLoopLowerBound = 0;
        m_dwEliteLoopUpperBound = 0;
        m_dwMoneyGift1DropID = 0;
        m_dwMoneyGift1LowerBound = 0;
        m_dwMoneyGift1UpperBound = 0;
        m_dwMoneyGift2DropID = 0;
        m_dwMoneyGift2LowerBound = 0;
        m_dwMoneyGift2UpperBound = 0;
    }

    /// <summary>
    /// Returns a blank object of this exact type. Clone relies on it so that the copy is a
    /// MilitaryLevelCfg rather than a bare CData.
    /// </summary>
    public override CData CreateData()
    {
        return new MilitaryLevelCfg();
    }

    public override CData Clone()
    {
        // The copy is only as complete as Marshal and UnMarshal are. A field that neither of them
        // handles stays at zero in the copy.
        COctetsStream os = new COctetsStream();
        CData lhs = CreateData();
        // Writing must come first, because UnMarshal on the same stream then consumes the bytes
        // just produced. The result is typed as CData, so callers cast it back to
        // MilitaryLevelCfg.
        os.Marshal(this);
        os.UnMarshal(lhs);

        return lhs;

    }

    public override IOctetsStream Marshal( IOctetsStream os )
    {
        // The interface parameter is cast to the concrete COctetsStream, so any other
        // IOctetsStream implementation throws InvalidCastException before anything is written. The
        // original os is returned so calls can be chained.
        COctetsStream cs = (COctetsStream)os;
        // The order of these calls is the binary layout, and UnMarshal must read the same fields
        // in the same order. For example, swapping the two Simple Start bounds here but not there
        // would make a round trip return them exchanged.
        cs.Marshal(m_wMilitaryLevel);
        cs.Marshal(m_dwLevelUpExp);
        cs.Marshal(m_dwSimpleStartDropID);
        cs.Marshal(m_dwSimpleStartLoopLowerBound);
        cs.Marshal(m_dwSimpleStartLoopUpperBound);
        cs.Marshal(m_dwSimpleEnterDropID);
        cs.Marshal(m_dwSimpleEnterLoopLowerBound);
        cs.Marshal(m_dwSimpleEnterLoopUpperBound);
        cs.Marshal(m_dwNormalStartDropID);
        cs.Marshal(m_dwNormalStartLoopLowerBound);
        cs.Marshal(m_dwNormalStartLoopUpperBound);
        cs.Marshal(m_dwNormalEnterDropID);
        cs.Marshal(m_dwNormalEnterLoopLowerBound);
        cs.Marshal(m_dwNormalEnterLoopUpperBound);
        cs.Marshal(m_dwHardStartDropID);
        cs.Marshal(m_dwHardStartLoopLowerBound);
        cs.Marshal(m_dwHardStartLoopUpperBound);
        cs.Marshal(m_dwHardEnterDropID);
        cs.Marshal(m_dwHardEnterLoopLowerBound);
        cs.Marshal(m_dwHardEnterLoopUpperBound);
        cs.Marshal(m_dwTianTiDropID);
        cs.Marshal(m_dwTianTiLoopLowerBound);
        cs.Marshal(m_dwTianTiLoopUpperBound);
        cs.Marshal(m_dwPK3V3DropID);
        cs.Marshal(m_dwPK3V3LoopLowerBound);
        cs.Marshal(m_dwPK3V3LoopUpperBound);
        cs.Marshal(m_dwGuildWarDropID);
        cs.Marshal(m_dwGuildWarLoopLowerBound);
        cs.Marshal(m_dwGuildWarLoopUpperBound);
        cs.Marshal(m_dwEliteDropID);
        cs.Marshal(m_dwEliteLoopLowerBound);
        cs.Marshal(m_dwEliteLoopUpperBound);
        cs.Marshal(m_dwMoneyGift1DropID);
        cs.Marshal(m_dwMoneyGift1LowerBound);
        cs.Marshal(m_dwMoneyGift1UpperBound);
        cs.Marshal(m_dwMoneyGift2DropID);
        cs.Marshal(m_dwMoneyGift2LowerBound);
        cs.Marshal(m_dwMoneyGift2UpperBound);
        return os;
    }

    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        // Same concrete-type requirement as Marshal. Fields are overwritten in place through ref,
        // and nothing is cleared first. Reading into a used instance still leaves no stale values,
        // because all 38 fields are read.
        COctetsStream cs = (COctetsStream)os;
        // The ref overload is chosen by the field's declared type, so this line reads a UInt16 and
        // every later line reads a UInt32. Changing a type here without the same change in Marshal
        // misaligns every field that follows.
        cs.UnMarshal( ref m_wMilitaryLevel );
        cs.UnMarshal( ref m_dwLevelUpExp );
        cs.UnMarshal( ref m_dwSimpleStartDropID );
        cs.UnMarshal( ref m_dwSimpleStartLoopLowerBound );
        cs.UnMarshal( ref m_dwSimpleStartLoopUpperBound );
        cs.UnMarshal( ref m_dwSimpleEnterDropID );
        cs.UnMarshal( ref m_dwSimpleEnterLoopLowerBound );
        cs.UnMarshal( ref m_dwSimpleEnterLoopUpperBound );
        cs.UnMarshal( ref m_dwNormalStartDropID );
        cs.UnMarshal( ref m_dwNormalStartLoopLowerBound );
        cs.UnMarshal( ref m_dwNormalStartLoopUpperBound );
        cs.UnMarshal( ref m_dwNormalEnterDropID );
        cs.UnMarshal( ref m_dwNormalEnterLoopLowerBound );
        cs.UnMarshal( ref m_dwNormalEnterLoopUpperBound );
        cs.UnMarshal( ref m_dwHardStartDropID );
        cs.UnMarshal( ref m_dwHardStartLoopLowerBound );
        cs.UnMarshal( ref m_dwHardStartLoopUpperBound );
        cs.UnMarshal( ref m_dwHardEnterDropID );
        cs.UnMarshal( ref m_dwHardEnterLoopLowerBound );
        cs.UnMarshal( ref m_dwHardEnterLoopUpperBound );
        cs.UnMarshal( ref m_dwTianTiDropID );
        cs.UnMarshal( ref m_dwTianTiLoopLowerBound );
        cs.UnMarshal( ref m_dwTianTiLoopUpperBound );
        cs.UnMarshal( ref m_dwPK3V3DropID );
        cs.UnMarshal( ref m_dwPK3V3LoopLowerBound );
        cs.UnMarshal( ref m_dwPK3V3LoopUpperBound );
        cs.UnMarshal( ref m_dwGuildWarDropID );
        cs.UnMarshal( ref m_dwGuildWarLoopLowerBound );
        cs.UnMarshal( ref m_dwGuildWarLoopUpperBound );
        cs.UnMarshal( ref m_dwEliteDropID );
        cs.UnMarshal( ref m_dwEliteLoopLowerBound );
        cs.UnMarshal( ref m_dwEliteLoopUpperBound );
        cs.UnMarshal( ref m_dwMoneyGift1DropID );
        cs.UnMarshal( ref m_dwMoneyGift1LowerBound );
        cs.UnMarshal( ref m_dwMoneyGift1UpperBound );
        cs.UnMarshal( ref m_dwMoneyGift2DropID );
        cs.UnMarshal( ref m_dwMoneyGift2LowerBound );
        cs.UnMarshal( ref m_dwMoneyGift2UpperBound );
        return os;
    }

    public override IStringBuilder MarshalString( IStringBuilder sb )
    {
        // Produces readable text rather than bytes, and this class has no reader for it. Its field
        // order therefore affects only how the text looks.
        CStringBuilder csb = (CStringBuilder)sb;
        // This prefix and the closing brace at the end bracket the list. Every label after the
        // first starts with a comma and a space, giving MilitaryLevelCfg{m_wMilitaryLevel = v,
        // m_dwLevelUpExp = v, ...}, where each v is rendered by CStringBuilder.
        csb.Marshal("MilitaryLevelCfg{");
        csb.Marshal("m_wMilitaryLevel = ");csb.Marshal(m_wMilitaryLevel);
        csb.Marshal(", m_dwLevelUpExp = ");csb.Marshal(m_dwLevelUpExp);
        csb.Marshal(", m_dwSimpleStartDropID = ");csb.Marshal(m_dwSimpleStartDropID);
        csb.Marshal(", m_dwSimpleStartLoopLowerBound = ");csb.Marshal(m_dwSimpleStartLoopLowerBound);
        csb.Marshal(", m_dwSimpleStartLoopUpperBound = ");csb.Marshal(m_dwSimpleStartLoopUpperBound);
        csb.Marshal(", m_dwSimpleEnterDropID = ");csb.Marshal(m_dwSimpleEnterDropID);
        csb.Marshal(", m_dwSimpleEnterLoopLowerBound = ");csb.Marshal(m_dwSimpleEnterLoopLowerBound);
        csb.Marshal(", m_dwSimpleEnterLoopUpperBound = ");csb.Marshal(m_dwSimpleEnterLoopUpperBound);
        csb.Marshal(", m_dwNormalStartDropID = ");csb.Marshal(m_dwNormalStartDropID);
        csb.Marshal(", m_dwNormalStartLoopLowerBound = ");csb.Marshal(m_dwNormalStartLoopLowerBound);
        csb.Marshal(", m_dwNormalStartLoopUpperBound = ");csb.Marshal(m_dwNormalStartLoopUpperBound);
        csb.Marshal(", m_dwNormalEnterDropID = ");csb.Marshal(m_dwNormalEnterDropID);
        csb.Marshal(", m_dwNormalEnterLoopLowerBound = ");csb.Marshal(m_dwNormalEnterLoopLowerBound);
        csb.Marshal(", m_dwNormalEnterLoopUpperBound = ");csb.Marshal(m_dwNormalEnterLoopUpperBound);
        csb.Marshal(", m_dwHardStartDropID = ");csb.Marshal(m_dwHardStartDropID);
        csb.Marshal(", m_dwHardStartLoopLowerBound = ");csb.Marshal(m_dwHardStartLoopLowerBound);
        csb.Marshal(", m_dwHardStartLoopUpperBound = ");csb.Marshal(m_dwHardStartLoopUpperBound);
        csb.Marshal(", m_dwHardEnterDropID = ");csb.Marshal(m_dwHardEnterDropID);
        csb.Marshal(", m_dwHardEnterLoopLowerBound = ");csb.Marshal(m_dwHardEnterLoopLowerBound);
        csb.Marshal(", m_dwHardEnterLoopUpperBound = ");csb.Marshal(m_dwHardEnterLoopUpperBound);
        csb.Marshal(", m_dwTianTiDropID = ");csb.Marshal(m_dwTianTiDropID);
        csb.Marshal(", m_dwTianTiLoopLowerBound = ");csb.Marshal(m_dwTianTiLoopLowerBound);
        csb.Marshal(", m_dwTianTiLoopUpperBound = ");csb.Marshal(m_dwTianTiLoopUpperBound);
        csb.Marshal(", m_dwPK3V3DropID = ");csb.Marshal(m_dwPK3V3DropID);
        csb.Marshal(", m_dwPK3V3LoopLowerBound = ");csb.Marshal(m_dwPK3V3LoopLowerBound);
        csb.Marshal(", m_dwPK3V3LoopUpperBound = ");csb.Marshal(m_dwPK3V3LoopUpperBound);
        csb.Marshal(", m_dwGuildWarDropID = ");csb.Marshal(m_dwGuildWarDropID);
        csb.Marshal(", m_dwGuildWarLoopLowerBound = ");csb.Marshal(m_dwGuildWarLoopLowerBound);
        csb.Marshal(", m_dwGuildWarLoopUpperBound = ");csb.Marshal(m_dwGuildWarLoopUpperBound);
        csb.Marshal(", m_dwEliteDropID = ");csb.Marshal(m_dwEliteDropID);
        csb.Marshal(", m_dwEliteLoopLowerBound = ");csb.Marshal(m_dwEliteLoopLowerBound);
        csb.Marshal(", m_dwEliteLoopUpperBound = ");csb.Marshal(m_dwEliteLoopUpperBound);
        csb.Marshal(", m_dwMoneyGift1DropID = ");csb.Marshal(m_dwMoneyGift1DropID);
        csb.Marshal(", m_dwMoneyGift1LowerBound = ");csb.Marshal(m_dwMoneyGift1LowerBound);
        csb.Marshal(", m_dwMoneyGift1UpperBound = ");csb.Marshal(m_dwMoneyGift1UpperBound);
        csb.Marshal(", m_dwMoneyGift2DropID = ");csb.Marshal(m_dwMoneyGift2DropID);
        csb.Marshal(", m_dwMoneyGift2LowerBound = ");csb.Marshal(m_dwMoneyGift2LowerBound);
        csb.Marshal(", m_dwMoneyGift2UpperBound = ");csb.Marshal(m_dwMoneyGift2UpperBound);
        // Closes the brace opened by the type-name prefix. The caller's sb is returned, in the
        // same chaining style as Marshal.
        csb.Marshal("}");
        return sb;
    }

}
