/*
 * Receives a sorted map of VIP week package times, keyed by ushort with uint values, and installs
 * it on the account's main data. The map is the only field on the wire. Clone copies it by
 * marshalling into a new COctetsStream and unmarshalling into a CreateData instance.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateLastVipWeekPackageTime : CProtocol
{
    public const uint PROTOCOL_TYPE = 1039;
    public SortedDictionary<ushort, uint> m_oMapLastVipWeekPackageTime;
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // Assigns the reference, not a copy, so the account and this protocol object then hold the
        // same dictionary. A later Clear or UnMarshal on this object would therefore also change
        // the account's map.
        pCore.Account.AccountInfo.m_oAccountMainData.m_oMapLastVipWeekPackageTime = m_oMapLastVipWeekPackageTime;
    }
    public PtcG2CNtf_UpdateLastVipWeekPackageTime()
        : base(PROTOCOL_TYPE)
    {
        // Allocated here so Clear and UnMarshal have a map to work on after construction.
        m_oMapLastVipWeekPackageTime = new SortedDictionary<ushort, uint>();
    }
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateLastVipWeekPackageTime";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override void Clear()
    {
        m_oMapLastVipWeekPackageTime.Clear();
    }
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateLastVipWeekPackageTime();
    }
    public override CData Clone()
    {
        IOctetsStream os = new COctetsStream();
        os.Marshal(this);
        CData oData = CreateData();
        os.UnMarshal(oData);

        return oData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_oMapLastVipWeekPackageTime);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(m_oMapLastVipWeekPackageTime);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("PtcG2CNtf_UpdateLastVipWeekPackageTime{");
        osb.Marshal("m_oMapLastVipWeekPackageTime = ");
        osb.Marshal(m_oMapLastVipWeekPackageTime);
        osb.Marshal("}");

        return sb;
    }
}
