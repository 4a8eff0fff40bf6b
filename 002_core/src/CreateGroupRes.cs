/*
 * Carries the ECliRetCode result of a group-creation request as its only field. It is marshalled
 * as one value and copied by Clone through a fresh COctetsStream. MarshalString prints the code by
 * name.
 */
using OBBENOR;

public class CreateGroupRes : CData
{
    public ECliRetCode m_eResult;
    /// <summary>
    /// ECRC_SUCCESS is the default here and after Clear, so an instance that is never filled from a
    /// stream reads as success.
    /// </summary>
    public CreateGroupRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override CData CreateData(){ return new CreateGroupRes(); }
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
        sb.Marshal("CreateGroupRes{");
        {
            sb.Marshal("m_eResult = ");
            sb.Marshal(m_eResult.ToString());
        }
        sb.Marshal("}");
        return sb_;
    }
}
