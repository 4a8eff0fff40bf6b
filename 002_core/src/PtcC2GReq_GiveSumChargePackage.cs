/*
 * Defines the client request with protocol number 435, which carries one uint, m_dwIndex. Marshal
 * and UnMarshal move that index through a COctetsStream in the same position. Clone marshals this
 * object into a new stream and unmarshals it into an instance from CreateData to make a copy. Zero
 * is the value both the constructor and Clear assign.
 */
using OBBENOR;

public class PtcC2GReq_GiveSumChargePackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 435;

    public uint m_dwIndex;

    /// <summary>
    /// Keep this number equal to PROTOCOL_TYPE.
    /// </summary>
    public PtcC2GReq_GiveSumChargePackage() : base(435)
    {
        m_dwIndex = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_GiveSumChargePackage";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwIndex = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_GiveSumChargePackage();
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
        ((IOctetsStream)real_os).Marshal(m_dwIndex);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream real_os = (COctetsStream)os;
        ((IOctetsStream)real_os).UnMarshal(ref m_dwIndex);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // Appends the class name with an opening brace, "m_dwIndex = ", the index value and a
        // closing brace, then returns the same builder.
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_GiveSumChargePackage{");
        ((IStringBuilder)real_sb).Marshal("m_dwIndex = ");
        ((IStringBuilder)real_sb).Marshal(m_dwIndex);
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
