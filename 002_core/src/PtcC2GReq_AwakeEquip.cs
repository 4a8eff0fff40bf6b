/*
 * Defines protocol type 878, whose only field is an unsigned hero identifier written by Marshal
 * and read by UnMarshal. Clone copies the object through a stream round trip into a new instance
 * from CreateData.
 */
#region Using directives

using System;
using OBBENOR;

#endregion

public class PtcC2GReq_AwakeEquip : CProtocol
{
    /// <summary>
    /// Must match the literal 878 given to the base constructor, which does not read this constant.
    /// </summary>
    public const uint PROTOCOL_TYPE = 878;

    public uint m_dwHeroID;

    public PtcC2GReq_AwakeEquip() : base(878)
    {
        m_dwHeroID = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_AwakeEquip";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwHeroID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_AwakeEquip();
    }

    public override CData Clone()
    {
        COctetsStream _os_ = new COctetsStream();
        CData _dest_ = CreateData();
        _os_.Marshal(this);
        _os_.UnMarshal(_dest_);
        return _dest_;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.Marshal(m_dwHeroID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(ref m_dwHeroID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcC2GReq_AwakeEquip{");
        _sb_.Marshal("m_dwHeroID = ");
        _sb_.Marshal(m_dwHeroID);
        _sb_.Marshal("}");
        return sb;
    }
}
