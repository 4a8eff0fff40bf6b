/*
 * Tells the client that the account needs reinitialising. The message has no fields, so Marshal
 * and UnMarshal read and write nothing. Process only raises a flag on the account summary.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_ReInit : CProtocol
{
    // -- Constructor
    public PtcG2CNtf_ReInit() : base(PtcG2CNtf_ReInit.PROTOCOL_TYPE)
    {
    }

    // -- Implementation
    public override string GetName()
    {
        return "PtcG2CNtf_ReInit";
    }

    // -- Properties
    public const uint PROTOCOL_TYPE = 469;

    #region override
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // This handler only ever sets the flag to true and never resets it.
        pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_bIsNeedReInit = true;
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }


    /// <summary>
    /// There is nothing to reset because the message carries no fields.
    /// </summary>
    public override void Clear()
    {
    }
    
    public override bool IsCanCache()
    {
        return true;
    }


    public override CData CreateData()
    {
        return new PtcG2CNtf_ReInit();
    }


    public override CData Clone()
    {
        COctetsStream pOs = new COctetsStream();
        CData pData = CreateData();

        // With no payload, the round trip writes and reads nothing and simply yields a new empty
        // instance.
        pOs.Marshal(this);
        pOs.UnMarshal(pData);

        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        return pOs;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        return pOs;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder pSb = (CStringBuilder)sb;
        pSb.Marshal("PtcG2CNtf_ReInit{");
        pSb.Marshal("}");
        return sb;
    }
    #endregion
}
