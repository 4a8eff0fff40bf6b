/*
 * Holds a success flag, a BiaoChe and a BattleDropInfo, and moves them to and from a byte stream
 * in that fixed order. Process takes no action, so an instance only carries these values. Clone
 * serializes the instance and deserializes it into a new one from CreateData, so the copy has its
 * own nested objects.
 */
using GameCore;
using OBBENOR;

public class PtcG2CAck_CheckBiaoChe : CProtocol
{
    public PtcG2CAck_CheckBiaoChe()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        // The nested objects are created here and later filled in place by UnMarshal and reset by
        // Clear, so they are never null after construction.
        m_oBiaoChe = new BiaoChe();
        m_oDrop = new BattleDropInfo();
    }

    override public void Process(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID)
    {
    }

    override public string GetName()
    {
        return "PtcG2CAck_CheckBiaoChe";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_bSuccess = false;
        m_oBiaoChe.Clear();
        m_oDrop.Clear();
    }

    override public CData CreateData()
    {
        return new PtcG2CAck_CheckBiaoChe();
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
        keOS.Marshal(m_oDrop);
        return pkOS;
    }
    override public IOctetsStream UnMarshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        // Fields are read in the order Marshal writes them: flag, then BiaoChe, then drop info.
        // Changing the order on one side only misreads every later field in the stream.
        keOS.UnMarshal(ref m_bSuccess);
        keOS.UnMarshal(m_oBiaoChe);
        keOS.UnMarshal(m_oDrop);
        return pkOS;
    }

    override public IStringBuilder MarshalString(IStringBuilder pkSB)
    {
        CStringBuilder keSB = (CStringBuilder)pkSB;
        pkSB.Marshal("PtcG2CAck_CheckBiaoChe{");
        pkSB.Marshal("m_bSuccess = ");
        pkSB.Marshal(m_bSuccess);
        pkSB.Marshal(", m_oBiaoChe = ");
        pkSB.Marshal(m_oBiaoChe);
        pkSB.Marshal(", m_oDrop = ");
        pkSB.Marshal(m_oDrop);
        pkSB.Marshal("}");
        return pkSB;
    }

    public const uint PROTOCOL_TYPE = 155; //  协议号: 155

    //@Begin Property
    //@End Property
    public bool m_bSuccess;
    public BiaoChe m_oBiaoChe;
    public BattleDropInfo m_oDrop;
};
