/*
 * Defines protocol type 602, which carries a template identifier and a flag that Marshal writes
 * and UnMarshal reads in that order. Clone copies the object through a stream round trip, and
 * Clear restores 0 and false.
 */
#region Using directives

using System;
using OBBENOR;

#endregion

public class PtcC2GReq_AutoSkillLevelup : CProtocol
{
    /// <summary>
    /// Keep this equal to the literal 602 passed to the base constructor, which repeats the number
    /// instead of reading this constant.
    /// </summary>
    public const uint PROTOCOL_TYPE = 602;

    public uint m_dwTemplateID;

    public bool m_bAwake;

    public PtcC2GReq_AutoSkillLevelup() : base(602)
    {
        m_dwTemplateID = 0;
        m_bAwake = false;
    }

    public override string GetName()
    {
        return "PtcC2GReq_AutoSkillLevelup";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwTemplateID = 0;
        m_bAwake = false;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_AutoSkillLevelup();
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
        _os_.Marshal(m_dwTemplateID);
        _os_.Marshal(m_bAwake);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        // The read order must match Marshal, identifier first and flag second; otherwise the bytes
        // would be read back as the wrong types.
        _os_.UnMarshal(ref m_dwTemplateID);
        _os_.UnMarshal(ref m_bAwake);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcC2GReq_AutoSkillLevelup{");
        _sb_.Marshal("m_dwTemplateID = ");
        _sb_.Marshal(m_dwTemplateID);
        _sb_.Marshal(", m_bAwake = ");
        _sb_.Marshal(m_bAwake);
        _sb_.Marshal("}");
        return sb;
    }
}
