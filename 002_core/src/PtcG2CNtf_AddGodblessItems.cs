/*
 * Receives godbless items from the server and stores each one in the account summary's
 * m_oGodblessStore under its m_dwGUID. The items arrive as a list that UnMarshal fills. Process
 * then adds them one at a time in list order. Clone round-trips the list through a new
 * COctetsStream, and Clear empties it.
 */
using System;
using System.Collections.Generic;

using OBBENOR;
using core;

/// C#代码: Ptc_g2c_ntf_AddGodblessItems
/// 注意区分服务端和客户端
public class PtcG2CNtf_AddGodblessItems : CProtocol
{
    public const uint  PROTOCOL_TYPE = 1388;
    public List<GodblessItem>	 m_oGodblessItems			= new List<GodblessItem>();
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Only a GameCore.CCore callback works here; any other type leaves oGCore null, and the
        // loop fails on its first item.
        var oGCore = pNetworkCallBack as GameCore.CCore;
        // Each item is stored as received, keyed by its GUID; when the list is empty, the store is
        // not touched.
        foreach (GodblessItem itemNotify in m_oGodblessItems)
        {
            oGCore.Account.AccountInfo.m_oAccountSummary.m_oGodblessStore.Add(itemNotify.m_dwGUID, itemNotify);
        }
    }
    
    
    public PtcG2CNtf_AddGodblessItems() : base(PROTOCOL_TYPE)
    {}
    
    public override string GetName()
    {
        return "PtcG2CNtf_AddGodblessItems";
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
        return new PtcG2CNtf_AddGodblessItems();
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
        // The list instance is passed without ref, so the field keeps the same list object and
        // UnMarshal fills it.
        oos.UnMarshal(m_oGodblessItems);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = sb as CStringBuilder;
        osb.Marshal("PtcG2CNtf_AddGodblessItems{");
        // The list is written with its own Marshal overload, between the field label and the
        // closing brace.
        osb.Marshal("m_oGodblessItems = ");osb.Marshal(m_oGodblessItems);osb.Marshal("}");
        return sb;
    }

}
