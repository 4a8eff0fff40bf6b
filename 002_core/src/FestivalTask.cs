/*
 * Holds a UInt32 ID, an open and a close date string, and a list of UInt16 task IDs, and moves
 * them as CData. Marshal writes the four fields in that fixed order, UnMarshal reads them back in
 * the same order, and MarshalString prints them with their names. Clone writes this object into a
 * temporary COctetsStream and reads that into a new instance from CreateData, so the copy holds
 * exactly what Marshal writes. A new field must go at the same position in Marshal and UnMarshal,
 * or every field after it is misread.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
public class FestivalTask : CData
{
    public FestivalTask()
    {
        m_dwID = 0;
        m_strOpenDate = "";
        m_strCloseDate = "";
        m_oTaskIDs = new System.Collections.Generic.List< System.UInt16 >( );
    }
    public override  void  Clear()
    {
        m_dwID = 0;
        m_strOpenDate = "";
        m_strCloseDate = "";
        // List.Clear empties the same list object instead of replacing it, so any code holding a
        // reference to m_oTaskIDs then sees an empty list.
        m_oTaskIDs .Clear ();
    }
    public override CData CreateData()
    {
        return new FestivalTask();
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
        COctetsStream tmpStream = ((COctetsStream)os);
        os .Marshal(((System.UInt32)m_dwID) );
        os .Marshal(((System.String)m_strOpenDate) );
        os .Marshal(((System.String)m_strCloseDate) );
        // The list overload is on COctetsStream, hence the cast at the top; passing any other
        // IOctetsStream makes that cast throw.
        tmpStream .Marshal(((System.Collections.Generic.List< System.UInt16 > )m_oTaskIDs) );
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmpStream = ((COctetsStream)os);
        {
            System.UInt32 temp = ((System.UInt32)m_dwID);
            os .UnMarshal(ref temp );
            m_dwID = ((System.UInt32)temp );
        }
        {
            System.String temp = ((System.String)m_strOpenDate);
            os .UnMarshal(ref temp );
            m_strOpenDate = ((System.String)temp );
        }
        {
            System.String temp = ((System.String)m_strCloseDate);
            os .UnMarshal(ref temp );
            m_strCloseDate = ((System.String)temp );
        }
        // Reads into the list object already held, so m_oTaskIDs must not be null here.
        tmpStream .UnMarshal(((System.Collections.Generic.List< System.UInt16 > )m_oTaskIDs ));
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmpStream = ((CStringBuilder)sb);
        sb .Marshal("FestivalTask{");
        sb .Marshal("m_dwID = ");
        sb .Marshal(((System.UInt32)m_dwID) );
        sb .Marshal(", m_strOpenDate = ");
        sb .Marshal(((System.String)m_strOpenDate) );
        sb .Marshal(", m_strCloseDate = ");
        sb .Marshal(((System.String)m_strCloseDate) );
        sb .Marshal(", m_oTaskIDs = ");
        // The list overload is on CStringBuilder, so sb must be one.
        tmpStream .Marshal(((System.Collections.Generic.List< System.UInt16 > )m_oTaskIDs) );
        sb .Marshal("}");
        return sb;
    }
    public System.UInt32 m_dwID = 0;
    public System.String m_strOpenDate = "";
    public System.String m_strCloseDate = "";
    public System.Collections.Generic.List< System.UInt16 > m_oTaskIDs;
}
