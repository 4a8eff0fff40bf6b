/*
 * Wraps a single ulong member id as a one-field CData. Marshal writes only that id, UnMarshal
 * reads it back, and Clone copies it through a fresh COctetsStream.
 */
using OBBENOR;



public class InviteCollectionMemberArg : CData
{
    /// <summary>
    /// Zero is both the constructor value and the value Clear restores.
    /// </summary>
    public ulong m_qwMemberID;

    public InviteCollectionMemberArg()
    {
        m_qwMemberID = 0;
    }

    public override void Clear()
    {
        m_qwMemberID = 0;
    }

    public override CData CreateData()
    {
        return new InviteCollectionMemberArg();
    }

    /// <summary>
    /// Even for one field, the copy is made by serializing, so Clone stays correct as long as any
    /// added field goes into both Marshal and UnMarshal.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oos = new COctetsStream();
        CData ret = this.CreateData();
        oos.Marshal(this);
        oos.UnMarshal(ret);
        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_qwMemberID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_qwMemberID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        sb.Marshal("InviteCollectionMemberArg{");
        sb.Marshal("m_qwMemberID = ");
        sb.Marshal(m_qwMemberID);
        sb.Marshal("}");
        return sb;
    }
}
