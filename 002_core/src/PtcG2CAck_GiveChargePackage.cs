/*
 * Carries the reply to a first-charge package grant: an error code followed by a nested
 * BattleDropInfo. The nested object is created once in the constructor, and Clear and UnMarshal
 * then work on that same instance rather than replacing it. Clone copies an instance by marshaling
 * it and reading it back into a new object. On success, Process notifies the account and refreshes
 * the first-recharge notice.
 */
using System.Diagnostics;
using OBBENOR;
public class PtcG2CAck_GiveChargePackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 537u;
    public ECliRetCode m_eErrCode;
    public BattleDropInfo m_oBattleDropInfo;

    public PtcG2CAck_GiveChargePackage() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        // Must be non-null before UnMarshal runs, because UnMarshal fills this existing object in
        // place.
        m_oBattleDropInfo = new BattleDropInfo();
    }

    public override string GetName() { return "PtcG2CAck_GiveChargePackage"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        // The nested object is cleared in place instead of being replaced, so any reference to it
        // stays valid.
        m_oBattleDropInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GiveChargePackage();
    }

    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData ret = CreateData();

        ((IOctetsStream)oStream).Marshal((CData)this);
        ((IOctetsStream)oStream).UnMarshal(ret);

        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.Marshal(m_eErrCode);
        ((IOctetsStream)oStream).Marshal((CData)m_oBattleDropInfo);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oStream).UnMarshal((CData)m_oBattleDropInfo);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        ((IStringBuilder)os).Marshal("PtcG2CAck_GiveChargePackage{");
        ((IStringBuilder)os).Marshal("m_eErrCode = ");
        ((IStringBuilder)os).Marshal(m_eErrCode.ToString());
        ((IStringBuilder)os).Marshal(", m_oBattleDropInfo = ");
        ((IStringBuilder)os).Marshal((CData)m_oBattleDropInfo);
        ((IStringBuilder)os).Marshal("}");

        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            // The drop info is not passed on here; only the success code decides whether the
            // account and notice are updated.
            pCore.Account.OnGiveChargePackage();
            pCore.NoticeProcessor.UpdateFirstRechargeNotice();
        }
    }
}
