/*
 * Wraps a single unsigned id as a serializable argument; Marshal writes and UnMarshal reads just
 * that one value, so its stream form is one uint, and Clone copies it by a round trip through a
 * new COctetsStream.
 */
using OBBENOR;

public class NeidanLevelUpArg : CData
{
    public uint m_dwNeidanID;

    public NeidanLevelUpArg()
    {
        m_dwNeidanID = 0u;
    }

    /// <summary>
    /// Restores the zero set by the constructor.
    /// </summary>
    public override void Clear()
    {
        m_dwNeidanID = 0u;
    }

    public override CData CreateData()
    {
        return new NeidanLevelUpArg();
    }

    public override CData Clone()
    {
        IOctetsStream stream = new COctetsStream();
        CData copy = CreateData();
        stream.Marshal(this);
        stream.UnMarshal(copy);
        return copy;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        os.Marshal(m_dwNeidanID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_dwNeidanID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("NeidanLevelUpArg{");
        sb.Marshal("m_dwNeidanID = ");
        sb.Marshal(m_dwNeidanID);
        sb.Marshal("}");
        return sb;
    }
}
