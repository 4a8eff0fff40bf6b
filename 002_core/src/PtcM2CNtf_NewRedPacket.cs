/*
 * Announces a new red packet to the client: who sent it, its ID, its yuanbao amount, when it was
 * created and whether the guild specified it. Process gives the whole message to the guild
 * processor's AddRedPacket. Marshal and UnMarshal carry the five fields in one shared order, and
 * Clone copies by a round trip through a fresh stream. Clear returns every field to the
 * constructor's defaults, setting the sender name back to an empty string.
 */
using GameCore;

// m->c:通知领到新的红包了
public class PtcM2CNtf_NewRedPacket : OBBENOR.CProtocol
{
	public string m_strAccountName; // 红包是谁发的
	public ulong m_qwRedPacketID; // 红包的ID
	public uint m_dwYuanBao; // 红包中元宝数(向上取整)
	public uint m_dwGiveTime; // 红包生成的时间
	public bool m_bIsSpecified; // 是否为公会指定的红包

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore oCore = (CCore)pNetworkCallBack;

		oCore.GuildProcessor.AddRedPacket(this);
	}

	public const uint PROTOCOL_TYPE = 859;

    public PtcM2CNtf_NewRedPacket()
		: base(PROTOCOL_TYPE)
	{
		m_strAccountName = "";
		m_qwRedPacketID = 0;
		m_dwYuanBao = 0;
		m_dwGiveTime = 0;
		m_bIsSpecified = false;
	}

    public override string GetName()
	{
		return "PtcM2CNtf_NewRedPacket";
	}

    public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
	{
		m_strAccountName = "";
		m_qwRedPacketID = 0;
		m_dwYuanBao = 0;
		m_dwGiveTime = 0;
		m_bIsSpecified = false;
	}
	public override bool IsCanCache() { return true; }

    public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_NewRedPacket();
	}

    public override OBBENOR.CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		OBBENOR.CData oData = CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(oData);

		return oData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		// This field order is the wire layout: name, ID, yuanbao, give time, then the specified
		// flag. Changing it on one side only makes UnMarshal assign bytes to the wrong fields.
		oStream.Marshal(m_strAccountName);
		oStream.Marshal(m_qwRedPacketID);
		oStream.Marshal(m_dwYuanBao);
		oStream.Marshal(m_dwGiveTime);
		oStream.Marshal(m_bIsSpecified);

		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_strAccountName);
		oStream.UnMarshal(ref m_qwRedPacketID);
		oStream.UnMarshal(ref m_dwYuanBao);
		oStream.UnMarshal(ref m_dwGiveTime);
		oStream.UnMarshal(ref m_bIsSpecified);

		return os;
	}

    /// <summary>
    /// Writes each field after its label, in the same order as Marshal, wrapped in the class name
    /// and braces.
    /// </summary>
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder oStream = (CStringBuilder)sb;

        oStream.Marshal("PtcM2CNtf_NewRedPacket{");
        oStream.Marshal("m_strAccountName = ");
        oStream.Marshal(m_strAccountName);
        oStream.Marshal(", m_qwRedPacketID = ");
        oStream.Marshal(m_qwRedPacketID);
        oStream.Marshal(", m_dwYuanBao = ");
        oStream.Marshal(m_dwYuanBao);
        oStream.Marshal(", m_dwGiveTime = ");
        oStream.Marshal(m_dwGiveTime);
        oStream.Marshal(", m_bIsSpecified = ");
        oStream.Marshal(m_bIsSpecified);
        oStream.Marshal("}");

		return sb;
	}
}
