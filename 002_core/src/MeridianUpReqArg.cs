/*
 * Carries a role identifier and a 16-bit count across a COctetsStream, with Marshal and UnMarshal
 * handling the identifier first and the count second. Clone copies the object by writing it to a
 * fresh stream and reading that into a new instance from CreateData.
 */
#region Using directives

using System;
using OBBENOR;

#endregion

public class MeridianUpReqArg : CData
{
    public uint m_dwRoleID;

    /// <summary>
    /// UInt16, so the count ranges from 0 to 65535 and a wider value must be cast down before it is
    /// stored.
    /// </summary>
    public UInt16 m_wCostMeridianAirNumber;

    public MeridianUpReqArg()
    {
        m_dwRoleID = 0;
        m_wCostMeridianAirNumber = 0;
    }

    /// <summary>
    /// Restores the constructor's zeros so the instance can be reused.
    /// </summary>
    public override void Clear()
    {
        m_dwRoleID = 0;
        m_wCostMeridianAirNumber = 0;
    }

    public override CData CreateData()
    {
        return new MeridianUpReqArg();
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
        _os_.Marshal(m_dwRoleID);
        _os_.Marshal(m_wCostMeridianAirNumber);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(ref m_dwRoleID);
        _os_.UnMarshal(ref m_wCostMeridianAirNumber);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("MeridianUpReqArg{");
        _sb_.Marshal("m_dwRoleID = ");
        _sb_.Marshal(m_dwRoleID);
        _sb_.Marshal(", m_wCostMeridianAirNumber = ");
        _sb_.Marshal(m_wCostMeridianAirNumber);
        _sb_.Marshal("}");
        return sb;
    }
}
