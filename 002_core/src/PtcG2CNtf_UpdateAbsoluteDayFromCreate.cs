/*
 * Receives a uint day count from the server and passes it to the account. It then refreshes three
 * notice types in the notice processor: activity, limited-time level-up and theme shop. The single
 * uint is the whole payload. Marshal and UnMarshal handle it, Clone copies it through a temporary
 * stream, and Clear zeroes it.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_UpdateAbsoluteDayFromCreate : CProtocol
{
    // -- Constructor
    public PtcG2CNtf_UpdateAbsoluteDayFromCreate() : base(PtcG2CNtf_UpdateAbsoluteDayFromCreate.PROTOCOL_TYPE)
    {
        m_dwAbsoluteDayFromCreate = 0;
    }

    // -- Implementation
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateAbsoluteDayFromCreate";
    }

    // -- Properties
    public const uint PROTOCOL_TYPE = 460;

    public uint m_dwAbsoluteDayFromCreate;

    #region override
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // The account update runs before the notice refreshes, so any refresh that reads the day
        // value sees the new one.
        pCore.GetAccount().UpdateDayAbsoluteFromCreate(m_dwAbsoluteDayFromCreate);
        // All three refreshes run on every message of this type, even when the day value has not
        // changed.
        pCore.NoticeProcessor.UpdateActivityNotice();
        pCore.NoticeProcessor.UpdateLimitTimeLevelUpNotice();
        pCore.NoticeProcessor.UpdateThemeShopNotice();
    }
    
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        m_dwAbsoluteDayFromCreate = 0;
    }
    
    public override bool IsCanCache()
    {
        return true;
    }


    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateAbsoluteDayFromCreate();
    }


    public override CData Clone()
    {
        COctetsStream pOs = new COctetsStream();
        CData pData = CreateData();

        // Writes the single field and reads it back into a new instance.
        pOs.Marshal(this);
        pOs.UnMarshal(pData);

        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        // The whole payload is this one uint.
        pOs.Marshal(m_dwAbsoluteDayFromCreate);
        return pOs;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        pOs.UnMarshal(ref m_dwAbsoluteDayFromCreate);
        return pOs;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder pSb = (CStringBuilder)sb;
        pSb.Marshal("PtcG2CNtf_UpdateAbsoluteDayFromCreate{");
        pSb.Marshal("m_dwAbsoluteDayFromCreate = ");
        pSb.Marshal(m_dwAbsoluteDayFromCreate);
        pSb.Marshal("}");
        return sb;
    }
    #endregion
}
