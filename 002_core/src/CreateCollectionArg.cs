/*
 * Packs a request to create a collection: its name, an ECollectionType and a public flag, written
 * in that order. UnMarshal reads the type through a uint temporary and casts it back without any
 * range check. Clone copies the object by marshalling it into a fresh COctetsStream and reading it
 * back into a new instance.
 */
using OBBENOR;

public class CreateCollectionArg : CData
{
    public string m_strCollectionName;
    public ECollectionType m_eCollectionType;
    public bool m_bIsPublic;
    /// <summary>
    /// COLLECTION_DEFEND_KAIFENG is the default type for both a new and a cleared instance, and the
    /// name starts as an empty string rather than null.
    /// </summary>
    public CreateCollectionArg()
    {
        m_strCollectionName = "";
        m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
        m_bIsPublic = false;
    }
    public override void Clear()
    {
        m_strCollectionName = "";
        m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
        m_bIsPublic = false;
    }
    public override CData CreateData(){ return new CreateCollectionArg(); }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.Marshal(m_strCollectionName);
        os.Marshal(m_eCollectionType);
        os.Marshal(m_bIsPublic);
        return os_;
    }
    /// <summary>
    /// The three reads must keep the write order of Marshal: name, then type, then flag.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.UnMarshal(ref m_strCollectionName);
        { uint t = (uint)(m_eCollectionType); os.UnMarshal(ref t); m_eCollectionType = (ECollectionType)(t); }
        os.UnMarshal(ref m_bIsPublic);
        return os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("CreateCollectionArg{");
        {
            sb.Marshal("m_strCollectionName = ");
            sb.Marshal(m_strCollectionName);
        }
        {
            sb.Marshal(", m_eCollectionType = ");
            // The type is written by its enum name through ToString, not as a number.
            sb.Marshal(m_eCollectionType.ToString());
        }
        {
            sb.Marshal(", m_bIsPublic = ");
            sb.Marshal(m_bIsPublic);
        }
        sb.Marshal("}");
        return sb_;
    }
}
