/*
 * A client-to-game request with protocol type 329 that has no fields. Marshal and UnMarshal only
 * cast the stream and then write or read nothing, so the message is carried by its type alone.
 */
using OBBENOR;

public class PtcC2GReq_StartJieBiao : CProtocol
{
    /// <summary>
    /// Passes the constant to the base constructor, which tags every instance with type 329.
    /// </summary>
    public PtcC2GReq_StartJieBiao() : base(PROTOCOL_TYPE) { }

    public const uint PROTOCOL_TYPE = 329;	// C->G 截镖请求

    public override string GetName()
    {
        return "PtcC2GReq_StartJieBiao";
    }

    public override ushort GetProfileLevel() { return 0; }

    /// <summary>
    /// Left empty because the message holds no state to reset.
    /// </summary>
    public override void Clear()
    {
    }

    public override bool IsCanCache() { return true; }

    public override CData CreateData()
    {
        return new PtcC2GReq_StartJieBiao();
    }

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

    //eMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // Nothing is written, but the cast still throws for any stream that is not a
        // COctetsStream.
        COctetsStream oOs = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        return os;
    }

    //eMarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("PtcC2GReq_StartJieBiao").Marshal("{");
        oSb.Marshal("}");
        return sb;
    }
}
