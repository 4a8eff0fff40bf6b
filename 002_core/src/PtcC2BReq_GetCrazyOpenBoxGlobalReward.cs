/*
 * A protocol message with type number 1461 that carries one unsigned global count. It reports its
 * name, profile level 0, and true from IsCanCache. It serializes the count through an octets
 * stream and copies itself by round-tripping through a temporary stream.
 */
using System;
using OBBENOR;

public class PtcC2BReq_GetCrazyOpenBoxGlobalReward : CProtocol {
    /// <summary>
    /// The constant equals the literal passed to the base constructor below, so a change to one
    /// must be made to the other.
    /// </summary>
    public const uint PROTOCOL_TYPE = (uint)1461u;
    public uint m_dwGlobalCount; // uint32_t
    /// <summary>
    /// The base class receives the type number here; the count starts at zero, which is also the
    /// value Clear restores.
    /// </summary>
    public PtcC2BReq_GetCrazyOpenBoxGlobalReward() : base((uint)1461u) {
        m_dwGlobalCount = (uint)0;
    }
    
    public override String GetName()
    {
        // The returned name is the class name as a literal, so it does not follow a rename of the
        // class.
        return "PtcC2BReq_GetCrazyOpenBoxGlobalReward";
    }
    
    public override UInt16 GetProfileLevel()
    {
        return (ushort)(0);
    }
    
    public override void Clear()
    {
        m_dwGlobalCount = (uint)(0);
    }
    
    public override bool IsCanCache()
    {
        // Always true, whatever the field value.
        return true;
    }
    
    public override CData CreateData()
    {
        return new PtcC2BReq_GetCrazyOpenBoxGlobalReward();
    }
    
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData copy = CreateData();
        ((IOctetsStream)tmpStream).Marshal(this);
        ((IOctetsStream)tmpStream).UnMarshal(copy);
        return copy;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        ((IOctetsStream)octetsStream).Marshal(m_dwGlobalCount);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        ((IOctetsStream)octetsStream).UnMarshal(ref m_dwGlobalCount);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder stringBuilder = (CStringBuilder)sb;
        ((IStringBuilder)stringBuilder).Marshal("PtcC2BReq_GetCrazyOpenBoxGlobalReward{");
        ((IStringBuilder)stringBuilder).Marshal("m_dwGlobalCount = ");
        ((IStringBuilder)stringBuilder).Marshal(m_dwGlobalCount);
        ((IStringBuilder)stringBuilder).Marshal("}");
        return sb;
    }
    
}
