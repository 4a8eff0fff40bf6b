/*
 * Carries the server's result code for an item compound request as a single ECliRetCode. Marshal
 * and UnMarshal write and read that one field. Clone copies a message by running it through a
 * fresh COctetsStream. Both the constructor and Clear start the code at ECRC_SUCCESS.
 */
using System;

using OBBENOR;
using core;

/// C#代码: Ptc_g2c_ack_ItemCompound
/// 注意区分服务端和客户端
public class PtcG2CAck_ItemCompound : CProtocol
{
    public const uint  PROTOCOL_TYPE = 855;
    public ECliRetCode		 m_eErrCode;			//合成某个物品的结果
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        var oGCore = pNetworkCallBack as GameCore.CCore;
    }
    
    
    public PtcG2CAck_ItemCompound() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }
    
    public override string GetName()
    {
        return "PtcG2CAck_ItemCompound";
    }
    
    public override UInt16 GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }
    
    public override bool IsCanCache() { return true; }
    
    public override CData CreateData()
    {
        return new PtcG2CAck_ItemCompound();
    }
    
    /// <summary>
    /// Copies by round trip: this message is marshalled into a new stream and then unmarshalled
    /// into a blank instance from CreateData, so only what Marshal writes reaches the copy.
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
        // The stream must be a COctetsStream; any other IOctetsStream makes oos null here.
        COctetsStream oos = os as COctetsStream;
        oos.Marshal(m_eErrCode);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        // Reads back the same single enum that Marshal writes, so the two methods must keep
        // matching fields.
        oos.UnMarshal(ref m_eErrCode);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = sb as CStringBuilder;
        osb.Marshal("PtcG2CAck_ItemCompound{");
        osb.Marshal("m_eErrCode = ");osb.Marshal(m_eErrCode.ToString());osb.Marshal("}");
        return sb;
    }

}
