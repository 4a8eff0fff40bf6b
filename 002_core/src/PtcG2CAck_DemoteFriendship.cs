/*
 * Handles the game server's reply to a friendship demotion on the client side. On success, and
 * only if the hero is found in the account, Process empties that hero's friendship buffs. The wire
 * order is the error code then the hero id, and Clone copies by marshalling into a fresh
 * COctetsStream and reading it back.
 */
using System;

/// <summary>
/// GameServer 回复 Client 降级结果
/// </summary>
public class PtcG2CAck_DemoteFriendship : OBBENOR.CProtocol
{
    /// <summary>
    /// The constructor passes this id to the base class, which identifies the message.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1199;//协议唯一id 

    public ECliRetCode m_eErrCode;
    public uint m_dwHeroID;

    public override void Process( OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
    {
        GameCore.CCore oCore = ( GameCore.CCore )pNetworkCallBack;

        // Any code other than ECRC_SUCCESS returns before the hero is looked up, so a failed
        // demotion leaves the buffs as they were.
        if( ECliRetCode.ECRC_SUCCESS != m_eErrCode )
        {
            return;
        }

        // 库中有该英雄
        HeroInfo oHeroInfo = oCore.Account.GetSingleHero( m_dwHeroID );
        if( oHeroInfo == null )
        {
            return;
        }

        // The whole buff collection is emptied in place. No partial step-down is applied, whatever
        // the buffs held before.
        oHeroInfo.m_oFriendshipBuff.Clear();
        return;
    }

    public PtcG2CAck_DemoteFriendship()
        : base( PROTOCOL_TYPE )
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwHeroID = 0;
    }

    public override string GetName()
    { return "PtcG2CAck_DemoteFriendship"; }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwHeroID = 0;
    }


    public override bool IsCanCache() { return true; }//可以缓冲吗？

    public override OBBENOR.CData CreateData()
    { return new PtcG2CAck_DemoteFriendship(); }


    public override OBBENOR.CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        OBBENOR.CData pClone = CreateData();

        oOs.Marshal( this );
        oOs.UnMarshal( pClone );

        return pClone;
    }

    /// <summary>
    /// The error code goes first, then the hero id, and UnMarshal reads them back in this same
    /// order.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal( OBBENOR.IOctetsStream os )
    {
        COctetsStream oRealOs = ( COctetsStream )os;

        oRealOs.Marshal( m_eErrCode );
        oRealOs.Marshal( m_dwHeroID );

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal( OBBENOR.IOctetsStream os )
    {
        COctetsStream oRealOs = ( COctetsStream )os;

        oRealOs.UnMarshal( ref m_eErrCode );
        oRealOs.UnMarshal( ref m_dwHeroID );

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString( OBBENOR.IStringBuilder sb )
    {
        CStringBuilder oRealSb = ( CStringBuilder )sb;

        oRealSb.Marshal( "PtcG2CAck_DemoteFriendship{" );
        oRealSb.Marshal( "m_eErrCode = " );
        oRealSb.Marshal( m_eErrCode.ToString() );
        oRealSb.Marshal( ", m_dwHeroID = " );
        oRealSb.Marshal( m_dwHeroID );
        oRealSb.Marshal( "}" );

        return sb;
    }
}
