/*
 * Carries the ECliRetCode result of a guild-dismissal request. The single value is written and
 * read by Marshal and UnMarshal, copied by Clone through a fresh COctetsStream, and printed by
 * name in MarshalString.
 */
using OBBENOR;

public class DismissGuildRes : CData
{
    public ECliRetCode m_eResult;
    /// <summary>
    /// ECRC_SUCCESS is the starting value and is restored by Clear, so a response that was never
    /// filled reports success.
    /// </summary>
    public DismissGuildRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override CData CreateData(){ return new DismissGuildRes(); }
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
        sb.Marshal("DismissGuildRes{");
        {
            sb.Marshal("m_eResult = ");
            sb.Marshal(m_eResult.ToString());
        }
        sb.Marshal("}");
        return sb_;
    }
}
