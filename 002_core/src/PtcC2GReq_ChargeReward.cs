/*
 * Defines the field-less client request with protocol number 434. Marshal and UnMarshal cast the
 * stream and write or read nothing. Clone therefore hands back a new instance from CreateData
 * after an empty round trip through a COctetsStream, and Clear has no state to reset.
 */
using OBBENOR;

public class PtcC2GReq_ChargeReward : CProtocol
{
    public const uint PROTOCOL_TYPE = 434;

    public PtcC2GReq_ChargeReward() : base(434)
    {
    }

    public override string GetName()
    {
        return "PtcC2GReq_ChargeReward";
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
        return new PtcC2GReq_ChargeReward();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        ((IOctetsStream)os).Marshal(this);
        ((IOctetsStream)os).UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream,
        // although the result is not used to write anything.
        COctetsStream real_os = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream real_os = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_ChargeReward{");
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
