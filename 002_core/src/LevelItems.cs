/*
 * Pairs an ItemChangeInfo with a UInt16 player level for the OBBENOR CData stream. The nested
 * object is written first through its own CData marshaling, then the level, and UnMarshal reads
 * them in that same order.
 */
using System;
using OBBENOR;
public class LevelItems : CData
{
    public LevelItems()
    {
        m_oItems = new ItemChangeInfo();
        m_wPlayerLevel = 0;
    }
    public override  void  Clear()
    {
        // Clears the existing ItemChangeInfo in place rather than allocating a new one.
        m_oItems .Clear ();
        m_wPlayerLevel = 0;
    }
    public override CData CreateData()
    {
        return new LevelItems();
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
        os .Marshal(((CData)m_oItems) );
        os .Marshal(m_wPlayerLevel );
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Reads into the ItemChangeInfo already held, so m_oItems must not be null; the
        // constructor sets it unless it is reassigned later.
        os .UnMarshal(((CData)m_oItems) );
        {
            System.UInt16 temp = m_wPlayerLevel;
            os .UnMarshal(ref temp );
            m_wPlayerLevel = temp;
        }
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb .Marshal("LevelItems{");
        sb .Marshal("m_oItems = ");
        sb .Marshal(((CData)m_oItems) );
        sb .Marshal(", m_wPlayerLevel = ");
        sb .Marshal(m_wPlayerLevel );
        sb .Marshal("}");
        return sb;
    }
    public ItemChangeInfo m_oItems;
    public System.UInt16 m_wPlayerLevel = 0;
}
