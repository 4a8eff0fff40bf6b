/*
 * Tells the client which tower layer has a prize box to show and what that box drops. Process
 * writes m_dwLayer and m_oDropInfo to the towers object from GetHundredsTowers. It then calls
 * UpdateLayerBoxInfo with the same layer. On the wire, the layer comes first as a uint, followed
 * by the nested drop info, and UnMarshal reads them in that order.
 */
using System;

using OBBENOR;
using core;

/// C#代码: Ptc_g2c_ntf_DisplayTowersLayerPrize
/// 注意区分服务端和客户端
public class PtcG2CNtf_DisplayTowersLayerPrize : CProtocol
{
    public const uint  PROTOCOL_TYPE = 695;
    public uint		 m_dwLayer;			//场景层数
    public BattleDropInfo	 m_oDropInfo			= new BattleDropInfo();
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        var oGCore = pNetworkCallBack as GameCore.CCore;
        // A callback that is not a GameCore.CCore gives null here, and the message is then
        // ignored.
        if (oGCore != null)
        {
            // Both properties are set before UpdateLayerBoxInfo runs, so they already hold this
            // message's values when it is called.
            oGCore.GetHundredsTowers().NeedOpenBoxLayer = this.m_dwLayer;
            oGCore.GetHundredsTowers().LayerDropInfo = this.m_oDropInfo;
            // The layer is passed again explicitly, the same value just stored in
            // NeedOpenBoxLayer.
            oGCore.GetHundredsTowers().UpdateLayerBoxInfo(this.m_dwLayer);
        }
    }
    
    
    public PtcG2CNtf_DisplayTowersLayerPrize() : base(PROTOCOL_TYPE)
    {
        m_dwLayer = 0;
    }
    
    public override string GetName()
    {
        return "PtcG2CNtf_DisplayTowersLayerPrize";
    }
    
    public override UInt16 GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        // Puts the layer back to the constructor's zero and clears the drop info in place.
        m_dwLayer = 0;
        m_oDropInfo.Clear();
    }
    
    public override CData CreateData()
    {
        return new PtcG2CNtf_DisplayTowersLayerPrize();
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
        oos.Marshal(m_dwLayer);
        oos.Marshal(m_oDropInfo);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        // The ref overload writes the uint straight into the field; the drop info object is filled
        // without ref.
        oos.UnMarshal(ref m_dwLayer);
        oos.UnMarshal(m_oDropInfo);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = sb as CStringBuilder;
        osb.Marshal("PtcG2CNtf_DisplayTowersLayerPrize{");
        osb.Marshal("m_dwLayer = ");osb.Marshal(m_dwLayer);
        osb.Marshal(", m_oDropInfo = ");osb.Marshal(m_oDropInfo);osb.Marshal("}");
        return sb;
    }

}
