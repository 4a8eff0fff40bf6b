/*
 * Tells the online-rewards feature that a day has passed; the message carries no fields. Process
 * calls OnDayPassed only when the core, its Account and OnlineRewards all exist, and otherwise
 * drops the message. Marshal and UnMarshal write and read nothing, so the wire body is empty.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_OnlineRewardsDayPassed : CProtocol
{
    public const uint PROTOCOL_TYPE = 705;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Casting a null callback yields null rather than throwing, and the null check below
        // relies on that.
        CCore cCore = (CCore)pNetworkCallBack;
        if (cCore != null && cCore.Account != null && cCore.Account.OnlineRewards != null)
        {
            cCore.Account.OnlineRewards.OnDayPassed();
        }
    }

    public PtcG2CNtf_OnlineRewardsDayPassed()
        : base(705u)
    {
    }

    public override string GetName()
    {
        return "PtcG2CNtf_OnlineRewardsDayPassed";
    }

    public override ushort GetProfileLevel()
    {
        // This returns 3, where every other class in this set returns 0.
        return 3;
    }

    public override void Clear()
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_OnlineRewardsDayPassed();
    }

    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        cOctetsStream.Marshal(this);
        cOctetsStream.UnMarshal(cData);
        return cData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcG2CNtf_OnlineRewardsDayPassed{");
        cStringBuilder.Marshal("}");
        return sb;
    }
}
