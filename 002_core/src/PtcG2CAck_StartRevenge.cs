/*
 * Carries two flags, a BiaoChe ID, a robber ID and a BattleDropInfo, serialized in that order.
 * Process takes no action. Clone writes the instance to a new COctetsStream and reads it back into
 * a fresh instance from CreateData, so the copy owns a separate drop info object.
 */
using GameCore;
using OBBENOR;

// 返回开始复仇
public class PtcG2CAck_StartRevenge : CProtocol
{
    public PtcG2CAck_StartRevenge()
        : base(PROTOCOL_TYPE)
    {
        // The defaults are false, false, zero, zero and an empty drop info, and Clear restores
        // exactly these values.
        m_bSuccess = false;
        m_bWin = false;
        m_qwBiaoCheID = 0L;
        m_qwRobber = 0L;
        m_oBattleDropInfo = new BattleDropInfo();
    }

    override public void Process(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID)
    {
    }

    override public string GetName()
    {
        return "PtcG2CAck_StartRevenge";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_bSuccess = false;
        m_bWin = false;
        m_qwBiaoCheID = 0L;
        m_qwRobber = 0L;
        m_oBattleDropInfo.Clear();
    }

    override public CData CreateData()
    {
        return new PtcG2CAck_StartRevenge();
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
        // This order is the wire layout: both bools first, then the two ulong IDs, then the drop
        // info.
        keOS.Marshal(m_bSuccess);
        keOS.Marshal(m_bWin);
        keOS.Marshal(m_qwBiaoCheID);
        keOS.Marshal(m_qwRobber);
        keOS.Marshal(m_oBattleDropInfo);
        return pkOS;
    }
    override public IOctetsStream UnMarshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        // UnMarshal must read in the Marshal order. For example, swapping the two ID reads would
        // store the robber value in m_qwBiaoCheID.
        keOS.UnMarshal(ref m_bSuccess);
        keOS.UnMarshal(ref m_bWin);
        keOS.UnMarshal(ref m_qwBiaoCheID);
        keOS.UnMarshal(ref m_qwRobber);
        keOS.UnMarshal(m_oBattleDropInfo);
        return pkOS;
    }

    /// <summary>
    /// Produces text such as PtcG2CAck_StartRevenge{m_bSuccess = ..., m_oBattleDropInfo = ...},
    /// with the fields listed in Marshal order.
    /// </summary>
    override public IStringBuilder MarshalString(IStringBuilder pkSB)
    {
        CStringBuilder keSB = (CStringBuilder)pkSB;
        pkSB.Marshal("PtcG2CAck_StartRevenge{");
        pkSB.Marshal("m_bSuccess = ");
        pkSB.Marshal(m_bSuccess);
        pkSB.Marshal(", m_bWin = ");
        pkSB.Marshal(m_bWin);
        pkSB.Marshal(", m_qwBiaoCheID = ");
        pkSB.Marshal(m_qwBiaoCheID);
        pkSB.Marshal(", m_qwRobber = ");
        pkSB.Marshal(m_qwRobber);
        pkSB.Marshal(", m_oBattleDropInfo = ");
        pkSB.Marshal(m_oBattleDropInfo);
        pkSB.Marshal("}");
        return pkSB;
    }

    public const uint PROTOCOL_TYPE = 369; //  协议号: 369

    //@Begin Property
    //@End Property
    public bool m_bSuccess;
    public bool m_bWin;
    public ulong m_qwBiaoCheID;
    public ulong m_qwRobber;
    public BattleDropInfo m_oBattleDropInfo;
};
