/*
 * Holds one unsigned 32-bit count as a serializable record. Marshal and UnMarshal write and read
 * that single field through an octets stream. Clone copies by passing the object through a
 * temporary stream, and MarshalString renders a readable text form.
 */
using OBBENOR;

public class CrazyOpenBoxOpenBoxArg : CData {
    public uint m_dwOpenBoxCount; // uint32_t
    public CrazyOpenBoxOpenBoxArg() {
        m_dwOpenBoxCount = (uint)0;
    }
    
    public override void Clear()
    {
        m_dwOpenBoxCount = (uint)(0);
    }
    
    public override CData CreateData()
    {
        return new CrazyOpenBoxOpenBoxArg();
    }
    
    public override CData Clone()
    {
        // The copy comes from serializing into a fresh stream and then deserializing into a new
        // instance from CreateData. Copies therefore keep only what Marshal writes and UnMarshal
        // reads back, so both must change together.
        COctetsStream tmpStream = new COctetsStream();
        CData copy = CreateData();
        ((IOctetsStream)tmpStream).Marshal(this);
        ((IOctetsStream)tmpStream).UnMarshal(copy);
        return copy;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if the caller passes any IOctetsStream that is not
        // a COctetsStream.
        COctetsStream octetsStream = (COctetsStream)os;
        ((IOctetsStream)octetsStream).Marshal(m_dwOpenBoxCount);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        ((IOctetsStream)octetsStream).UnMarshal(ref m_dwOpenBoxCount);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder stringBuilder = (CStringBuilder)sb;
        ((IStringBuilder)stringBuilder).Marshal("CrazyOpenBoxOpenBoxArg{");
        ((IStringBuilder)stringBuilder).Marshal("m_dwOpenBoxCount = ");
        ((IStringBuilder)stringBuilder).Marshal(m_dwOpenBoxCount);
        ((IStringBuilder)stringBuilder).Marshal("}");
        return sb;
    }
    
}
