/// <summary>
/// 协议ID:666
/// Server->Client :
/// struct PtcM2CAck_GetCurrentTowersRank
/// {
///     ECliRetCode m_eResult; //结果码
///     uint32 m_dwRank; //当前排行
/// }
/// </summary>
using GameCore;

/// <summary>
/// Server-to-client answer holding a result code and the player's current towers rank.
/// </summary>
public class PtcM2CAck_GetCurrentTowersRank : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 666;

    public ECliRetCode m_eResult;
    public uint m_dwRank;

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public PtcM2CAck_GetCurrentTowersRank() : base(PROTOCOL_TYPE)
    {
        // The defaults are success and rank 0; Clear restores exactly these, so a cleared packet
        // equals a fresh one.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwRank = 0;
    }

    public override string GetName()
    {
        return "PtcM2CAck_GetCurrentTowersRank";
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwRank = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CAck_GetCurrentTowersRank();
    }

    public override OBBENOR.CData Clone()
    {
        // Clone copies by marshaling into a new stream and unmarshaling into a CreateData
        // instance.
        COctetsStream os = new COctetsStream();
        OBBENOR.CData pkt = CreateData();

        os.Marshal(this);
        os.UnMarshal(pkt);

        return pkt;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        // The result code goes first and the rank second; UnMarshal reads in the same order, and
        // swapping either side would misread both fields.
        ostream.Marshal(m_eResult);
        ostream.Marshal(m_dwRank);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.UnMarshal(ref this.m_eResult);
        ostream.UnMarshal(ref this.m_dwRank);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder strBuild = (CStringBuilder)sb;

        strBuild.Marshal("PtcM2CAck_GetCurrentTowersRank{");

        strBuild.Marshal("m_eResult = ");
        {
            // Example output: PtcM2CAck_GetCurrentTowersRank{m_eResult = ECRC_SUCCESS, m_dwRank =
            // 12}.
            strBuild.Marshal(m_eResult.ToString());
        }
        strBuild.Marshal(", m_dwRank = ");
        strBuild.Marshal(m_dwRank);

        strBuild.Marshal("}");

        return sb;
    }
}
