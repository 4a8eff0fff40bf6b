/*
 * Receives the server's festival package counts, a sorted map from ushort key to ushort count, and
 * installs them on the account's main data. The map is the only field on the wire. Clone
 * round-trips the object through a fresh COctetsStream into a CreateData instance.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateFestivalPackageCount : CProtocol
{
    public const uint PROTOCOL_TYPE = 760;
    /// <summary>
    /// Allocated in the constructor, so Clear and UnMarshal have a map to fill or empty after
    /// construction without a null check.
    /// </summary>
    public SortedDictionary<ushort, ushort> m_oFestivalPackageCount;
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        // The cast throws InvalidCastException if the callback is not a CCore; every Process in
        // these protocols relies on the same cast.
        CCore pCore = (CCore)pNetworkCallBack;
        // Assigns a copy of the message's dictionary, so the account keeps its own instance and
        // is unaffected when this protocol object is cleared or reused.
        pCore.Account.AccountInfo.m_oAccountMainData.m_oFestivalPackageCount = new SortedDictionary<ushort, ushort>(m_oFestivalPackageCount);
    }
    public PtcG2CNtf_UpdateFestivalPackageCount()
        : base(PROTOCOL_TYPE)
    {
        m_oFestivalPackageCount = new SortedDictionary<ushort, ushort>();
    }
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateFestivalPackageCount";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override void Clear()
    {
        m_oFestivalPackageCount.Clear();
    }
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateFestivalPackageCount();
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
        // Marshal and UnMarshal must handle fields in the same order. With one field the order is
        // trivial, but any added field has to go at the same position in both, or Clone and
        // decoding read the wrong bytes.
        oos.Marshal(m_oFestivalPackageCount);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(m_oFestivalPackageCount);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("PtcG2CNtf_UpdateFestivalPackageCount{");
        osb.Marshal("m_oFestivalPackageCount = ");
        osb.Marshal(m_oFestivalPackageCount);
        osb.Marshal("}");

        return sb;
    }
}
