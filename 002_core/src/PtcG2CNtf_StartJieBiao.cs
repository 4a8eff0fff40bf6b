/*
 * Carries success and win flags plus a BattleDropInfo, serialized in that order. Process takes no
 * action, so the instance only holds data. Clone serializes the instance to a new COctetsStream
 * and deserializes it into a new instance from CreateData, giving a copy with its own drop info.
 */
using GameCore;
using OBBENOR;

// 启动劫表
public class PtcG2CNtf_StartJieBiao : CProtocol
{
    public PtcG2CNtf_StartJieBiao()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        m_bWin = false;
        // UnMarshal fills this object and Clear resets it in place, so it must exist before either
        // of them runs.
        m_oDrop = new BattleDropInfo();
    }

    override public void Process(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID)
    {
    }

    override public string GetName()
    {
        return "PtcG2CNtf_StartJieBiao";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_bSuccess = false;
        m_bWin = false;
        m_oDrop.Clear();
    }

    override public CData CreateData()
    {
        return new PtcG2CNtf_StartJieBiao();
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
        // The layout is bool, bool, drop info, and UnMarshal below reads the same sequence.
        keOS.Marshal(m_bSuccess);
        keOS.Marshal(m_bWin);
        keOS.Marshal(m_oDrop);
        return pkOS;
    }
    override public IOctetsStream UnMarshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        // If the two bool reads were swapped, a win would be read as success and the other way
        // round.
        keOS.UnMarshal(ref m_bSuccess);
        keOS.UnMarshal(ref m_bWin);
        keOS.UnMarshal(m_oDrop);
        return pkOS;
    }

    override public IStringBuilder MarshalString(IStringBuilder pkSB)
    {
        CStringBuilder keSB = (CStringBuilder)pkSB;
        pkSB.Marshal("PtcG2CNtf_StartJieBiao{");
        pkSB.Marshal("m_bSuccess = ");
        pkSB.Marshal(m_bSuccess);
        pkSB.Marshal(", m_bWin = ");
        pkSB.Marshal(m_bWin);
        pkSB.Marshal(", m_oDrop = ");
        pkSB.Marshal(m_oDrop);
        pkSB.Marshal("}");
        return pkSB;
    }

    /// <summary>
    /// Identifies this message to the base class.
    /// </summary>
    public const uint PROTOCOL_TYPE = 336; //  协议号: 336

    //@Begin Property
    //@End Property
    public bool m_bSuccess;
    public bool m_bWin;
    public BattleDropInfo m_oDrop;
};
