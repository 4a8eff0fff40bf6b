/*
 * A request message that carries a uint match id and a ulong account id under protocol type 1432,
 * with the same layout as the deselect request. Clear returns it to its zeroed state, and Clone
 * duplicates it through a stream round trip. Marshal and UnMarshal move the match id and then the
 * account id, and MarshalString prints both.
 */
using OBBENOR;

public class PtcC2BReq_GetPick2V2HeroStatus : CProtocol
{
    public const uint PROTOCOL_TYPE = 1432;
    public uint m_dwMatchID;
    public ulong m_qwAccountID;

    public PtcC2BReq_GetPick2V2HeroStatus() : base((uint)PROTOCOL_TYPE)
    {
        m_dwMatchID = 0;
        m_qwAccountID = 0;
    }

    public override string GetName()
    {
        return "PtcC2BReq_GetPick2V2HeroStatus";
    }

    public override ushort GetProfileLevel()
    {
        // Always 0, regardless of field values.
        return (ushort)0;
    }

    public override void Clear()
    {
        m_dwMatchID = 0;
        m_qwAccountID = 0;
    }

    public override bool IsCanCache()
    {
        // Returns true for every instance.
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2BReq_GetPick2V2HeroStatus();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData msg = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(msg);

        return msg;
    }

    // 序列化
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream key = (COctetsStream)os;
        key.Marshal(m_dwMatchID);
        key.Marshal(m_qwAccountID);
        return os;
    }

    // 反序列化
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException for another stream type. Fields are read in the
        // order Marshal wrote them: the uint match id first, then the ulong account id.
        COctetsStream key = (COctetsStream)os;
        key.UnMarshal(ref m_dwMatchID);
        key.UnMarshal(ref m_qwAccountID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder key = (CStringBuilder)sb;
        key.Marshal("PtcC2BReq_GetPick2V2HeroStatus{");
        key.Marshal("m_dwMatchID = ");
        key.Marshal(m_dwMatchID);
        key.Marshal(", m_qwAccountID = ");
        key.Marshal(m_qwAccountID);
        key.Marshal("}");
        return sb;
    }
}
