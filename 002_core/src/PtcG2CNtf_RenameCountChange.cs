/*
 * Pushes the player's current rename count from the server and copies it into the account's main
 * data. The single ushort is the whole payload. Marshal writes it, UnMarshal reads it back, and
 * Clone copies the message by passing it through both on a temporary stream.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_RenameCountChange : CProtocol
{
    // -- Constructor
    public PtcG2CNtf_RenameCountChange() : base(PtcG2CNtf_RenameCountChange.PROTOCOL_TYPE)
    {
        m_wRenameCount = 0;
    }

    // -- Implementation
    public override string GetName()
    {
        return "PtcG2CNtf_RenameCountChange";
    }

    // -- Properties
    public const uint PROTOCOL_TYPE = 490;

    public ushort m_wRenameCount;		//重命名次数

    #region override
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // This overwrites the stored count with the server's value instead of adding to it, so
        // receiving the same message twice leaves the same result.
        pCore.Account.AccountInfo.m_oAccountMainData.m_wRenameCount = m_wRenameCount;
    }
    
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        // Resets to zero, the same value the constructor sets, so a cleared message matches a new
        // one.
        m_wRenameCount = 0;
    }
    
    public override bool IsCanCache()
    {
        return true;
    }


    public override CData CreateData()
    {
        return new PtcG2CNtf_RenameCountChange();
    }


    public override CData Clone()
    {
        COctetsStream pOs = new COctetsStream();
        CData pData = CreateData();

        pOs.Marshal(this);
        pOs.UnMarshal(pData);

        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        // As a ushort, the count is limited to 0 through 65535 on the wire.
        pOs.Marshal(m_wRenameCount);
        return pOs;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        pOs.UnMarshal(ref m_wRenameCount);
        return pOs;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder pSb = (CStringBuilder)sb;
        pSb.Marshal("PtcG2CNtf_RenameCountChange{");
        pSb.Marshal("m_wRenameCount = ");
        pSb.Marshal(m_wRenameCount);
        pSb.Marshal("}");
        return sb;
    }
    #endregion
}
