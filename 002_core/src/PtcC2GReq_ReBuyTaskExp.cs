/*
 * Defines the request message of protocol type 1210, whose only payload is the unsigned field
 * m_dwTime. Marshal writes that one value and UnMarshal reads it back from the same single slot,
 * and Clone uses both to copy it into a new instance from CreateData.
 */
using OBBENOR;

public class PtcC2GReq_ReBuyTaskExp : CProtocol
{
    public const uint PROTOCOL_TYPE = 1210;

    public uint m_dwTime;

    public PtcC2GReq_ReBuyTaskExp() : base(1210u)
    {
        m_dwTime = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_ReBuyTaskExp";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Resets m_dwTime to the same zero the constructor sets, so a cleared instance marshals
    /// exactly like a freshly built one.
    /// </summary>
    public override void Clear()
    {
        m_dwTime = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_ReBuyTaskExp();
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
        os.Marshal(m_dwTime);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_dwTime);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("PtcC2GReq_ReBuyTaskExp{");
        sb.Marshal("m_dwTime = ");
        sb.Marshal(m_dwTime);
        sb.Marshal("}");
        return sb;
    }
}
