/*
 * Reports a change in the red-packet pool to the client: the amount gained from recharges and the
 * amount gained from spending yuanbao. Process passes both to the account's
 * SetRemainRedPacketPool, purchase first and then use. Marshal and UnMarshal carry the two amounts
 * in that same order.
 */
using GameCore;

// m->c：红包池变化
public class PtcM2CNtf_RedPacketChange : OBBENOR.CProtocol
{
	public ulong m_qwPurchaseRedPacket; // 充值所获得的元宝红包
	public ulong m_qwUseRedPacket; // 消耗元宝获得的非忠诚元宝红包


	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore oCore = (CCore)pNetworkCallBack;
		// Argument order matters: both values are ulong, so swapping them would still compile but
		// store each amount in the other's slot.
		oCore.Account.SetRemainRedPacketPool(m_qwPurchaseRedPacket, m_qwUseRedPacket);
	}

	public const uint PROTOCOL_TYPE = 862;

    public PtcM2CNtf_RedPacketChange()
		: base(PROTOCOL_TYPE)
	{
		m_qwPurchaseRedPacket = 0;
		m_qwUseRedPacket = 0;
	}

    public override string GetName()
	{
		return "PtcM2CNtf_RedPacketChange";
	}

    public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
	{
		m_qwPurchaseRedPacket = 0;
		m_qwUseRedPacket = 0;
	}
	public override bool IsCanCache() { return true; }

    public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_RedPacketChange();
	}

    /// <summary>
    /// Copies through a marshal round trip into a new instance from CreateData, so both fields must
    /// stay in Marshal and UnMarshal to be copied.
    /// </summary>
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

		oStream.Marshal(m_qwPurchaseRedPacket);
		oStream.Marshal(m_qwUseRedPacket);

		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_qwPurchaseRedPacket);
		oStream.UnMarshal(ref m_qwUseRedPacket);

		return os;
	}

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder oStream = (CStringBuilder)sb;

        oStream.Marshal("PtcM2CNtf_RedPacketChange{");
        oStream.Marshal("m_qwPurchaseRedPacket = ");
        oStream.Marshal(m_qwPurchaseRedPacket);
        oStream.Marshal(", m_qwUseRedPacket = ");
        oStream.Marshal(m_qwUseRedPacket);
        oStream.Marshal("}");

		return sb;
	}
}
