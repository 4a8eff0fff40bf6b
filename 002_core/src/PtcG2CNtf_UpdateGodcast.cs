/*
 * Applies a server push of one weapon's godcast data. Process finds the weapon through WeaponMgr
 * by m_dwWeaponID and, when it exists, gives it a clone of the received GodcastInfo. An unknown
 * weapon ID changes nothing. On the wire the weapon ID comes first, followed by the GodcastInfo.
 */
using OBBENOR;

using core;
using GameCore;

public class PtcG2CNtf_UpdateGodcast : CProtocol
{
    public const uint PROTOCOL_TYPE = 1378;

    public uint m_dwWeaponID;
    public GodcastInfo m_oGodcastInfo;

    // Ntf消息处理
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        WeaponInfo oWeaponInfo = core.item.WeaponMgr.GetWeaponInfo(m_dwWeaponID);
        if (null != oWeaponInfo)
        {
            // A clone is stored because Clear empties m_oGodcastInfo in place, which would
            // otherwise also wipe the weapon's data.
            oWeaponInfo.m_oGodcastInfo = m_oGodcastInfo.Clone() as GodcastInfo;
        }
    }

    public PtcG2CNtf_UpdateGodcast()
        : base(PROTOCOL_TYPE)
    {
        m_dwWeaponID = 0;
        // Allocated up front so UnMarshal and Clear always have an object to fill or empty.
        m_oGodcastInfo = new GodcastInfo();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_UpdateGodcast";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwWeaponID = 0;
        m_oGodcastInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateGodcast();
    }

    public override CData Clone()
    {
        IOctetsStream oTmp = new COctetsStream();
        CData oClone = CreateData();

        oTmp.Marshal(this);
        oTmp.UnMarshal(oClone);
        return oClone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        os.Marshal(m_dwWeaponID);
        os.Marshal(m_oGodcastInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        // The uint is read through ref because it is a value type; the read order mirrors Marshal.
        os.UnMarshal(ref m_dwWeaponID);
        os.UnMarshal(m_oGodcastInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        sb.Marshal("PtcG2CNtf_UpdateGodcast{");
        sb.Marshal("m_dwWeaponID = "); sb.Marshal(m_dwWeaponID);
        sb.Marshal(", m_oGodcastInfo = "); sb.Marshal(m_oGodcastInfo);
        sb.Marshal("}");
        return sb;
    }
}
