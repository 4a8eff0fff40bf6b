/*
 * Holds a task state and two UInt32 counts, m_dwCurCount and m_dwCountReq, and serializes them as
 * CData. The state goes first, then the two counts in that order; UnMarshal reads them back in the
 * same order, and MarshalString prints them. Clone rebuilds a copy by writing into a temporary
 * COctetsStream and reading into a new instance. Nothing here compares or limits the two counts.
 */
using System;
using OBBENOR;
public class TaskShowData : CData
{
    public TaskShowData()
    {
        // The initializer leaves 0, and this line then sets TASK_STATE_NONE; Clear restores the
        // same three values.
        m_eTaskState = (ETaskState)((byte)ETaskState.TASK_STATE_NONE );
        m_dwCurCount = 0;
        m_dwCountReq = 0;
    }
    public override  void  Clear()
    {
        m_eTaskState = (ETaskState)((byte)ETaskState.TASK_STATE_NONE );
        m_dwCurCount = 0;
        m_dwCountReq = 0;
    }
    public override CData CreateData()
    {
        return new TaskShowData();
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
        // The enum overload exists only on COctetsStream, so os must be one; otherwise this cast
        // throws InvalidCastException.
        COctetsStream tmpStream = ((COctetsStream)os);
        tmpStream .Marshal(m_eTaskState );
        os .Marshal(((System.UInt32)m_dwCurCount) );
        os .Marshal(((System.UInt32)m_dwCountReq) );
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmpStream = ((COctetsStream)os);
        {
            ETaskState temp = ((ETaskState)m_eTaskState);
            tmpStream .UnMarshal(ref temp );
            m_eTaskState = ((ETaskState)temp );
        }
        {
            // Seeds temp with the current value so the by-ref read can overwrite it, then stores
            // it back.
            System.UInt32 temp = ((System.UInt32)m_dwCurCount);
            os .UnMarshal(ref temp );
            m_dwCurCount = ((System.UInt32)temp );
        }
        {
            System.UInt32 temp = ((System.UInt32)m_dwCountReq);
            os .UnMarshal(ref temp );
            m_dwCountReq = ((System.UInt32)temp );
        }
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb .Marshal("TaskShowData{");
        sb .Marshal("m_eTaskState = ");
        // Prints the member name, or the number if the value matches no ETaskState member.
        sb .Marshal(((ETaskState)m_eTaskState) .ToString() );
        sb .Marshal(", m_dwCurCount = ");
        sb .Marshal(((System.UInt32)m_dwCurCount) );
        sb .Marshal(", m_dwCountReq = ");
        sb .Marshal(((System.UInt32)m_dwCountReq) );
        sb .Marshal("}");
        return sb;
    }
    public ETaskState m_eTaskState = 0;
    public System.UInt32 m_dwCurCount = 0;
    public System.UInt32 m_dwCountReq = 0;
}
