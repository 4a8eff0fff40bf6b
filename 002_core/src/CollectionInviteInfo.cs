/*
 * Holds one account entry (a name, a level, head image and frame IDs and a friend flag) and
 * converts it to and from a COctetsStream in a fixed field order. Marshal and UnMarshal must visit
 * the six fields in the same sequence, because UnMarshal reads back values in the order Marshal
 * wrote them. Clone makes its copy by writing this object into a fresh stream and reading it back
 * into a new instance from CreateData. The copy therefore holds exactly what those two methods
 * carry.
 */
using OBBENOR;

public class CollectionInviteInfo : CData
{
    public ulong m_qwAccountID;
    public string m_strAccountName;
    public ushort m_wLevel;
    public uint m_dwHeadImageID;
    public bool m_bIsFriend;
    public uint m_dwHeadFrameID;
    /// <summary>
    /// These defaults match Clear, so a new instance and a cleared one carry the same values; a
    /// field added later needs setting in both places.
    /// </summary>
    public CollectionInviteInfo()
    {
        m_qwAccountID = 0;
        m_strAccountName = "";
        m_wLevel = 0;
        m_dwHeadImageID = 0;
        m_bIsFriend = false;
        m_dwHeadFrameID = 0;
    }
    public override void Clear()
    {
        m_qwAccountID = 0;
        m_strAccountName = "";
        m_wLevel = 0;
        m_dwHeadImageID = 0;
        m_bIsFriend = false;
        m_dwHeadFrameID = 0;
    }
    public override CData CreateData(){ return new CollectionInviteInfo(); }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    /// <summary>
    /// Casting to COctetsStream throws InvalidCastException for any other IOctetsStream
    /// implementation. The argument itself is returned, so calls can be chained.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.Marshal(m_qwAccountID);
        os.Marshal(m_strAccountName);
        os.Marshal(m_wLevel);
        os.Marshal(m_dwHeadImageID);
        os.Marshal(m_bIsFriend);
        os.Marshal(m_dwHeadFrameID);
        return os_;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.UnMarshal(ref m_qwAccountID);
        os.UnMarshal(ref m_strAccountName);
        os.UnMarshal(ref m_wLevel);
        os.UnMarshal(ref m_dwHeadImageID);
        os.UnMarshal(ref m_bIsFriend);
        os.UnMarshal(ref m_dwHeadFrameID);
        return os_;
    }
    /// <summary>
    /// Writes a text form that starts with the type name and lists each field as a labelled pair in
    /// the same order as the binary layout.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("CollectionInviteInfo{");
        {
            sb.Marshal("m_qwAccountID = ");
            sb.Marshal(m_qwAccountID);
        }
        {
            sb.Marshal(", m_strAccountName = ");
            sb.Marshal(m_strAccountName);
        }
        {
            sb.Marshal(", m_wLevel = ");
            sb.Marshal(m_wLevel);
        }
        {
            sb.Marshal(", m_dwHeadImageID = ");
            sb.Marshal(m_dwHeadImageID);
        }
        {
            sb.Marshal(", m_bIsFriend = ");
            sb.Marshal(m_bIsFriend);
        }
        {
            sb.Marshal(", m_dwHeadFrameID = ");
            sb.Marshal(m_dwHeadFrameID);
        }
        sb.Marshal("}");
        return sb_;
    }
}
