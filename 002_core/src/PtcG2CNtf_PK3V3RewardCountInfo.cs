/*
 * Carries three PK3V3 reward counters from the server and copies them into the account's main
 * data. Process overwrites the matching fields one by one with the received values, so a message
 * fully replaces the stored reward state, zeros included. Marshal writes last reward time, last
 * reward count and daily item count in that order, UnMarshal reads them back the same way, and
 * Clone copies through a fresh stream.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_PK3V3RewardCountInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 925;

    public uint m_dwPK3V3LastRewardTime;

    public uint m_dwPK3V3LastRewardCount;

    public uint m_dwPK3V3DayRewardItemCount;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore cCore = (CCore)pNetworkCallBack;
        // These are plain assignments, so a message with a count of 0 resets the stored count to 0
        // rather than leaving the old value. Each line walks
        // Account.AccountInfo.m_oAccountMainData again, and a null link anywhere in that chain
        // throws NullReferenceException.
        cCore.Account.AccountInfo.m_oAccountMainData.m_dwPK3V3LastRewardTime = m_dwPK3V3LastRewardTime;
        cCore.Account.AccountInfo.m_oAccountMainData.m_dwPK3V3LastRewardCount = m_dwPK3V3LastRewardCount;
        cCore.Account.AccountInfo.m_oAccountMainData.m_dwPK3V3DayRewardItemCount = m_dwPK3V3DayRewardItemCount;
    }

    public PtcG2CNtf_PK3V3RewardCountInfo()
        : base(925u)
    {
        m_dwPK3V3LastRewardTime = 0u;
        m_dwPK3V3LastRewardCount = 0u;
        m_dwPK3V3DayRewardItemCount = 0u;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_PK3V3RewardCountInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        // Clear restores the same zeros as the constructor, so a reused instance starts from the
        // defaults.
        m_dwPK3V3LastRewardTime = 0u;
        m_dwPK3V3LastRewardCount = 0u;
        m_dwPK3V3DayRewardItemCount = 0u;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_PK3V3RewardCountInfo();
    }

    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        cOctetsStream.Marshal(this);
        cOctetsStream.UnMarshal(cData);
        return cData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        // All three fields are uint, so a mismatched order between Marshal and UnMarshal would not
        // fail. It would quietly move values between fields instead.
        cOctetsStream.Marshal(m_dwPK3V3LastRewardTime);
        cOctetsStream.Marshal(m_dwPK3V3LastRewardCount);
        cOctetsStream.Marshal(m_dwPK3V3DayRewardItemCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref m_dwPK3V3LastRewardTime);
        cOctetsStream.UnMarshal(ref m_dwPK3V3LastRewardCount);
        cOctetsStream.UnMarshal(ref m_dwPK3V3DayRewardItemCount);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcG2CNtf_PK3V3RewardCountInfo{");
        cStringBuilder.Marshal("m_dwPK3V3LastRewardTime = ");
        cStringBuilder.Marshal(m_dwPK3V3LastRewardTime);
        cStringBuilder.Marshal(", m_dwPK3V3LastRewardCount = ");
        cStringBuilder.Marshal(m_dwPK3V3LastRewardCount);
        cStringBuilder.Marshal(", m_dwPK3V3DayRewardItemCount = ");
        cStringBuilder.Marshal(m_dwPK3V3DayRewardItemCount);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
