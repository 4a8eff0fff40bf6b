/*
 * Copies two start-server day values from the server, one for this server and one for the first
 * zone, into the account's shop bag. Both are uint fields, written and read in the order start
 * day, then first-zone start day. A change to that order in one method must be mirrored in the
 * other. Clone relies on that pair, marshalling this object and unmarshalling into a CreateData
 * instance.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateStartServerDay : CProtocol
{
    public const uint PROTOCOL_TYPE = 776;
    public UInt32 m_dwStartServerDay;
    public UInt32 m_dwFirstZoneStartServerDay;
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        pCore.Account.ShopBag.StartServerDay = m_dwStartServerDay;
        // Both setters run on every message, so a zero on the wire overwrites an earlier value
        // instead of being skipped.
        pCore.Account.ShopBag.FirstZoneStartServerDay = m_dwFirstZoneStartServerDay;
    }
    public PtcG2CNtf_UpdateStartServerDay()
        : base(PROTOCOL_TYPE)
    {
        m_dwStartServerDay = 0;
        m_dwFirstZoneStartServerDay = 0;
    }
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateStartServerDay";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override void Clear()
    {
        m_dwStartServerDay = 0;
        m_dwFirstZoneStartServerDay = 0;
    }

    /// <summary>
    /// Returns a constant true, so every instance of this message reports itself cacheable through
    /// IsCanCache.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateStartServerDay();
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
        oos.Marshal(m_dwStartServerDay);
        oos.Marshal(m_dwFirstZoneStartServerDay);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_dwStartServerDay);
        oos.UnMarshal(ref m_dwFirstZoneStartServerDay);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("PtcG2CNtf_UpdateStartServerDay{");
        osb.Marshal("m_dwStartServerDay = ");
        osb.Marshal(m_dwStartServerDay);
        osb.Marshal(", m_dwFirstZoneStartServerDay = ");
        osb.Marshal(m_dwFirstZoneStartServerDay);
        osb.Marshal("}");

        return sb;
    }
}
