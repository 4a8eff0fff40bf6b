/*
 * Message carrying a single role ID, built on CProtocol. It follows the same CData pattern as the
 * friend messages: Marshal and UnMarshal move the one uint, Clone round-trips through a fresh
 * COctetsStream, and Clear resets the ID to 0.
 */
using OBBENOR;

public class PtcC2GReq_AutoEquipLevelup : CProtocol
{
	// 协议类型号
	new public const uint PROTOCOL_TYPE = 491;

    public uint m_dwRoleID; // 玩家角色唯一ID

    /// <summary>
    /// Passes PROTOCOL_TYPE to the CProtocol constructor, so each instance is created with that
    /// type number; the role ID starts at 0, the value Clear restores.
    /// </summary>
    public PtcC2GReq_AutoEquipLevelup()
        : base(PROTOCOL_TYPE)
    {
        m_dwRoleID = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_AutoEquipLevelup";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_AutoEquipLevelup();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_dwRoleID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_dwRoleID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("PtcC2GReq_AutoEquipLevelup{");

        o.Marshal("m_dwRoleID = ");
        o.Marshal(m_dwRoleID);

        o.Marshal("}");

        return sb;
    }
}
