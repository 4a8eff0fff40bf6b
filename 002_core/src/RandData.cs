/// <summary>
/// One random seed handed out by the server for a battle.
/// </summary>
public class RandData : OBBENOR.CData
{
    /// <summary>
    /// The only field, and the only thing written to or read from the stream.
    /// </summary>
    public uint m_dwSeed;

    public RandData()
    { 
        // 0 is both the starting value and what Clear restores.
        m_dwSeed = 0;
    }

    public override void Clear() 
    { 
        m_dwSeed = 0;
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new RandData();
    }

    /// <summary>
    /// Copies by marshalling this seed into a temporary stream and unmarshalling it into a fresh
    /// RandData.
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

        os.Marshal(m_dwSeed);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        // Reads the uint back in place through the ref argument.
        os.UnMarshal(ref m_dwSeed);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("RandData{");
        sb.Marshal("m_dwSeed = ");      sb.Marshal(m_dwSeed);
        sb.Marshal("}");
        return isb;
    }
}
