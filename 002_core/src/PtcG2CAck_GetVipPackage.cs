/*
 * Carries the server's answer to a VIP package claim, an error code and a VIP level, and applies
 * it to the account on success. Marshal and UnMarshal handle the two fields in the same order, and
 * Clone copies an instance by marshaling it and reading the bytes into a new object. Process
 * records the claimed level on the account and refreshes the VIP package notice, but only when the
 * code is ECRC_SUCCESS.
 */
using System.Diagnostics;
using OBBENOR;

public class PtcG2CAck_GetVipPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 1193u;
    public ECliRetCode m_eErrCode;
    public ushort m_wVipLevel;

    public PtcG2CAck_GetVipPackage() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wVipLevel = 0;
    }

    public override string GetName() { return "PtcG2CAck_GetVipPackage"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wVipLevel = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GetVipPackage();
    }

    public override CData Clone()
    {
        // The stream is local to Clone, so each copy uses its own buffer.
        COctetsStream oStream = new COctetsStream();
        CData ret = CreateData();

        ((IOctetsStream)oStream).Marshal((CData)this);
        ((IOctetsStream)oStream).UnMarshal(ret);

        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        // The level is sent as a ushort even though Process narrows it to a byte.
        oStream.Marshal(m_eErrCode);
        ((IOctetsStream)oStream).Marshal(m_wVipLevel);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oStream).UnMarshal(ref m_wVipLevel);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        ((IStringBuilder)os).Marshal("PtcG2CAck_GetVipPackage{");
        ((IStringBuilder)os).Marshal("m_eErrCode = ");
        ((IStringBuilder)os).Marshal(m_eErrCode.ToString());
        ((IStringBuilder)os).Marshal(", m_wVipLevel = ");
        ((IStringBuilder)os).Marshal(m_wVipLevel);
        ((IStringBuilder)os).Marshal("}");

        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // On any failure code neither the account nor the notice is touched.
        if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            // The byte cast keeps only the low 8 bits: a level of 12 passes unchanged, while 300
            // would arrive as 44.
            pCore.Account.OnGetVipPackage((byte)m_wVipLevel);
            pCore.NoticeProcessor.UpdateVipPackageNotice();
        }
    }
}
