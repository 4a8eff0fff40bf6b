/*
 * Wraps one GuildCreateData object as a guild-creation request and hands all binary and text
 * conversion to it. Clone rebuilds through a fresh COctetsStream, so the copy gets its own
 * GuildCreateData from the constructor, which UnMarshal then fills.
 */
using OBBENOR;

public class CreateGuildArg : CData
{
    public GuildCreateData m_oGuildCreateData;
    public CreateGuildArg()
    {
        m_oGuildCreateData = new GuildCreateData();
    }
    /// <summary>
    /// Resets the existing nested object instead of replacing it, so any reference to it held
    /// elsewhere also sees the reset.
    /// </summary>
    public override void Clear()
    {
        m_oGuildCreateData.Clear();
    }
    public override CData CreateData(){ return new CreateGuildArg(); }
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
        os.Marshal(m_oGuildCreateData);
        return os_;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // The nested object is passed without ref, so the existing instance is filled in place and
        // no new one is assigned.
        os.UnMarshal(m_oGuildCreateData);
        return os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("CreateGuildArg{");
        {
            sb.Marshal("m_oGuildCreateData = ");
            sb.Marshal(m_oGuildCreateData);
        }
        sb.Marshal("}");
        return sb_;
    }
}
