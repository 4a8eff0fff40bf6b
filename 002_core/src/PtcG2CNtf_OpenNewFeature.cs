/*
 * Carries a list of newly opened features, records each one in the account summary and notifies
 * the notice processor. Process walks the list in order, adding each feature to m_oOpenFeature and
 * then calling UpdateOpenFeature for it, so each notice sees its feature already recorded. The
 * list is created in the constructor, emptied by Clear and filled by UnMarshal.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;

public class PtcG2CNtf_OpenNewFeature : CProtocol
{
    public const uint PROTOCOL_TYPE = 477;

    public List<EOpenFeature> m_oFeature;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore cCore = (CCore)pNetworkCallBack;
        // An empty list runs no iterations and changes nothing. With a list of [A, B], A is added
        // and notified before B.
        for (int i = 0; i < m_oFeature.Count; i++)
        {
            EOpenFeature eOpenFeature = m_oFeature[i];
            cCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oOpenFeature.Add(eOpenFeature);
            cCore.NoticeProcessor.UpdateOpenFeature(eOpenFeature);
        }
    }

    public PtcG2CNtf_OpenNewFeature()
        : base(477u)
    {
        m_oFeature = new List<EOpenFeature>();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_OpenNewFeature";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oFeature.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_OpenNewFeature();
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
        cOctetsStream.Marshal(m_oFeature);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        // The list is passed without ref, so it must already exist; the constructor provides it.
        cOctetsStream.UnMarshal(m_oFeature);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcG2CNtf_OpenNewFeature{");
        cStringBuilder.Marshal("m_oFeature = ");
        cStringBuilder.Marshal(m_oFeature);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
