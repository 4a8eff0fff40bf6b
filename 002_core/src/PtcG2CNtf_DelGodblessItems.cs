/*
 * Receives a list of item GUIDs from the server and removes each one from the account summary's
 * m_oGodblessStore. UnMarshal fills m_oGodblessItems with plain uint IDs rather than full item
 * objects. Process loops over them in order, and Clear empties the list.
 */
using System;
using System.Collections.Generic;

using OBBENOR;
using core;

/// C#代码: Ptc_g2c_ntf_DelGodblessItems
/// 注意区分服务端和客户端
public class PtcG2CNtf_DelGodblessItems : CProtocol
{
    public const uint  PROTOCOL_TYPE = 1389;
    public List<uint>	 m_oGodblessItems			= new List<uint>();			//通知客户端清除物品
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Requires the GameCore.CCore as the callback; otherwise oGCore is null, and the first
        // GUID in a non-empty list fails.
        var oGCore = pNetworkCallBack as GameCore.CCore;
        // Each ID leads to one Remove call; an empty list leaves the store unchanged.
        foreach (var dwGuid in m_oGodblessItems)
        {
            // Only the GUID is needed, since the store is keyed by it as the add path uses
            // m_dwGUID.
            oGCore.Account.AccountInfo.m_oAccountSummary.m_oGodblessStore.Remove(dwGuid);
        }
    }
    
    
    public PtcG2CNtf_DelGodblessItems() : base(PROTOCOL_TYPE)
    {}
    
    public override string GetName()
    {
        return "PtcG2CNtf_DelGodblessItems";
    }
    
    public override UInt16 GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        m_oGodblessItems.Clear();
    }
    
    public override CData CreateData()
    {
        return new PtcG2CNtf_DelGodblessItems();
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
        oos.Marshal(m_oGodblessItems);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        // The list field is filled in place, because UnMarshal gets the reference without ref.
        oos.UnMarshal(m_oGodblessItems);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = sb as CStringBuilder;
        osb.Marshal("PtcG2CNtf_DelGodblessItems{");
        osb.Marshal("m_oGodblessItems = ");osb.Marshal(m_oGodblessItems);osb.Marshal("}");
        return sb;
    }

}
