/*
 * Carries a result code and a people count from the server and updates the account's
 * national-welfare data. Process adds the count to m_oNationalWelfare only when the result is
 * ECRC_SUCCESS, then refreshes the growth-play notice in every case. The wire form is the result
 * followed by the count, and UnMarshal reads them back in that order.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_GetNationalWelfare : CProtocol
{
    public const uint PROTOCOL_TYPE = 568;

    public ECliRetCode m_eResult;

    public uint m_dwPeopleCount;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore cCore = (CCore)pNetworkCallBack;
        // Any other result skips the Add, so m_dwPeopleCount is ignored. For example, ECRC_SUCCESS
        // with 12 adds 12, while any other code adds nothing.
        if (m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            cCore.Account.AccountInfo.m_oAccountMainData.m_oFundInfo.m_oNationalWelfare.Add(m_dwPeopleCount);
        }
        // This call sits outside the if, so the notice is refreshed after failed results too.
        cCore.NoticeProcessor.UpdateGrowthPlayNotice();
    }

    public PtcG2CNtf_GetNationalWelfare()
        : base(568u)
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwPeopleCount = 0u;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_GetNationalWelfare";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwPeopleCount = 0u;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_GetNationalWelfare();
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
        cOctetsStream.Marshal(m_eResult);
        cOctetsStream.Marshal(m_dwPeopleCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref m_eResult);
        cOctetsStream.UnMarshal(ref m_dwPeopleCount);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcG2CNtf_GetNationalWelfare{");
        cStringBuilder.Marshal("m_eResult = ");
        // The enum is boxed and converted with ToString. That gives the member name, or the number
        // if the value matches no member.
        cStringBuilder.Marshal(((object)m_eResult).ToString());
        cStringBuilder.Marshal(", m_dwPeopleCount = ");
        cStringBuilder.Marshal(m_dwPeopleCount);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
