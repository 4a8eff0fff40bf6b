/*
 * Receives a list of gemstones from the server and adds each one to the account summary's gemstone
 * collection, keyed by that gemstone's m_dwGUID. UnMarshal fills m_oGemstones from the stream, and
 * Process then walks the list in received order. Clear empties the list.
 */
using System;
using System.Collections.Generic;

using OBBENOR;
using core;

/// C#代码: Ptc_g2c_ntf_AddGemstones
/// 注意区分服务端和客户端
public class PtcG2CNtf_AddGemstones : CProtocol
{
    public const uint  PROTOCOL_TYPE = 1298;
    public List<GemstoneData>	 m_oGemstones			= new List<GemstoneData>();			//通知客户端增加宝石
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The callback must be the GameCore.CCore; otherwise oGCore is null, and a non-empty list
        // fails at the first access below.
        var oGCore = pNetworkCallBack as GameCore.CCore;
        // There is one Add per received gemstone, in list order; an empty list leaves the
        // account's collection unchanged.
        foreach (var oGemstone in m_oGemstones)
        {
            // The key is the gemstone's own GUID and the value is the received object itself.
            oGCore.Account.AccountInfo.m_oAccountSummary.m_oGemstones.Add(oGemstone.m_dwGUID,oGemstone);
        }
    }
    
    
    public PtcG2CNtf_AddGemstones() : base(PROTOCOL_TYPE)
    {}
    
    public override string GetName()
    {
        return "PtcG2CNtf_AddGemstones";
    }
    
    public override UInt16 GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        m_oGemstones.Clear();
    }
    
    public override CData CreateData()
    {
        return new PtcG2CNtf_AddGemstones();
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
        // The whole list goes through the stream as one value, and UnMarshal reads it back into
        // the same list field.
        oos.Marshal(m_oGemstones);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        oos.UnMarshal(m_oGemstones);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = sb as CStringBuilder;
        osb.Marshal("PtcG2CNtf_AddGemstones{");
        osb.Marshal("m_oGemstones = ");osb.Marshal(m_oGemstones);osb.Marshal("}");
        return sb;
    }

}
