/*
 * Carries a single result code from the server and, on processing, wraps it in a
 * BuyZhengBaTimesMessage that is posted to the core's message dispatcher. Marshal writes that one
 * field and UnMarshal reads it back, and Clone copies an instance by running it through both into
 * a fresh object made by CreateData.
 */
using GameCore;
using OBBENOR;

// 重置论剑次数
public class PtcG2CAck_BuyZhengBaTimes : CProtocol
{
    public PtcG2CAck_BuyZhengBaTimes()
        : base(PROTOCOL_TYPE)
    {
        // Success is the default, so an instance that never reads from a stream reports success.
        m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
    }

    override public void Process(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID)
    {
        // The network callback and link ID are not used here; the core is reached through the
        // singleton instead.
        BuyZhengBaTimesMessage kMessage = new BuyZhengBaTimesMessage(m_eErrorCode);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(kMessage);
    }

    override public string GetName()
    {
        return "PtcG2CAck_BuyZhengBaTimes";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcG2CAck_BuyZhengBaTimes();
    }

    override public CData Clone()
    {
        COctetsStream keOS = new COctetsStream();
        CData rkData = CreateData();
        // Clone depends on Marshal and UnMarshal handling the same fields in the same order.
        keOS.Marshal(this);
        keOS.UnMarshal(rkData);
        return rkData;
    }

    override public IOctetsStream Marshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        keOS.Marshal(m_eErrorCode);
        return pkOS;
    }

    override public IOctetsStream UnMarshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        keOS.UnMarshal(ref m_eErrorCode);
        return pkOS;
    }

    override public IStringBuilder MarshalString(IStringBuilder pkSB)
    {
        CStringBuilder keSB = (CStringBuilder)pkSB;
        pkSB.Marshal("PtcG2CAck_BuyZhengBaTimes{");
        pkSB.Marshal("m_eErrorCode = ");
        pkSB.Marshal(m_eErrorCode.ToString());
        pkSB.Marshal("}");
        return pkSB;
    }

    //@Begin Property
    //@End Property
    public ECliRetCode m_eErrorCode;
    public const uint PROTOCOL_TYPE = 354; //  协议号: 354
};
