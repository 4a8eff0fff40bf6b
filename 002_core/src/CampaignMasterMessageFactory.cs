/*
 * Defines three serializable data records: a ranking entry, a withdrawal argument and a withdrawal
 * result. Each is a CData subclass with the same life cycle. The constructor and Clear set
 * identical defaults. Marshal writes the fields to an octets stream in a fixed order, and
 * UnMarshal reads them back in that same order. Clone copies an object by sending it through a
 * fresh COctetsStream into a new instance from CreateData. MarshalString renders a readable
 * "Name{field = value, ...}" text form.
 */
using OBBENOR;

#region RedPacket
/// <summary>
/// One ranking row made of seven numeric fields and one name string; the constructor and Clear
/// reset the string to "" rather than null.
/// </summary>
public class RedPacketRankItem : CData
{
    public uint m_dwRank;
    public ulong m_qwAccountID;
    public string m_strAccountName;
    public uint m_dwHeadImageID;
    public ushort m_wLevel;
    public byte m_btVipLevel;
    public uint m_dwYuanBao;
    public uint m_dwHeadFrameID;
    #region 构造函数
    public RedPacketRankItem()
    {
        m_dwRank = 0;
        m_qwAccountID = 0;
        m_strAccountName = "";
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwYuanBao = 0;
        m_dwHeadFrameID = 0;
    }
    #endregion

    #region over函数
    /// <summary>
    /// Resets every field to the constructor's defaults, so a recycled instance cannot be told
    /// apart from a new one.
    /// </summary>
    public override void Clear()
    {
        m_dwRank = 0;
        m_qwAccountID = 0;
        m_strAccountName = "";
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwYuanBao = 0;
        m_dwHeadFrameID = 0;
    }

    public override CData CreateData()
    {
        return new RedPacketRankItem();
    }

    /// <summary>
    /// Copies by round-trip: this object is marshaled into an empty COctetsStream, then read into a
    /// blank instance from CreateData, so the copy is only as complete as Marshal and UnMarshal
    /// are.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData clone = CreateData();
        (os as IOctetsStream).Marshal(this);
        (os as IOctetsStream).UnMarshal(clone);
        return clone;
    }

    /// <summary>
    /// The order of these writes is the binary layout; UnMarshal must read the same eight fields in
    /// the same order, so reorder or add fields in both places together. The cast throws
    /// InvalidCastException if the stream is not a COctetsStream.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        os.Marshal(m_dwRank);
        os.Marshal(m_qwAccountID);
        os.Marshal(m_strAccountName);
        os.Marshal(m_dwHeadImageID);
        os.Marshal(m_wLevel);
        os.Marshal(m_btVipLevel);
        os.Marshal(m_dwYuanBao);
        os.Marshal(m_dwHeadFrameID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        os.UnMarshal(ref m_dwRank);
        os.UnMarshal(ref m_qwAccountID);
        os.UnMarshal(ref m_strAccountName);
        os.UnMarshal(ref m_dwHeadImageID);
        os.UnMarshal(ref m_wLevel);
        os.UnMarshal(ref m_btVipLevel);
        os.UnMarshal(ref m_dwYuanBao);
        os.UnMarshal(ref m_dwHeadFrameID);
        return os;
    }

    /// <summary>
    /// Produces text such as "RedPacketRankItem{m_dwRank = 1, m_qwAccountID = 42, ...}", with each
    /// field name followed by its value.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder os)
    {
        CStringBuilder sb = (CStringBuilder)os;
        os.Marshal("RedPacketRankItem{");
        os.Marshal("m_dwRank = ");
        os.Marshal(m_dwRank);
        os.Marshal(", m_qwAccountID = ");
        os.Marshal(m_qwAccountID);
        os.Marshal(", m_strAccountName = ");
        os.Marshal(m_strAccountName);
        os.Marshal(", m_dwHeadImageID = ");
        os.Marshal(m_dwHeadImageID);
        os.Marshal(", m_wLevel = ");
        os.Marshal(m_wLevel);
        os.Marshal(", m_btVipLevel = ");
        // The byte is cast so it goes through the int overload and prints as a number, for example
        // 3.
        os.Marshal((int)m_btVipLevel);
        os.Marshal(", m_dwYuanBao = ");
        os.Marshal(m_dwYuanBao);
        os.Marshal(", m_dwHeadFrameID = ");
        os.Marshal(m_dwHeadFrameID);
        os.Marshal("}");
        return os;
    }
    #endregion
}

/// <summary>
/// Carries a single uint, so its marshaled form is that one value.
/// </summary>
public class WithdrawRedPacketArg : CData
{
    public uint m_dwYuanBao;
    #region 构造函数
    public WithdrawRedPacketArg()
    {
        m_dwYuanBao = 0;
    }
    #endregion

    #region override函数
    public override void Clear()
    {
        m_dwYuanBao = 0;
    }

    public override CData CreateData()
    {
        return new WithdrawRedPacketArg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData clone = CreateData();
        (os as IOctetsStream).Marshal(this);
        (os as IOctetsStream).UnMarshal(clone);
        return clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        os.Marshal(m_dwYuanBao);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        os.UnMarshal(ref m_dwYuanBao);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder os)
    {
        CStringBuilder sb = (CStringBuilder)os;
        os.Marshal("WithdrawRedPacketArg{");
        os.Marshal("m_dwYuanBao = ");
        os.Marshal(m_dwYuanBao);
        os.Marshal("}");
        return os;
    }
    #endregion
}

/// <summary>
/// Defaults to ECRC_SUCCESS, so a new or cleared result reads as success until the field is
/// assigned.
/// </summary>
public class WithdrawRedPacketRes : CData
{
    public ECliRetCode m_eResult;
    #region 构造函数
    public WithdrawRedPacketRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    #endregion

    #region override函数
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new WithdrawRedPacketRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData clone = CreateData();
        (os as IOctetsStream).Marshal(this);
        (os as IOctetsStream).UnMarshal(clone);
        return clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        // The enum is written through the COctetsStream overload, not the interface, so this path
        // relies on the concrete stream type.
        os1.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        os1.UnMarshal(ref m_eResult);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder os)
    {
        CStringBuilder sb = (CStringBuilder)os;
        os.Marshal("WithdrawRedPacketRes{");
        os.Marshal("m_eResult = ");
        // ToString prints the enum member's name rather than its numeric value.
        os.Marshal(m_eResult.ToString());
        os.Marshal("}");
        return os;
    }
    #endregion
}
#endregion
