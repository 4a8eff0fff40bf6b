/*
 * Carries a success flag and a BiaoChe, serialized in that order. Process treats the network
 * callback as the CCore and asks it for the YaBiao processor. Only when m_bSuccess is true does it
 * have the notice processor refresh its BiaoChe notice. Clone round-trips the instance through a
 * new stream into a fresh object.
 */
using GameCore;
using OBBENOR;

// 启动押镖
public class PtcG2CAck_StartYaBiao : CProtocol
{
    public PtcG2CAck_StartYaBiao()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        // Never null after construction; Clear empties it in place.
        m_oBiaoChe = new BiaoChe();
    }

    override public void Process(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID)
    {
        // Throws InvalidCastException if the callback is not a CCore.
        CCore keCore = (CCore)pNetworkCallBack;

        // This call comes before the success check, so it runs on failure too; its return value is
        // not kept.
        keCore.GetYaBiao();

        // On failure the notice update below is skipped.
        if (!m_bSuccess)
        {
            return;
        }

        keCore.NoticeProcessor.UpdateBiaoCheNotice();
    }

    override public string GetName()
    {
        return "PtcG2CAck_StartYaBiao";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_bSuccess = false;
        m_oBiaoChe.Clear();
    }

    override public CData CreateData()
    {
        return new PtcG2CAck_StartYaBiao();
    }

    override public CData Clone()
    {
        COctetsStream keOS = new COctetsStream();
        CData rkData = CreateData();
        keOS.Marshal(this);
        keOS.UnMarshal(rkData);
        return rkData;
    }

    override public IOctetsStream Marshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        keOS.Marshal(m_bSuccess);
        keOS.Marshal(m_oBiaoChe);
        return pkOS;
    }
    override public IOctetsStream UnMarshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        // Mirrors Marshal: the flag, then the BiaoChe.
        keOS.UnMarshal(ref m_bSuccess);
        keOS.UnMarshal(m_oBiaoChe);
        return pkOS;
    }

    override public IStringBuilder MarshalString(IStringBuilder pkSB)
    {
        CStringBuilder keSB = (CStringBuilder)pkSB;
        pkSB.Marshal("PtcG2CAck_StartYaBiao{");
        pkSB.Marshal("m_bSuccess = ");
        pkSB.Marshal(m_bSuccess);
        pkSB.Marshal(", m_oBiaoChe = ");
        pkSB.Marshal(m_oBiaoChe);
        pkSB.Marshal("}");
        return pkSB;
    }

    public const uint PROTOCOL_TYPE = 153; //  协议号: 153

    //@Begin Property
    //@End Property
    public bool m_bSuccess;
    public BiaoChe m_oBiaoChe;
};
