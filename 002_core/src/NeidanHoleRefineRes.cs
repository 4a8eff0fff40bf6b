/*
 * Holds a result code and a map from attribute to signed amount, with the same copy, stream and
 * text support as the other CData types here. Marshal, UnMarshal and MarshalString cast their
 * argument to the concrete COctetsStream or CStringBuilder to reach the collection overloads, so
 * passing any other implementation of those interfaces throws InvalidCastException.
 */
using System.Collections.Generic;
using OBBENOR;

public class NeidanHoleRefineRes : CData
{
    public ECliRetCode m_eResult;
    /// <summary>
    /// SortedDictionary keeps entries ordered by the enum key's value, so marshalled and printed
    /// output lists attributes in that order.
    /// </summary>
    public SortedDictionary<EAttribute, int> m_oAttrChange;

    public NeidanHoleRefineRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oAttrChange = new SortedDictionary<EAttribute, int>();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oAttrChange.Clear();
    }

    public override CData CreateData()
    {
        return new NeidanHoleRefineRes();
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
        stream.Marshal(m_eResult);
        stream.Marshal(m_oAttrChange);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_eResult);
        stream.UnMarshal(m_oAttrChange);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = (CStringBuilder)sb;
        sb.Marshal("NeidanHoleRefineRes{");
        sb.Marshal("m_eResult = ");
        sb.Marshal(m_eResult.ToString());
        sb.Marshal(", m_oAttrChange = ");
        builder.Marshal(m_oAttrChange);
        sb.Marshal("}");
        return sb;
    }
}
