/*
 * Groups two sorted maps and two scalars: UInt64 finish-state values keyed by Byte, TaskDataInfo
 * objects keyed by UInt16, a UInt16 activity value and a Byte box value. Marshal writes them in
 * that order, with the maps going through COctetsStream overloads and the scalars through
 * IOctetsStream. UnMarshal must read them in the identical order. Clone writes this object into a
 * temporary stream and reads it into a fresh instance from CreateData, so the copy holds exactly
 * what Marshal writes.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
public class TaskBagDBData : CData
{
    public TaskBagDBData()
    {
        // SortedDictionary keeps entries ordered by key, so enumerating either map yields keys in
        // ascending order.
        m_oTaskFinishState = new System.Collections.Generic.SortedDictionary< System.Byte, System.UInt64 >( );
        m_oCurTask = new System.Collections.Generic.SortedDictionary< System.UInt16, TaskDataInfo >( );
        m_wCurActivity = 0;
        m_btBoxReceive = 0;
    }
    public override  void  Clear()
    {
        // Both maps are emptied in place, so outside references to them remain valid and become
        // empty.
        m_oTaskFinishState .Clear ();
        m_oCurTask .Clear ();
        m_wCurActivity = 0;
        m_btBoxReceive = 0;
    }
    public override CData CreateData()
    {
        return new TaskBagDBData();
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
        // The map overloads exist only on COctetsStream, so os must be one; otherwise this cast
        // throws InvalidCastException.
        COctetsStream tmpStream = ((COctetsStream)os);
        tmpStream .Marshal(((System.Collections.Generic.SortedDictionary< System.Byte, System.UInt64 > )m_oTaskFinishState) );
        tmpStream .Marshal(((System.Collections.Generic.SortedDictionary< System.UInt16, TaskDataInfo > )m_oCurTask) );
        // The scalars follow both maps, so when the data is read back their position depends on
        // how long the encoded maps are.
        os .Marshal(((System.UInt16)m_wCurActivity) );
        os .Marshal(((System.Byte)m_btBoxReceive) );
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmpStream = ((COctetsStream)os);
        // Fills the map objects already held, so neither map may be null; the constructor creates
        // both.
        tmpStream .UnMarshal(((System.Collections.Generic.SortedDictionary< System.Byte, System.UInt64 > )m_oTaskFinishState) );
        tmpStream .UnMarshal(((System.Collections.Generic.SortedDictionary< System.UInt16, TaskDataInfo > )m_oCurTask) );
        {
            System.UInt16 temp = ((System.UInt16)m_wCurActivity);
            os .UnMarshal(ref temp );
            m_wCurActivity = ((System.UInt16)temp );
        }
        {
            System.Byte temp = ((System.Byte)m_btBoxReceive);
            os .UnMarshal(ref temp );
            m_btBoxReceive = ((System.Byte)temp );
        }
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmpStream = ((CStringBuilder)sb);
        sb .Marshal("TaskBagDBData{");
        sb .Marshal("m_oTaskFinishState = ");
        tmpStream .Marshal(((System.Collections.Generic.SortedDictionary< System.Byte, System.UInt64 > )m_oTaskFinishState) );
        sb .Marshal(", m_oCurTask = ");
        tmpStream .Marshal(((System.Collections.Generic.SortedDictionary< System.UInt16, TaskDataInfo > )m_oCurTask) );
        sb .Marshal(", m_wCurActivity = ");
        sb .Marshal(((System.UInt16)m_wCurActivity) );
        sb .Marshal(", m_btBoxReceive = ");
        // Widened to Int32 so the Int32 overload is chosen and the byte prints as a number.
        sb .Marshal(((System.Int32)m_btBoxReceive) );
        sb .Marshal("}");
        return sb;
    }
    public System.Collections.Generic.SortedDictionary< System.Byte, System.UInt64 > m_oTaskFinishState;
    /// <summary>
    /// Keyed by UInt16, with each value a full TaskDataInfo that carries its own state and
    /// counters.
    /// </summary>
    public System.Collections.Generic.SortedDictionary< System.UInt16, TaskDataInfo > m_oCurTask;
    public System.UInt16 m_wCurActivity = 0;
    public System.Byte m_btBoxReceive = 0;
}
