/*
 * Holds a BiaoChe ID, an event index, success and win flags and a BattleDropInfo, and serializes
 * them in that order. Process takes no action, so the values are only carried and printed. Clone
 * writes the instance into a new COctetsStream and reads it back into an object from CreateData,
 * so the copy gets its own BattleDropInfo.
 */
using GameCore;
using OBBENOR;

public class PtcG2CAck_PickHuBiaoEvent : CProtocol
{
    public PtcG2CAck_PickHuBiaoEvent()
        : base(PROTOCOL_TYPE)
    {
        // Every scalar field starts at zero or false. Clear sets the same values, so a cleared
        // instance matches a new one.
        m_qwBiaoCheID = 0L;
        m_nEventIndex = 0;
        m_bSuccess = false;
        m_bWin = false;
        m_oBattleDropInfo = new BattleDropInfo();
    }

    override public void Process(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID)
    {
    }

    override public string GetName()
    {
        return "PtcG2CAck_PickHuBiaoEvent";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_qwBiaoCheID = 0L;
        m_nEventIndex = 0;
        m_bSuccess = false;
        m_bWin = false;
        m_oBattleDropInfo.Clear();
    }

    override public CData CreateData()
    {
        return new PtcG2CAck_PickHuBiaoEvent();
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
        keOS.Marshal(m_qwBiaoCheID);
        keOS.Marshal(m_nEventIndex);
        keOS.Marshal(m_bSuccess);
        keOS.Marshal(m_bWin);
        keOS.Marshal(m_oBattleDropInfo);
        return pkOS;
    }
    override public IOctetsStream UnMarshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        // Reads follow Marshal field by field: the ulong, the int, two bools, then the nested drop
        // info. Reordering either method alone misaligns the stream.
        keOS.UnMarshal(ref m_qwBiaoCheID);
        keOS.UnMarshal(ref m_nEventIndex);
        keOS.UnMarshal(ref m_bSuccess);
        keOS.UnMarshal(ref m_bWin);
        // The drop info is read into the existing object rather than through ref, so it must not
        // be null here; the constructor makes sure of that.
        keOS.UnMarshal(m_oBattleDropInfo);
        return pkOS;
    }

    override public IStringBuilder MarshalString(IStringBuilder pkSB)
    {
        CStringBuilder keSB = (CStringBuilder)pkSB;
        pkSB.Marshal("PtcG2CAck_PickHuBiaoEvent{");
        pkSB.Marshal("m_qwBiaoCheID = ");
        pkSB.Marshal(m_qwBiaoCheID);
        pkSB.Marshal(", m_nEventIndex = ");
        pkSB.Marshal(m_nEventIndex);
        pkSB.Marshal(", m_bSuccess = ");
        pkSB.Marshal(m_bSuccess);
        pkSB.Marshal(", m_bWin = ");
        pkSB.Marshal(m_bWin);
        pkSB.Marshal(", m_oBattleDropInfo = ");
        pkSB.Marshal(m_oBattleDropInfo);
        pkSB.Marshal("}");
        return pkSB;
    }

    public const uint PROTOCOL_TYPE = 374; //  协议号: 374

    //@Begin Property
    //@End Property
    public ulong m_qwBiaoCheID;
    public int m_nEventIndex;
    public bool m_bSuccess;
    public bool m_bWin;
    public BattleDropInfo m_oBattleDropInfo;
};
