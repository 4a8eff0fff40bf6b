/*
 * Carries the server's answer to a lottery draw: a result code, the lottery type and the dropped
 * items, serialized in that order. Process does not touch account state. It wraps all three values
 * in a LotteryMessage and posts it through the core's dispatcher, whatever the code is.
 * ConvertToUniqueDropInfo can collapse repeated item IDs in the drop list into one entry each.
 */
using System.Collections.Generic;

using OBBENOR;
using GameCore;

public class PtcG2CAck_Lottery : CProtocol
{
    public const uint PROTOCOL_TYPE = 193;
    public ECliRetCode m_eErrCode ;
    public ELotteryType m_eLotteryType ;
    public BattleDropInfo m_oLotteryDropInfo ;

    

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Throws InvalidCastException if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
        LotteryMessage message = new LotteryMessage(m_oLotteryDropInfo , m_eLotteryType , m_eErrCode);

        core.MessageDispatcher.PostMessage(message);
    }

    /// <summary>
    /// Sums m_wItemDelta per item ID and then rebuilds the list from the totals; for example
    /// (5,2),(7,1),(5,3) becomes (5,5),(7,1). Each sum is cast back to ushort, so totals above
    /// 65535 lose their upper bits. The rebuilt order follows dictionary enumeration rather than
    /// the original list.
    /// </summary>
    void ConvertToUniqueDropInfo()
    {
        Dictionary<uint , ushort> dropInfoDic = new Dictionary<uint,ushort>();

        for (int i = 0 ;i<m_oLotteryDropInfo.m_oItems.Count ;i++)
        {
            uint dwItemID = m_oLotteryDropInfo.m_oItems[i].m_dwItemID;

            ushort cnt = 0;
            if (dropInfoDic.ContainsKey(dwItemID))
            {
                cnt = dropInfoDic[dwItemID];
            }
            dropInfoDic[dwItemID] = (ushort)(cnt + m_oLotteryDropInfo.m_oItems[i].m_wItemDelta);
        }

        m_oLotteryDropInfo.m_oItems.Clear();
        foreach(var kv in dropInfoDic)
        {
            ItemChangeInfo info = new ItemChangeInfo();
            info.m_dwItemID = kv.Key;
            info.m_wItemDelta = kv.Value;

            m_oLotteryDropInfo.m_oItems.Add(info);
        }
    }


    /// <summary>
    /// The constructor of class
    /// </summary>
public PtcG2CAck_Lottery():base(193)
{
    m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    m_eLotteryType = ELotteryType.ELT_LOTTERY_NONE;
    m_oLotteryDropInfo = new BattleDropInfo();
}
    
override public string GetName()
{
	return "PtcG2CAck_Lottery";
}

override public ushort GetProfileLevel()
{
	return 0;
}

override public void Clear()
{
    m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    m_eLotteryType = ELotteryType.ELT_LOTTERY_NONE;
    // Clears the drop info in place, keeping the same object that UnMarshal fills.
    m_oLotteryDropInfo.Clear();
}

override public CData CreateData()
{
    return new PtcG2CAck_Lottery();
}

override public CData Clone()
{
    COctetsStream oOctetsStream = new COctetsStream();
    CData oData = CreateData();
    oOctetsStream.Marshal(this);
    oOctetsStream.UnMarshal(oData);

    return oData;
}

override public IOctetsStream Marshal(IOctetsStream os)
{
    COctetsStream oOctects = (COctetsStream)os;
    
    oOctects.Marshal(m_eErrCode);

    oOctects.Marshal(m_eLotteryType);

    oOctects.Marshal(m_oLotteryDropInfo);

    return os;
}

override public IOctetsStream UnMarshal(IOctetsStream os)
{
    COctetsStream oOctects = (COctetsStream)os;
    
    oOctects.UnMarshal(ref m_eErrCode);

    oOctects.UnMarshal(ref m_eLotteryType);

    // Passed without ref, so the existing drop info object is filled and must not be null; the
    // constructor and Clear keep it allocated.
    oOctects.UnMarshal(m_oLotteryDropInfo);

    return os;
}

override public IStringBuilder MarshalString(IStringBuilder sb)
{
	CStringBuilder oSb = (CStringBuilder)sb;
	
	oSb.Marshal("PtcG2CAck_Lottery{");
	oSb.Marshal("m_eErrCode = ");
	oSb.Marshal(m_eErrCode.ToString());
	oSb.Marshal(", m_eLotteryType = ");
	oSb.Marshal(m_eLotteryType.ToString());
	oSb.Marshal(", m_oLotteryDropInfo = ");
	oSb.Marshal(m_oLotteryDropInfo);
	oSb.Marshal("}");

    return sb;
}

};
