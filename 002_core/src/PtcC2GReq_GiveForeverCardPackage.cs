/*
 * Defines the client request with protocol number 546, which carries no fields. Marshal and
 * UnMarshal move nothing through the COctetsStream they cast to. Clone therefore returns a new
 * empty instance from CreateData, Clear is empty, and MarshalString writes only the class name
 * inside braces.
 */
using OBBENOR;

public class PtcC2GReq_GiveForeverCardPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 546;

    /// <summary>
    /// This number and PROTOCOL_TYPE are declared separately and must match.
    /// </summary>
    public PtcC2GReq_GiveForeverCardPackage() : base(546)
    {
    }

    public override string GetName()
    {
        return "PtcC2GReq_GiveForeverCardPackage";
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
        return new PtcC2GReq_GiveForeverCardPackage();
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
        // The cast still throws InvalidCastException if os is another IOctetsStream type, even
        // though no data follows.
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
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_GiveForeverCardPackage{");
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
