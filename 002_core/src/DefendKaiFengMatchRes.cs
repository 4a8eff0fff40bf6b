/*
 * Carries the ECliRetCode result of a DefendKaiFeng match request as one marshalled value. Clone
 * copies it by writing to and reading from a fresh COctetsStream, and MarshalString prints the
 * code's enum name.
 */
using OBBENOR;

public class DefendKaiFengMatchRes : CData
{
    public ECliRetCode m_eResult;
    /// <summary>
    /// The result defaults to ECRC_SUCCESS both here and in Clear, so an empty response reads as
    /// success.
    /// </summary>
    public DefendKaiFengMatchRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override CData CreateData(){ return new DefendKaiFengMatchRes(); }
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
        sb.Marshal("DefendKaiFengMatchRes{");
        {
            sb.Marshal("m_eResult = ");
            sb.Marshal(m_eResult.ToString());
        }
        sb.Marshal("}");
        return sb_;
    }
}
