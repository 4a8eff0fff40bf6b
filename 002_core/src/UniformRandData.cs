/*
 * Holds a list of RandData seeds and moves it through COctetsStream as one list, with each entry
 * handled by RandData's own Marshal and UnMarshal.
 */
using System.Collections.Generic;

/// <summary>
/// The seeds one player uses in a battle, so that every side draws the same numbers.
/// </summary>
public class UniformRandData : OBBENOR.CData
{
    /// <summary>
    /// Created with the object; Clear empties it and UnMarshal is handed this same list.
    /// </summary>
    public List<RandData> m_oVecRandData = new List<RandData>();

    public UniformRandData()
    { 
    }

    public override void Clear() 
    { 
        m_oVecRandData.Clear();
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new UniformRandData();
    }

    /// <summary>
    /// Copies through a temporary stream, so the copy gets its own list and its own RandData
    /// entries.
    /// </summary>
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
        COctetsStream os = (COctetsStream)ios;

        // The list travels as a whole; its element layout is RandData's.
        os.Marshal(m_oVecRandData);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        os.UnMarshal(m_oVecRandData);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("UniformRandData{");
        sb.Marshal("m_oVecRandData = ");      sb.Marshal(m_oVecRandData);
        sb.Marshal("}");
        return isb;
    }
}
