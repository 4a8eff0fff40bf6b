/*
 * Defines the payload-free client request with protocol number 536. Its Marshal and UnMarshal
 * write and read nothing beyond casting the stream to COctetsStream. Clone's round trip through a
 * new stream only produces a fresh instance via CreateData, and Clear has nothing to reset.
 */
using OBBENOR;

public class PtcC2GReq_GiveChargePackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 536;

    /// <summary>
    /// Keep this argument equal to PROTOCOL_TYPE.
    /// </summary>
    public PtcC2GReq_GiveChargePackage() : base(536)
    {
    }

    public override string GetName()
    {
        return "PtcC2GReq_GiveChargePackage";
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
        return new PtcC2GReq_GiveChargePackage();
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
        COctetsStream real_os = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // The output is only the class name followed by an empty pair of braces.
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_GiveChargePackage{");
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
