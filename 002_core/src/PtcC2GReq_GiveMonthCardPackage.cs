/*
 * Defines the client request with protocol number 543, which has no payload. The marshal pair only
 * casts the stream to COctetsStream, so Clone's round trip through a new stream just yields a
 * fresh instance from CreateData. Clear has nothing to reset, and MarshalString writes the name
 * and empty braces.
 */
using OBBENOR;

public class PtcC2GReq_GiveMonthCardPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 543;

    /// <summary>
    /// Pass the same value as PROTOCOL_TYPE.
    /// </summary>
    public PtcC2GReq_GiveMonthCardPackage() : base(543)
    {
    }

    public override string GetName()
    {
        return "PtcC2GReq_GiveMonthCardPackage";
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
        return new PtcC2GReq_GiveMonthCardPackage();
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
        COctetsStream real_os = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Nothing is read, so the stream is returned with its position untouched.
        COctetsStream real_os = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_GiveMonthCardPackage{");
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
