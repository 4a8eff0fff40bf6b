/*
 * Links one unsigned id to a sorted map from unsigned key to 16-bit value, and supports copy,
 * stream and text output like the other types here. The id is written and read first, then the
 * whole map through the COctetsStream overload, so any reader of the stream must follow that
 * order.
 */
using System.Collections.Generic;
using OBBENOR;

public class NeidanTaskCfg : CData
{
    public uint m_dwNeidanID;
    /// <summary>
    /// Because this is a SortedDictionary, a key appears at most once and entries come out in
    /// ascending key order when marshalled or printed.
    /// </summary>
    public SortedDictionary<uint, ushort> m_oNeedTask;

    public NeidanTaskCfg()
    {
        m_dwNeidanID = 0u;
        m_oNeedTask = new SortedDictionary<uint, ushort>();
    }

    public override void Clear()
    {
        m_dwNeidanID = 0u;
        m_oNeedTask.Clear();
    }

    public override CData CreateData()
    {
        return new NeidanTaskCfg();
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
        COctetsStream stream = (COctetsStream)os;
        os.Marshal(m_dwNeidanID);
        stream.Marshal(m_oNeedTask);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref m_dwNeidanID);
        stream.UnMarshal(m_oNeedTask);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = (CStringBuilder)sb;
        sb.Marshal("NeidanTaskCfg{");
        sb.Marshal("m_dwNeidanID = ");
        sb.Marshal(m_dwNeidanID);
        sb.Marshal(", m_oNeedTask = ");
        builder.Marshal(m_oNeedTask);
        sb.Marshal("}");
        return sb;
    }
}
