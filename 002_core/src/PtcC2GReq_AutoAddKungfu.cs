/*
 * Defines protocol type 606, whose only serialized field is an unsigned template identifier. The
 * constructor and Clear both zero that field, and Clone copies the object through a stream round
 * trip.
 */
#region Using directives

using System;
using OBBENOR;

#endregion

public class PtcC2GReq_AutoAddKungfu : CProtocol
{
    /// <summary>
    /// Must equal the literal 606 passed to the base constructor below, because that call does not
    /// read this constant.
    /// </summary>
    public const uint PROTOCOL_TYPE = 606;

    public uint m_dwTemplateID;

    public PtcC2GReq_AutoAddKungfu() : base(606)
    {
        m_dwTemplateID = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_AutoAddKungfu";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwTemplateID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_AutoAddKungfu();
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
        // This cast throws InvalidCastException for any stream that is not a COctetsStream, even
        // one that implements IOctetsStream.
        COctetsStream _os_ = (COctetsStream) os;
        _os_.Marshal(m_dwTemplateID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(ref m_dwTemplateID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcC2GReq_AutoAddKungfu{");
        _sb_.Marshal("m_dwTemplateID = ");
        _sb_.Marshal(m_dwTemplateID);
        _sb_.Marshal("}");
        return sb;
    }
}
