/*
 * Carries a sorted map from account ID to UniformRandData through the OBBENOR CData contract.
 * Marshal and UnMarshal pass the whole map to COctetsStream's map overloads. Clone copies by
 * writing this object into a fresh stream and reading it back into a new instance from CreateData.
 * The map is built with the default ulong comparer, so its entries are enumerated in ascending
 * account ID.
 */
using System.Collections.Generic;

/// <summary>
/// Each player's uniform random seeds, keyed by account ID (EnterSceneInfo.m_oAccountUniformRandData).
/// </summary>
public class AccountUniformRandData : OBBENOR.CData
{
    public SortedDictionary<ulong, UniformRandData> m_oMapUniformRandData = new SortedDictionary<ulong, UniformRandData>();

    public AccountUniformRandData()
    { 
    }

    public override void Clear() 
    { 
        m_oMapUniformRandData.Clear();
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new AccountUniformRandData();
    }

    public override OBBENOR.CData Clone() 
    { 
        COctetsStream os = new COctetsStream();

        OBBENOR.CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);

        return data;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream ios) 
    { 
        // The cast throws InvalidCastException if a different IOctetsStream implementation is
        // passed in.
        COctetsStream os = (COctetsStream)ios;

        os.Marshal(m_oMapUniformRandData);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        os.UnMarshal(m_oMapUniformRandData);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("AccountUniformRandData{");
        sb.Marshal("m_oMapUniformRandData = ");      sb.Marshal(m_oMapUniformRandData);
        sb.Marshal("}");
        return isb;
    }
}
