/*
 * Replaces one hero's BreakThoughInfo with the version sent by the server. UnMarshal reads the
 * hero id and then fills the info object in place. Process looks the hero up by that id and
 * assigns the message's object to it. Clear zeroes the id and empties the info.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_UpdateBreakThrough : CProtocol
{
    // -- Constructor
    public PtcG2CNtf_UpdateBreakThrough() : base(PtcG2CNtf_UpdateBreakThrough.PROTOCOL_TYPE)
    {
        m_dwHeroID = 0;
        m_oInfo = new BreakThoughInfo();
    }

    // -- Implementation
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateBreakThrough";
    }

    // -- Properties
    public const uint PROTOCOL_TYPE = 1452;

    public uint m_dwHeroID;
    public BreakThoughInfo m_oInfo;

    #region override
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        HeroInfo pHeroInfo = pCore.Account.GetSingleHero(m_dwHeroID);

        // An unknown hero id is ignored: no hero is created, and the message's info is not stored
        // anywhere.
        if ( pHeroInfo == null)
        {
            return;
        }

        // This assigns the reference, not a copy. The hero and this message now share one object,
        // so calling Clear on this message afterwards also empties the hero's info.
        pHeroInfo.m_oBreakThoughInfo = m_oInfo;
    }
    
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        m_dwHeroID = 0;
        m_oInfo.Clear();
    }


    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateBreakThrough();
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
        // The hero id is written before the info, and UnMarshal reads them in the same order.
        pOs.Marshal(m_dwHeroID);
        pOs.Marshal(m_oInfo);
        return pOs;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        pOs.UnMarshal(ref m_dwHeroID);
        pOs.UnMarshal(m_oInfo);
        return pOs;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder pSb = (CStringBuilder)sb;
        pSb.Marshal("PtcG2CNtf_UpdateBreakThrough{");
        pSb.Marshal("m_dwHeroID = ");
        pSb.Marshal(m_dwHeroID);
        pSb.Marshal(", m_oInfo = ");
        pSb.Marshal(m_oInfo);
        pSb.Marshal("}");
        return sb;
    }
    #endregion
}
