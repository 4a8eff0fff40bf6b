/*
 * Holds a group-creation request made of a name and a public flag, written in that order. Marshal
 * and UnMarshal must keep this order because UnMarshal reads the values back in the sequence
 * Marshal wrote them. Clone writes the object into a new COctetsStream and reads it back into a
 * fresh instance.
 */
using OBBENOR;

public class CreateGroupArg : CData
{
    public string m_strGroupName;
    public bool m_bIsPublic;
    /// <summary>
    /// The name starts as an empty string and the flag as false, and Clear restores both.
    /// </summary>
    public CreateGroupArg()
    {
        m_strGroupName = "";
        m_bIsPublic = false;
    }
    public override void Clear()
    {
        m_strGroupName = "";
        m_bIsPublic = false;
    }
    public override CData CreateData(){ return new CreateGroupArg(); }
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
        os.Marshal(m_strGroupName);
        os.Marshal(m_bIsPublic);
        return os_;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.UnMarshal(ref m_strGroupName);
        os.UnMarshal(ref m_bIsPublic);
        return os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        // The output has the form CreateGroupArg{m_strGroupName = ..., m_bIsPublic = ...}.
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("CreateGroupArg{");
        {
            sb.Marshal("m_strGroupName = ");
            sb.Marshal(m_strGroupName);
        }
        {
            sb.Marshal(", m_bIsPublic = ");
            sb.Marshal(m_bIsPublic);
        }
        sb.Marshal("}");
        return sb_;
    }
}
