/*
 * Carries the outcome of a request: a 16-bit count, a result code and a map from attribute to
 * signed value, moved through a COctetsStream in that order. Clone copies it through a stream
 * round trip. The code defaults to ECRC_SUCCESS both on construction and after Clear.
 */
#region Using directives

using System;
using System.Collections.Generic;
using OBBENOR;

#endregion

public class MeridianUpReqRes : CData
{
    public UInt16 m_wRealCostMeridianAirNumber;

    public ECliRetCode m_eErrCode;

    /// <summary>
    /// SortedDictionary keeps its keys unique and enumerates them in EAttribute key order, so each
    /// attribute appears at most once and any walk over the map sees the entries sorted by key.
    /// </summary>
    public SortedDictionary<EAttribute, Int32> m_oAttributeChangedInfo;

    public MeridianUpReqRes()
    {
        m_wRealCostMeridianAirNumber = 0;
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_oAttributeChangedInfo = new SortedDictionary<EAttribute, Int32>();
    }

    public override void Clear()
    {
        m_wRealCostMeridianAirNumber = 0;
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        // Empties the existing map instead of allocating a new one, so any reference held
        // elsewhere sees the map cleared.
        m_oAttributeChangedInfo.Clear();
    }

    public override CData CreateData()
    {
        return new MeridianUpReqRes();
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
        _os_.Marshal(m_wRealCostMeridianAirNumber);
        _os_.Marshal(m_eErrCode);
        _os_.Marshal(m_oAttributeChangedInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(ref m_wRealCostMeridianAirNumber);
        _os_.UnMarshal(ref m_eErrCode);
        // Passed without ref, so the existing dictionary is filled in place and must be non-null
        // before UnMarshal runs, which the constructor ensures.
        _os_.UnMarshal(m_oAttributeChangedInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("MeridianUpReqRes{");
        _sb_.Marshal("m_wRealCostMeridianAirNumber = ");
        _sb_.Marshal(m_wRealCostMeridianAirNumber);
        _sb_.Marshal(", m_eErrCode = ");
        // ToString gives the enum member's name, or its number when the value matches no named
        // member.
        _sb_.Marshal(m_eErrCode.ToString());
        _sb_.Marshal(", m_oAttributeChangedInfo = ");
        _sb_.Marshal(m_oAttributeChangedInfo);
        _sb_.Marshal("}");
        return sb;
    }
}
