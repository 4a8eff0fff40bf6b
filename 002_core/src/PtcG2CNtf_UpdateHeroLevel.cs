/*
 * Carries a server notice with a list of hero level entries and hands that list to the account's
 * hero-development state. The network layer builds the instance through CreateData, fills it with
 * UnMarshal, and then calls Process with the core as the callback. Marshal and UnMarshal handle
 * the single list field, and Clone, Clear and MarshalString are built on that field.
 */
using GameCore;
using System.Collections.Generic;

// 服务器要求客户端提示玩家可以升级英雄等级
public class PtcG2CNtf_UpdateHeroLevel : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 165; //协议类型
    /// <summary>
    /// Filled by UnMarshal and passed on by Process; it starts empty, so a packet with no entries
    /// passes an empty list.
    /// </summary>
    public List<HeroLevelInfo> m_oHeroLevel = new List<HeroLevelInfo>();

    #region implemented abstract members of OBBENOR.CProtocol

    public override void Process (OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore a_Core = (CCore)pNetworkCallBack;
        // The list is passed by reference, so HeroDevelop receives this packet's own list object
        // rather than one built here; the cast on the line above throws InvalidCastException if
        // the callback is not a CCore.
        a_Core.GetAccount ().HeroDevelop.UpdateHeroLevel(this.m_oHeroLevel);
    }

    #endregion

    public PtcG2CNtf_UpdateHeroLevel () : base (PROTOCOL_TYPE)
    {
    }

    public override string GetName ()
    {
        return "PtcG2CNtf_UpdateHeroLevel";
    }

    public override ushort GetProfileLevel ()
    {
        return 0;
    }

    public override void Clear ()
    {
        this.m_oHeroLevel.Clear();
    }

    public override OBBENOR.CData CreateData ()
    {
        return new PtcG2CNtf_UpdateHeroLevel ();
    }

    public override OBBENOR.CData Clone ()
    {
        // Cloning writes this packet into a fresh stream and reads it back into a new instance, so
        // the clone's list is its own object, filled from the bytes and not shared with this one.
        COctetsStream a_Stream = new COctetsStream ();
        OBBENOR.CData clone = CreateData ();
        ((OBBENOR.IOctetsStream)a_Stream).Marshal (this);
        ((OBBENOR.IOctetsStream)a_Stream).UnMarshal (clone);
        return clone;
    }

    #region 序列号

    public override OBBENOR.IOctetsStream Marshal (OBBENOR.IOctetsStream os)
    {
        COctetsStream mos = (COctetsStream)os;
        // The list is the only field on the wire, so Marshal and UnMarshal each touch just this
        // one value.
        mos.Marshal(this.m_oHeroLevel);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal (OBBENOR.IOctetsStream os)
    {
        COctetsStream mos = (COctetsStream)os;
        mos.UnMarshal(this.m_oHeroLevel);
        return os;
    }

    #endregion

    public override OBBENOR.IStringBuilder MarshalString (OBBENOR.IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((OBBENOR.IStringBuilder)csb).Marshal ("PtcG2CNtf_UpdateHeroLevel{");
        ((OBBENOR.IStringBuilder)csb).Marshal ("m_oHeroLevel = ");
        // The list is written by the concrete CStringBuilder overload, between the name prefix and
        // the closing brace.
        csb.Marshal(this.m_oHeroLevel);
        ((OBBENOR.IStringBuilder)csb).Marshal ("}");
        return sb;
    }
}
