/*
 * Tells the client that a guild red packet is finished, carrying only the packet's ID, which
 * Process hands to the guild processor's FinishRedPacket. That ID is the one field that is
 * marshalled, unmarshalled, cloned and reset by Clear.
 */
using GameCore;

// m->c:通知公会红包完成
public class PtcM2CNtf_RedPacketFinished : OBBENOR.CProtocol
{
	public ulong m_qwRedPacketID; // 红包ID
	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore oCore = (CCore)pNetworkCallBack;

		oCore.GuildProcessor.FinishRedPacket(m_qwRedPacketID);
	}

	public const uint PROTOCOL_TYPE = 865;

    public PtcM2CNtf_RedPacketFinished()
		: base(PROTOCOL_TYPE)
	{
		m_qwRedPacketID = 0;
	}

    public override string GetName()
	{
		return "PtcM2CNtf_RedPacketFinished";
	}

    public override ushort GetProfileLevel()
	{
		return 0;
	}

    /// <summary>
    /// Resets the ID to 0, the constructor's default, so a reused instance does not keep the
    /// previous packet's ID.
    /// </summary>
    public override void Clear()
	{
		m_qwRedPacketID = 0;
	}
	public override bool IsCanCache() { return true; }

    public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_RedPacketFinished();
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

		oStream.Marshal(m_qwRedPacketID);

		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_qwRedPacketID);

		return os;
	}

    /// <summary>
    /// Produces text such as PtcM2CNtf_RedPacketFinished{m_qwRedPacketID = N}, where N is written
    /// by the string builder's own formatting.
    /// </summary>
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder oStream = (CStringBuilder)sb;

        oStream.Marshal("PtcM2CNtf_RedPacketFinished{");
        oStream.Marshal("m_qwRedPacketID = ");
        oStream.Marshal(m_qwRedPacketID);
        oStream.Marshal("}");

		return sb;
	}
}
