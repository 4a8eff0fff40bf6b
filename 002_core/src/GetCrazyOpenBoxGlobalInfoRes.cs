/*
 * Holds one unsigned 32-bit global count as a serializable record. Marshal and UnMarshal move that
 * single field through an octets stream, and Clone copies by round-tripping through a temporary
 * stream. Clear and the constructor both leave the count at zero.
 */
using OBBENOR;

public class GetCrazyOpenBoxGlobalInfoRes : CData {
    public uint m_dwGlobalOpenBoxCount; // uint32_t
    public GetCrazyOpenBoxGlobalInfoRes() {
        m_dwGlobalOpenBoxCount = (uint)0;
    }
    
    public override void Clear()
    {
        m_dwGlobalOpenBoxCount = (uint)(0);
    }
    
    public override CData CreateData()
    {
        return new GetCrazyOpenBoxGlobalInfoRes();
    }
    
    public override CData Clone()
    {
        // The copy is only as complete as Marshal and UnMarshal make it. A field added to one
        // method but not the other would come out at its default in every clone.
        COctetsStream tmpStream = new COctetsStream();
        CData copy = CreateData();
        ((IOctetsStream)tmpStream).Marshal(this);
        ((IOctetsStream)tmpStream).UnMarshal(copy);
        return copy;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException for any stream that is not a COctetsStream, even
        // though the write goes through the interface.
        COctetsStream octetsStream = (COctetsStream)os;
        ((IOctetsStream)octetsStream).Marshal(m_dwGlobalOpenBoxCount);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        ((IOctetsStream)octetsStream).UnMarshal(ref m_dwGlobalOpenBoxCount);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder stringBuilder = (CStringBuilder)sb;
        ((IStringBuilder)stringBuilder).Marshal("GetCrazyOpenBoxGlobalInfoRes{");
        ((IStringBuilder)stringBuilder).Marshal("m_dwGlobalOpenBoxCount = ");
        ((IStringBuilder)stringBuilder).Marshal(m_dwGlobalOpenBoxCount);
        ((IStringBuilder)stringBuilder).Marshal("}");
        return sb;
    }
    
}
