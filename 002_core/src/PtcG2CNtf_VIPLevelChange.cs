/*
 * Applies a VIP level change from the server. The message carries the old and the new level, and
 * Process sets the account's VIP level to the new one, then refreshes the VIP package notice.
 * Marshal and UnMarshal handle the old level first and the new level second. Clone copies the
 * message by marshalling it and unmarshalling into a fresh instance.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_VIPLevelChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 432;
    public byte m_btOldVIPLevel;
    public byte m_btVIPLevel;
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // Passes the new level byte unchanged, so a value such as 3 becomes the account's level
        // whatever the old level was.
        pCore.Account.SetVIPLevel(m_btVIPLevel);

        // Runs after SetVIPLevel, so the package notice is refreshed once the new level is stored.
        pCore.NoticeProcessor.UpdateVipPackageNotice();
    }
    public PtcG2CNtf_VIPLevelChange()
        : base(PROTOCOL_TYPE)
    {
        m_btOldVIPLevel = 0;
        m_btVIPLevel = 0;
    }
    public override string GetName()
    {
        return "PtcG2CNtf_VIPLevelChange";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override void Clear()
    {
        m_btOldVIPLevel = 0;
        m_btVIPLevel = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_VIPLevelChange();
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
        oos.Marshal(m_btOldVIPLevel);
        oos.Marshal(m_btVIPLevel);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        // Old level first, then new level, mirroring Marshal; reversing either method alone would
        // swap the two levels on decode.
        oos.UnMarshal(ref m_btOldVIPLevel);
        oos.UnMarshal(ref m_btVIPLevel);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("PtcG2CNtf_VIPLevelChange{");
        osb.Marshal("m_btOldVIPLevel = ");
        osb.Marshal(m_btOldVIPLevel);
        osb.Marshal(", m_btVIPLevel = ");
        osb.Marshal(m_btVIPLevel);
        osb.Marshal("}");

        return sb;
    }
}
