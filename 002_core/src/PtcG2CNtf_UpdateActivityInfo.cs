/*
 * Receives an updated ActivityInfo object from the server, hands it to the account, and then
 * refreshes the activity notice. The object is created once in the constructor, filled in place by
 * UnMarshal, and emptied by Clear, so each message instance keeps the same ActivityInfo across
 * uses.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_UpdateActivityInfo : CProtocol
{
    // -- Constructor
    public PtcG2CNtf_UpdateActivityInfo() : base(PtcG2CNtf_UpdateActivityInfo.PROTOCOL_TYPE)
    {
        m_oActivityInfo = new ActivityInfo();
    }

    // -- Implementation
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateActivityInfo";
    }

    // -- Properties
    public const uint PROTOCOL_TYPE = 458;

    public ActivityInfo m_oActivityInfo;

    #region override
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack; // 网络线程冲过来的原始对象
        // The account is given the new info before the notice refresh below runs.
        pCore.GetAccount().UpdateActivityInfo(m_oActivityInfo);
        pCore.NoticeProcessor.UpdateActivityNotice();
    }
    
    public override ushort GetProfileLevel()
    {
        return 0 ;
    }
    
    public override void Clear()
    {
        // Empties the existing object rather than allocating a new one.
        m_oActivityInfo.Clear();
    }


    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateActivityInfo();
    }


    public override CData Clone()
    {
        COctetsStream pOs = new COctetsStream();
        CData pData = CreateData();

        // This copy covers whatever ActivityInfo itself marshals and unmarshals.
        pOs.Marshal(this);
        pOs.UnMarshal(pData);

        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        pOs.Marshal(m_oActivityInfo);
        return pOs;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        // Passed without ref, so decoding fills the object made in the constructor.
        pOs.UnMarshal(m_oActivityInfo);
        return pOs;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder pSb = (CStringBuilder)sb;
        pSb.Marshal("PtcG2CNtf_UpdateActivityInfo{");
        pSb.Marshal("m_oActivityInfo = ");
        pSb.Marshal(m_oActivityInfo);
        pSb.Marshal("}");
        return sb;
    }
    #endregion
}
