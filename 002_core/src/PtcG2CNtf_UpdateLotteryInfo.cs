/*
 * Server notification that replaces the client's lottery state with a single LotteryInfo payload.
 * Process hands the payload to the account and then refreshes the gold, yuanbao and sword tomb
 * lottery notices, in that order. Marshal and UnMarshal each write or read only this one object.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateLotteryInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 194;
    public LotteryInfo m_oLottery ;

    

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = (CCore)pNetworkCallBack;

        core.GetAccount().UpdateLotteryInfo(m_oLottery);

        // These calls come after the account update, so any notice that reads account lottery data
        // sees the new values.
        core.NoticeProcessor.UpdateLotteryGoldNotice();
        core.NoticeProcessor.UpdateLotteryYuanbaoNotice();
        core.NoticeProcessor.UpdateLotterySwordTombNotice();
    }

    /// <summary>
    /// The constructor of class
    /// </summary>
public PtcG2CNtf_UpdateLotteryInfo():base(194)
{
    m_oLottery = new LotteryInfo();
}
    
override public string GetName()
{
	return "PtcG2CNtf_UpdateLotteryInfo";
}

override public ushort GetProfileLevel()
{
	return 0;
}

override public void Clear()
{
    m_oLottery.Clear();
}

override public CData CreateData()
{
    return new PtcG2CNtf_UpdateLotteryInfo();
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
    
    oOctects.Marshal(m_oLottery);
    
    return os;
}

override public IOctetsStream UnMarshal(IOctetsStream os)
{
    COctetsStream oOctects = (COctetsStream)os;
    
    // Fills the existing object in place rather than replacing it.
    oOctects.UnMarshal(m_oLottery);
    
    return os;
}

override public IStringBuilder MarshalString(IStringBuilder sb)
{
	CStringBuilder oSb = (CStringBuilder)sb;
	
	oSb.Marshal("PtcG2CNtf_UpdateLotteryInfo{");
	oSb.Marshal("m_oLottery = ");
	oSb.Marshal(m_oLottery);
	oSb.Marshal("}");
    return sb;
}

};
