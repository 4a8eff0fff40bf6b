/*
 * Carries a rank reply made of a PK type, a rank and a score, serialising the three fields in that
 * order and printing them as text. Construction and Clear set the type to PK1V1 and both numbers
 * to 0, so an unfilled instance reports PK1V1 with rank 0 and score 0.
 */
using GameCore;
using OBBENOR;

public class PtcB2CAck_GetPK2V2Rank : CProtocol
{

    public const uint PROTOCOL_TYPE = 1181;

    /// <summary>
    /// Defaults to PK1V1 in the constructor and Clear; UnMarshal replaces it with the value that
    /// was sent.
    /// </summary>
    public EPKType m_ePKType;

    public uint m_dwRank;

    public uint m_dwScore;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        CCore core = (CCore)pNetworkCallBack;

    }

    public PtcB2CAck_GetPK2V2Rank()
        : base(PROTOCOL_TYPE)
    {
        m_ePKType = EPKType.PK1V1;

        m_dwRank = 0;

        m_dwScore = 0;
    }

    public override string GetName()
    {
        return "PtcB2CAck_GetPK2V2Rank";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_ePKType = EPKType.PK1V1;

        m_dwRank = 0;

        m_dwScore = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcB2CAck_GetPK2V2Rank();
    }

    /// <summary>
    /// Clone round-trips through a new COctetsStream, so it copies only the three marshalled
    /// fields.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_ePKType);

        o.Marshal(m_dwRank);

        o.Marshal(m_dwScore);

        return os;
    }

    /// <summary>
    /// Reads type, rank and score in the order Marshal writes them; changing one order without the
    /// other would shift every later field.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_ePKType);

        o.UnMarshal(ref m_dwRank);

        o.UnMarshal(ref m_dwScore);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcB2CAck_GetPK2V2Rank{");
        o.Marshal(@"m_ePKType = ");
        o.Marshal(this.m_ePKType.ToString());
        o.Marshal(@", m_dwRank = ");
        o.Marshal(this.m_dwRank);
        o.Marshal(@", m_dwScore = ");
        o.Marshal(this.m_dwScore);

        o.Marshal(@"}");
        return sb;
    }

}
