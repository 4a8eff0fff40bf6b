/*
 * Defines protocol message type 696, which carries no fields. Marshal and UnMarshal read and write
 * nothing, so the message is identified by its type number alone, and Clone yields a new empty
 * instance.
 */
using OBBENOR;

public class PtcC2GReq_WinOneTowerLayer : CProtocol
{
    /// <summary>
    /// PROTOCOL_TYPE and the argument passed to the base constructor hold the same number, so they
    /// must be changed together.
    /// </summary>
    public const uint PROTOCOL_TYPE = 696U;
    public PtcC2GReq_WinOneTowerLayer()
        : base(696U)
    {
    }

    public override string GetName()
    {
        return "PtcC2GReq_WinOneTowerLayer";
    }

    public override ushort GetProfileLevel()
    {
        return (ushort)0;
    }

    public override void Clear()
    {
    }

    /// <summary>
    /// Returns true in every case; this class does nothing else with the value.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return (CData)new PtcC2GReq_WinOneTowerLayer();
    }

    public override CData Clone()
    {
        COctetsStream cocTetsSteam = new COctetsStream();
        CData data = this.CreateData();
        cocTetsSteam.Marshal((CData)this);
        cocTetsSteam.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        cstringBuilder.Marshal("PtcC2GReq_WinOneTowerLayer{");
        cstringBuilder.Marshal("}");
        return sb;
    }
}
