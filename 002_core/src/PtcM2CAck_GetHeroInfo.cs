/*
 * Decodes the server's reply about one hero: its info plus three lists holding yoke heroes, friend
 * heroes and inlaid gemstones. The lists are created along with each instance and are handed to
 * the stream to fill on UnMarshal. Clear empties them and resets the hero info. Marshal, UnMarshal
 * and MarshalString all walk the four fields in the same order.
 */
using System.Collections.Generic;
/// <summary>
/// 获取英雄信息
/// Sever->Client :
/// struct PtcM2CAck_GetHeroInfo
/// {
/// 	HeroInfo m_oHeroInfo;			// 英雄信息
/// 	HeroRankInfo[] m_oYokeHeros;		// 缘分英雄
/// 	HeroRankInfo[] m_oFriendHeros;		// 好友英雄
/// 	GemstoneData[] m_oInlaiedGemstones; // 镶嵌的宝石
/// }
/// </summary>
using GameCore;

public class PtcM2CAck_GetHeroInfo : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 678;

    public HeroInfo m_oHeroInfo; //英雄信息
    /// <summary>
    /// The lists are built at their declaration, so every instance, including one made by
    /// CreateData, has them before UnMarshal passes them to the stream.
    /// </summary>
    public List<HeroRankInfo> m_oYokeHeros = new List<HeroRankInfo>(); //缘分英雄
    public List<HeroRankInfo> m_oFriendHeros = new List<HeroRankInfo>(); //好友英雄
    public List<GemstoneData> m_oInlaiedGemstones = new List<GemstoneData>(); //镶嵌的宝石

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public PtcM2CAck_GetHeroInfo() : base(PROTOCOL_TYPE)
    {
        // Hero info is the one field the constructor must create, because UnMarshal and Clear call
        // into it directly.
        m_oHeroInfo = new HeroInfo();
    }

    public override string GetName()
    {
        return "PtcM2CAck_GetHeroInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oHeroInfo.Clear();
        m_oYokeHeros.Clear();
        m_oFriendHeros.Clear();
        m_oInlaiedGemstones.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CAck_GetHeroInfo();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        // Clone copies by marshaling this packet and unmarshaling into a fresh CreateData
        // instance, so the lists are refilled from the stream.
        OBBENOR.CData pkt = CreateData();

        os.Marshal(this);
        os.UnMarshal(pkt);

        return pkt;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        // The wire order is hero info, yoke heroes, friend heroes, then inlaid gemstones, with
        // each list handed to the stream whole; UnMarshal must read in this same order.
        ostream.Marshal(m_oHeroInfo);
        ostream.Marshal(m_oYokeHeros);
        ostream.Marshal(m_oFriendHeros);
        ostream.Marshal(m_oInlaiedGemstones);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.UnMarshal(m_oHeroInfo);
        ostream.UnMarshal(this.m_oYokeHeros);
        ostream.UnMarshal(this.m_oFriendHeros);
        ostream.UnMarshal(this.m_oInlaiedGemstones);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder strBuild = (CStringBuilder)sb;

        strBuild.Marshal("PtcM2CAck_GetHeroInfo{");

        strBuild.Marshal("m_oHeroInfo = ");
        strBuild.Marshal(m_oHeroInfo);
        strBuild.Marshal(", m_oYokeHeros = ");
        strBuild.Marshal(m_oYokeHeros);
        strBuild.Marshal(", m_oFriendHeros = ");
        strBuild.Marshal(m_oFriendHeros);
        strBuild.Marshal(", m_oInlaiedGemstones = ");
        strBuild.Marshal(m_oInlaiedGemstones);

        strBuild.Marshal("}");

        return sb;
    }
}
