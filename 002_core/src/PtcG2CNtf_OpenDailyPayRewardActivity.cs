/*
 * Carries an open flag and a remaining time for the daily pay reward activity and stores both on
 * the core's processor. Process fetches the processor twice, setting RemainTime first and IsOpen
 * second. The wire form is the bool followed by the uint, and UnMarshal reads them in that same
 * order.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_OpenDailyPayRewardActivity : CProtocol
{
    public const uint PROTOCOL_TYPE = 1467;

    public bool m_bIsOpen;

    public uint m_dwRemainTime;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore cCore = (CCore)pNetworkCallBack;
        // The time is set before the flag, so any logic run by the IsOpen setter would see the new
        // time. Keep this order unless the two setters are known to be independent.
        cCore.GetDailyPayRewardProcessor().RemainTime = m_dwRemainTime;
        cCore.GetDailyPayRewardProcessor().IsOpen = m_bIsOpen;
    }

    public PtcG2CNtf_OpenDailyPayRewardActivity()
        : base(1467u)
    {
        m_bIsOpen = false;
        m_dwRemainTime = 0u;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_OpenDailyPayRewardActivity";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_bIsOpen = false;
        m_dwRemainTime = 0u;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_OpenDailyPayRewardActivity();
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
        // The bool comes first and the uint second. Swapping them in one method but not the other
        // would misread both values.
        cOctetsStream.Marshal(m_bIsOpen);
        cOctetsStream.Marshal(m_dwRemainTime);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref m_bIsOpen);
        cOctetsStream.UnMarshal(ref m_dwRemainTime);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcG2CNtf_OpenDailyPayRewardActivity{");
        cStringBuilder.Marshal("m_bIsOpen = ");
        cStringBuilder.Marshal(m_bIsOpen);
        cStringBuilder.Marshal(", m_dwRemainTime = ");
        cStringBuilder.Marshal(m_dwRemainTime);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
