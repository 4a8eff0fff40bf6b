/*
 * Delivers the client's tower status: remaining attempts, a current layer whose comment marks it
 * as no longer used, the current monster ID and the player's own team. Process passes all four
 * fields in one call to the towers object's UpdateTowersInfo. Marshal writes them as uint, uint,
 * UInt16 and a nested HeroTeamInfo. UnMarshal reads them in that same order.
 */
using System;

using OBBENOR;
using core;

/// C#代码: Ptc_g2c_ntf_UpdateTowersInfo
/// 注意区分服务端和客户端
public class PtcG2CNtf_UpdateTowersInfo : CProtocol
{
    public const uint  PROTOCOL_TYPE = 587;
    public uint		 m_dwLeftCount;			//剩余次数
    /// <summary>
    /// Still written, read and passed on to UpdateTowersInfo, so it keeps its place in the wire
    /// layout even though its comment marks it as no longer used.
    /// </summary>
    public uint		 m_dwCurrentLayer;			//当前关卡(弃用)
    /// <summary>
    /// A UInt16, so overload resolution picks the 16-bit Marshal and UnMarshal for it.
    /// </summary>
    public UInt16		 m_wCurrentNpcID;			//当前怪物ID
    public HeroTeamInfo	 m_oTowersTeam			= new HeroTeamInfo();			//自己上阵的信息
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The callback must be a GameCore.CCore; otherwise oCore is null and the next line fails.
        GameCore.CCore oCore = pNetworkCallBack as GameCore.CCore;
        
        // Arguments are given in field declaration order, with the team object passed by
        // reference.
        oCore.GetHundredsTowers().UpdateTowersInfo(m_dwLeftCount, m_dwCurrentLayer, m_wCurrentNpcID, m_oTowersTeam);
    }
    
    
    public PtcG2CNtf_UpdateTowersInfo() : base(PROTOCOL_TYPE)
    {
        m_dwLeftCount = 0;
        m_dwCurrentLayer = 0;
        m_wCurrentNpcID = 0;
    }
    
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateTowersInfo";
    }
    
    public override UInt16 GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        // Zeroes the three scalars, matching the constructor, and clears the team object in place
        // instead of replacing it.
        m_dwLeftCount = 0;
        m_dwCurrentLayer = 0;
        m_wCurrentNpcID = 0;
        m_oTowersTeam.Clear();
    }
    
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateTowersInfo();
    }
    
    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData oPtc = CreateData();
        oStream.Marshal(this);
        oStream.UnMarshal(oPtc);
        return oPtc;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        oos.Marshal(m_dwLeftCount);
        oos.Marshal(m_dwCurrentLayer);
        oos.Marshal(m_wCurrentNpcID);
        oos.Marshal(m_oTowersTeam);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        // Reads must follow Marshal exactly; moving one line here without the matching one there
        // would shift every later field.
        oos.UnMarshal(ref m_dwLeftCount);
        oos.UnMarshal(ref m_dwCurrentLayer);
        oos.UnMarshal(ref m_wCurrentNpcID);
        oos.UnMarshal(m_oTowersTeam);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = sb as CStringBuilder;
        osb.Marshal("PtcG2CNtf_UpdateTowersInfo{");
        osb.Marshal("m_dwLeftCount = ");osb.Marshal(m_dwLeftCount);
        osb.Marshal(", m_dwCurrentLayer = ");osb.Marshal(m_dwCurrentLayer);
        osb.Marshal(", m_wCurrentNpcID = ");osb.Marshal(m_wCurrentNpcID);
        osb.Marshal(", m_oTowersTeam = ");osb.Marshal(m_oTowersTeam);osb.Marshal("}");
        return sb;
    }

}
