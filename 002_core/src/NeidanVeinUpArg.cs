/*
 * Carries a pair of unsigned ids as a serializable argument, written and read in the order
 * m_dwNeidanID then m_dwVeinID.
 */
using OBBENOR;

public class NeidanVeinUpArg : CData
{
    public uint m_dwNeidanID;
    public uint m_dwVeinID;

    public NeidanVeinUpArg()
    {
        m_dwNeidanID = 0u;
        m_dwVeinID = 0u;
    }

    public override void Clear()
    {
        m_dwNeidanID = 0u;
        m_dwVeinID = 0u;
    }

    public override CData CreateData()
    {
        return new NeidanVeinUpArg();
    }

    /// <summary>
    /// A round trip through a new COctetsStream yields a separate instance holding the same two
    /// ids.
    /// </summary>
    public override CData Clone()
    {
        IOctetsStream stream = new COctetsStream();
        CData copy = CreateData();
        stream.Marshal(this);
        stream.UnMarshal(copy);
        return copy;
    }

    /// <summary>
    /// The two uints are written back to back with no separator, so UnMarshal must read them in the
    /// same order or the ids would swap.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        os.Marshal(m_dwNeidanID);
        os.Marshal(m_dwVeinID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_dwNeidanID);
        os.UnMarshal(ref m_dwVeinID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("NeidanVeinUpArg{");
        sb.Marshal("m_dwNeidanID = ");
        sb.Marshal(m_dwNeidanID);
        sb.Marshal(", m_dwVeinID = ");
        sb.Marshal(m_dwVeinID);
        sb.Marshal("}");
        return sb;
    }
}
