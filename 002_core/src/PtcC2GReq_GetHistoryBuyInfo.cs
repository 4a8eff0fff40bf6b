/*
 * Defines an empty request message of protocol type 1231 that carries no fields. Marshal and
 * UnMarshal leave the stream untouched, so only the type passed to the base constructor identifies
 * it. CreateData returns a new blank instance, and Clone passes this object through a fresh
 * COctetsStream into that instance, which here simply yields another empty message.
 */
using OBBENOR;

public class PtcC2GReq_GetHistoryBuyInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 1231;

    public PtcC2GReq_GetHistoryBuyInfo() : base(1231u)
    {
    }

    public override string GetName()
    {
        return "PtcC2GReq_GetHistoryBuyInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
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
        return new PtcC2GReq_GetHistoryBuyInfo();
    }

    public override CData Clone()
    {
        IOctetsStream t_Os = new COctetsStream();
        CData t_Clone = CreateData();
        t_Os.Marshal(this);
        t_Os.UnMarshal(t_Clone);
        return t_Clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("PtcC2GReq_GetHistoryBuyInfo{");
        sb.Marshal("}");
        return sb;
    }
}
