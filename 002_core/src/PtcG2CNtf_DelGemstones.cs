/*
 * Removes the gemstones named by the server from the client account, first detaching any that are
 * inlaid in a hero. For each GUID in m_oGemstones, Process looks up the gemstone. If the gemstone
 * exists and its m_dwInlaidHeroID is nonzero, Process finds the hero's acupoint for that
 * gemstone's index and zeroes the acupoint's m_dwInlaidGuid. Only then does it remove the GUID
 * from the account summary's gemstone collection.
 */
using System;
using System.Collections.Generic;

using OBBENOR;
using core;
using core.item;
using core.unit.develop;

/// C#代码: Ptc_g2c_ntf_DelGemstones
/// 注意区分服务端和客户端
public class PtcG2CNtf_DelGemstones : CProtocol
{
    public const uint  PROTOCOL_TYPE = 1299;
    public List<uint>	 m_oGemstones			= new List<uint>();			//我方的宝石ID
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The callback must be the GameCore.CCore; with any other type oGCore is null, and the
        // removal below fails for the first GUID.
        var oGCore = pNetworkCallBack as GameCore.CCore;
        foreach (var dwGuid in m_oGemstones)
        {
            // The lookup and acupoint cleanup come before the Remove call, in that order, for each
            // GUID.
            var oGemstone = Gemstone.GetGemstone(dwGuid);
            // An unknown GUID, or a hero ID of zero, skips the acupoint step and goes straight to
            // removal.
            if (oGemstone != null && oGemstone.m_dwInlaidHeroID != 0)
            {
                // The acupoint is found from the hero ID plus the index that Gemstone.GetIndex
                // derives from the gemstone's item ID; if no acupoint matches, nothing is cleared.
                var oAcupoint = CAcupoint.GetAcupoint(oGemstone.m_dwInlaidHeroID, Gemstone.GetIndex(oGemstone.m_dwItemID));
                if (oAcupoint != null)
                {
                    oAcupoint.m_dwInlaidGuid = 0;
                }
            }
            // Runs for every GUID in the list, whether or not the gemstone was found or inlaid.
            oGCore.Account.AccountInfo.m_oAccountSummary.m_oGemstones.Remove(dwGuid);
        }
    }
    
    
    public PtcG2CNtf_DelGemstones() : base(PROTOCOL_TYPE)
    {}
    
    public override string GetName()
    {
        return "PtcG2CNtf_DelGemstones";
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
        return new PtcG2CNtf_DelGemstones();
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
        osb.Marshal("PtcG2CNtf_DelGemstones{");
        osb.Marshal("m_oGemstones = ");osb.Marshal(m_oGemstones);osb.Marshal("}");
        return sb;
    }

}
