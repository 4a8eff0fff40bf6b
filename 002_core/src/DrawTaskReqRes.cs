/*
 * Carries a single ECliRetCode result through the OBBENOR CData interface. Marshal writes it to a
 * COctetsStream, UnMarshal reads it back, and MarshalString renders it as text. Clone writes this
 * object into a temporary stream and reads that into a fresh instance from CreateData.
 */
using OBBENOR;
public class DrawTaskReqRes : CData
{
    public DrawTaskReqRes()
    {
        // The field initializer sets 0 first, and the constructor then assigns ECRC_SUCCESS, the
        // same value Clear restores.
        m_eErrCode = (ECliRetCode)((int)ECliRetCode.ECRC_SUCCESS );
    }
    public override  void  Clear()
    {
        m_eErrCode = (ECliRetCode)((int)ECliRetCode.ECRC_SUCCESS );
    }
    public override CData CreateData()
    {
        return new DrawTaskReqRes();
    }
    public override CData Clone()
    {
        IOctetsStream tmpStream = new COctetsStream();
        CData newData = CreateData();
        tmpStream .Marshal(this);
        tmpStream .UnMarshal(newData);
        return newData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // os must be a COctetsStream, otherwise this cast throws InvalidCastException.
        COctetsStream tmpStream = ((COctetsStream)os);
        tmpStream .Marshal(m_eErrCode );
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmpStream = ((COctetsStream)os);
        {
            ECliRetCode temp = ((ECliRetCode)m_eErrCode);
            tmpStream .UnMarshal(ref temp );
            m_eErrCode = ((ECliRetCode)temp );
        }
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb .Marshal("DrawTaskReqRes{");
        sb .Marshal("m_eErrCode = ");
        sb .Marshal(((ECliRetCode)m_eErrCode) .ToString() );
        sb .Marshal("}");
        return sb;
    }
    public ECliRetCode m_eErrCode = 0;
}
