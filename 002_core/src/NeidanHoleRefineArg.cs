/*
 * Carries three unsigned ids and a count as a message argument that can be copied, written to and
 * read from an octets stream, and rendered as text. Marshal and UnMarshal handle the four fields
 * in one fixed order, and Clone relies on that pair, so any field added must go into both at the
 * same position.
 */
using OBBENOR;

public class NeidanHoleRefineArg : CData
{
    public uint m_dwNeidanID;
    public uint m_dwVeinID;
    public uint m_dwHoleIndex;
    public uint m_dwTimes;

    public NeidanHoleRefineArg()
    {
        m_dwNeidanID = 0u;
        m_dwVeinID = 0u;
        m_dwHoleIndex = 0u;
        m_dwTimes = 0u;
    }

    public override void Clear()
    {
        m_dwNeidanID = 0u;
        m_dwVeinID = 0u;
        m_dwHoleIndex = 0u;
        m_dwTimes = 0u;
    }

    public override CData CreateData()
    {
        return new NeidanHoleRefineArg();
    }

    /// <summary>
    /// Copies by marshalling this object into a fresh COctetsStream and unmarshalling it into a new
    /// instance from CreateData, so the copy is only correct while Marshal and UnMarshal match.
    /// </summary>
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
        os.Marshal(m_dwVeinID);
        os.Marshal(m_dwHoleIndex);
        os.Marshal(m_dwTimes);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_dwNeidanID);
        os.UnMarshal(ref m_dwVeinID);
        os.UnMarshal(ref m_dwHoleIndex);
        os.UnMarshal(ref m_dwTimes);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("NeidanHoleRefineArg{");
        sb.Marshal("m_dwNeidanID = ");
        sb.Marshal(m_dwNeidanID);
        sb.Marshal(", m_dwVeinID = ");
        sb.Marshal(m_dwVeinID);
        sb.Marshal(", m_dwHoleIndex = ");
        sb.Marshal(m_dwHoleIndex);
        sb.Marshal(", m_dwTimes = ");
        sb.Marshal(m_dwTimes);
        sb.Marshal("}");
        return sb;
    }
}
