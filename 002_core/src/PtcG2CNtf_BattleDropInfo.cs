/*
 * Carries one BattleDropInfo, the reward drop information, from server to client. Marshal and
 * UnMarshal pass it to the stream as a single nested object. Clone produces a copy by writing into
 * a fresh COctetsStream and reading back. Clear delegates to the drop info's own Clear.
 */
using System;

using OBBENOR;
using core;

/// C#代码: Ptc_g2c_ntf_BattleDropInfo
/// 注意区分服务端和客户端
public class PtcG2CNtf_BattleDropInfo : CProtocol
{
    public const uint  PROTOCOL_TYPE = 1333;
    /// <summary>
    /// Created along with the message; because UnMarshal receives the reference without ref, it
    /// fills this same instance rather than replacing the field.
    /// </summary>
    public BattleDropInfo	 m_oDropInfo			= new BattleDropInfo();			//奖励掉落信息
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        var oGCore = pNetworkCallBack as GameCore.CCore;
    }
    
    
    public PtcG2CNtf_BattleDropInfo() : base(PROTOCOL_TYPE)
    {}
    
    public override string GetName()
    {
        return "PtcG2CNtf_BattleDropInfo";
    }
    
    public override UInt16 GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        m_oDropInfo.Clear();
    }
    
    public override CData CreateData()
    {
        return new PtcG2CNtf_BattleDropInfo();
    }
    
    /// <summary>
    /// A new instance from CreateData receives the stream contents, so the copy gets its own
    /// BattleDropInfo filled from the bytes.
    /// </summary>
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
        oos.Marshal(m_oDropInfo);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        oos.UnMarshal(m_oDropInfo);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = sb as CStringBuilder;
        osb.Marshal("PtcG2CNtf_BattleDropInfo{");
        // Gives text of the form PtcG2CNtf_BattleDropInfo{m_oDropInfo = ...}, with the nested
        // object formatted by its own Marshal overload.
        osb.Marshal("m_oDropInfo = ");osb.Marshal(m_oDropInfo);osb.Marshal("}");
        return sb;
    }

}
