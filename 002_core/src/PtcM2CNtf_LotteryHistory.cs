/*
 * Notification carrying a list of lottery history entries, serialized as one list. Process casts
 * the callback to CCore and does nothing further, so the list is kept only on the packet itself.
 * The constructor creates the list once. Clear empties it and UnMarshal fills it in place, so the
 * field keeps the same List instance throughout.
 */
using System.Collections.Generic;

using OBBENOR;
using GameCore;

public class PtcM2CNtf_LotteryHistory : CProtocol
{
    public const uint PROTOCOL_TYPE = 1344;
    public List<LotteryHistory> m_oVecLotteryHistory ;

    

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = (CCore)pNetworkCallBack;
    }

    /// <summary>
    /// The constructor of class
    /// </summary>
    public PtcM2CNtf_LotteryHistory()
        : base(1344)
    {
        m_oVecLotteryHistory = new List<LotteryHistory>();
    }

    override public string GetName()
    {
        return "PtcM2CNtf_LotteryHistory";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        // Empties the list instead of reallocating it, keeping the instance that UnMarshal writes
        // into.
        m_oVecLotteryHistory.Clear();
    }

    override public CData CreateData()
    {
        return new PtcM2CNtf_LotteryHistory();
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

        oOctects.Marshal(m_oVecLotteryHistory);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOctects = (COctetsStream)os;

        oOctects.UnMarshal(m_oVecLotteryHistory);

        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;

        oSb.Marshal("PtcM2CNtf_LotteryHistory{");
        oSb.Marshal("m_oVecLotteryHistory = ");
        oSb.Marshal(m_oVecLotteryHistory);
        oSb.Marshal("}");
        return sb;
    }

};
