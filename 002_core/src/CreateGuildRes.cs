/*
 * Carries the ECliRetCode result of a guild-creation request. Marshal and UnMarshal handle that
 * one value, Clone copies it through a temporary COctetsStream, and MarshalString writes the
 * code's name.
 */
using OBBENOR;

public class CreateGuildRes : CData
{
    public ECliRetCode m_eResult;
    /// <summary>
    /// Construction and Clear both default to ECRC_SUCCESS, so a reset result is indistinguishable
    /// from a successful one.
    /// </summary>
    public CreateGuildRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override CData CreateData(){ return new CreateGuildRes(); }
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
        os.Marshal(m_eResult);
        return os_;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.UnMarshal(ref m_eResult);
        return os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("CreateGuildRes{");
        {
            sb.Marshal("m_eResult = ");
            sb.Marshal(m_eResult.ToString());
        }
        sb.Marshal("}");
        return sb_;
    }
}
