/*
 * Defines protocol type 129, whose only field is an unsigned unit identifier written by Marshal
 * and read by UnMarshal. Clone copies it through a stream round trip into a new instance from
 * CreateData.
 */
#region Using directives

using System;
using OBBENOR;

#endregion

public class PtcC2GNtf_StartServerAI : CProtocol
{
    /// <summary>
    /// The base constructor receives the literal 129 rather than this constant, so changing one
    /// without the other puts them out of step.
    /// </summary>
    public const uint PROTOCOL_TYPE = 129;

    public uint m_dwUnitID;

    public PtcC2GNtf_StartServerAI() : base(129)
    {
        m_dwUnitID = 0;
    }

    public override string GetName()
    {
        return "PtcC2GNtf_StartServerAI";
    }

    public override UInt16 GetProfileLevel()
    {
        // Returns 3, where each of the request classes alongside it returns 0.
        return 3;
    }

    public override void Clear()
    {
        m_dwUnitID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GNtf_StartServerAI();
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
        // This cast throws InvalidCastException for any stream that is not a COctetsStream.
        COctetsStream _os_ = (COctetsStream) os;
        _os_.Marshal(m_dwUnitID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(ref m_dwUnitID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcC2GNtf_StartServerAI{");
        _sb_.Marshal("m_dwUnitID = ");
        _sb_.Marshal(m_dwUnitID);
        _sb_.Marshal("}");
        return sb;
    }
}
