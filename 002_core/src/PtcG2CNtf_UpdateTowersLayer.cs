/*
 * Reports the outcome of a tower battle and the layer state that follows it. Process acts only
 * when m_eResult is ECRC_SUCCESS or ECRC_TOWERS_REACH_TOP. In that case it hands the whole message
 * to the towers object's UpdateAfterFinishScene and then asks the notice processor to refresh its
 * towers state; any other result leaves the client unchanged. Marshal, UnMarshal and MarshalString
 * all follow the fields' declaration order.
 */
using System;
using System.Collections.Generic;

using OBBENOR;
using core;

/// C#代码: Ptc_g2c_ntf_UpdateTowersLayer
/// 注意区分服务端和客户端
public class PtcG2CNtf_UpdateTowersLayer : CProtocol
{
    public const uint  PROTOCOL_TYPE = 588;
    /// <summary>
    /// Decides whether Process does anything; it is ECRC_SUCCESS after construction or Clear.
    /// </summary>
    public ECliRetCode		 m_eResult;			//战斗结果
    public uint		 m_dwCurrentLayer;			//当前层
    public uint		 m_dwStarsForBuyBuff;			//进行购买buff相关星数
    public uint		 m_dwStarsForSort;			//排行榜使用星数
    public UInt16		 m_wNpcID;			//下一个怪物的ID
    public List<TowersBuffValueInfo>	 m_oBuffList			= new List<TowersBuffValueInfo>();			//Buff列表
    public uint		 m_dwLastLayer;			//最后通关的层数
    public HundredsTowersDetailInfo	 m_oHundredsTowersDetail			= new HundredsTowersDetailInfo();			//需要对新解锁的BUFF进行提示
    public uint		 m_dwCurrentTotalStars;			//当前总星数
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // oCore is used only inside the branch, so a non-CCore callback fails only when the result
        // passes the check.
        var oCore = pNetworkCallBack as GameCore.CCore;
        // ECRC_TOWERS_REACH_TOP is handled exactly like success; for example, a message whose
        // result is any other code skips both calls below.
        if (this.m_eResult == ECliRetCode.ECRC_SUCCESS
            || this.m_eResult == ECliRetCode.ECRC_TOWERS_REACH_TOP)
        {
            // The message object itself is passed, so UpdateAfterFinishScene reads the fields as
            // they stand after UnMarshal.
            oCore.GetHundredsTowers().UpdateAfterFinishScene(this);
            // Runs after UpdateAfterFinishScene, so the towers object has already been updated
            // when the notices are refreshed.
            oCore.NoticeProcessor.UpdateHundredsTowers();
        }
    }
    
    
    public PtcG2CNtf_UpdateTowersLayer() : base(PROTOCOL_TYPE)
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwCurrentLayer = 0;
        m_dwStarsForBuyBuff = 0;
        m_dwStarsForSort = 0;
        m_wNpcID = 0;
        m_dwLastLayer = 0;
        m_dwCurrentTotalStars = 0;
    }
    
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateTowersLayer";
    }
    
    public override UInt16 GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        // Resets each scalar to its constructor value. The buff list and detail object keep their
        // instances and are cleared instead of replaced.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwCurrentLayer = 0;
        m_dwStarsForBuyBuff = 0;
        m_dwStarsForSort = 0;
        m_wNpcID = 0;
        m_oBuffList.Clear();
        m_dwLastLayer = 0;
        m_oHundredsTowersDetail.Clear();
        m_dwCurrentTotalStars = 0;
    }
    
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateTowersLayer();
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
        // The wire order is: result enum, current layer, two star counts, NPC ID (UInt16), buff
        // list, last layer, detail object, total stars.
        oos.Marshal(m_eResult);
        oos.Marshal(m_dwCurrentLayer);
        oos.Marshal(m_dwStarsForBuyBuff);
        oos.Marshal(m_dwStarsForSort);
        oos.Marshal(m_wNpcID);
        oos.Marshal(m_oBuffList);
        oos.Marshal(m_dwLastLayer);
        oos.Marshal(m_oHundredsTowersDetail);
        oos.Marshal(m_dwCurrentTotalStars);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        // Must mirror Marshal field for field; inserting a field in one method but not the other
        // would shift every read that follows it.
        oos.UnMarshal(ref m_eResult);
        oos.UnMarshal(ref m_dwCurrentLayer);
        oos.UnMarshal(ref m_dwStarsForBuyBuff);
        oos.UnMarshal(ref m_dwStarsForSort);
        oos.UnMarshal(ref m_wNpcID);
        // The list and the detail object are filled in place, because their references are passed
        // without ref.
        oos.UnMarshal(m_oBuffList);
        oos.UnMarshal(ref m_dwLastLayer);
        oos.UnMarshal(m_oHundredsTowersDetail);
        oos.UnMarshal(ref m_dwCurrentTotalStars);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = sb as CStringBuilder;
        osb.Marshal("PtcG2CNtf_UpdateTowersLayer{");
        // The enum is printed by name through ToString, while the numbers use their own Marshal
        // overloads.
        osb.Marshal("m_eResult = ");osb.Marshal(m_eResult.ToString());
        osb.Marshal(", m_dwCurrentLayer = ");osb.Marshal(m_dwCurrentLayer);
        osb.Marshal(", m_dwStarsForBuyBuff = ");osb.Marshal(m_dwStarsForBuyBuff);
        osb.Marshal(", m_dwStarsForSort = ");osb.Marshal(m_dwStarsForSort);
        osb.Marshal(", m_wNpcID = ");osb.Marshal(m_wNpcID);
        osb.Marshal(", m_oBuffList = ");osb.Marshal(m_oBuffList);
        osb.Marshal(", m_dwLastLayer = ");osb.Marshal(m_dwLastLayer);
        osb.Marshal(", m_oHundredsTowersDetail = ");osb.Marshal(m_oHundredsTowersDetail);
        // Closes the text with the total star count and the brace, giving one line of the form
        // PtcG2CNtf_UpdateTowersLayer{m_eResult = ..., ..., m_dwCurrentTotalStars = ...}.
        osb.Marshal(", m_dwCurrentTotalStars = ");osb.Marshal(m_dwCurrentTotalStars);osb.Marshal("}");
        return sb;
    }

}
