/*
 * Carries the game server's reply to a request to buy back charge stamina: a result code, the
 * stamina added and the yuanbao spent. Marshal and UnMarshal write and read the three fields in
 * one fixed order. Clone copies through that same round trip, and MarshalString renders the fields
 * as text.
 */
using GameCore;

// g->c: 恢复购买充值体力返回
public class PtcG2CAck_ReBuyChargeTiLi : OBBENOR.CProtocol
{
	public ECliRetCode m_eResult; // 返回码
	public uint m_dwAddChargeTiLi; // 增加的体力数值
	public uint m_dwYuanBao; // 花费的元宝数

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore oCore = (CCore)pNetworkCallBack;
	}

	public const uint PROTOCOL_TYPE = 1212;

    public PtcG2CAck_ReBuyChargeTiLi()
		: base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwAddChargeTiLi = 0;
		m_dwYuanBao = 0;
	}

    public override string GetName()
	{
		return "PtcG2CAck_ReBuyChargeTiLi";
	}

    public override ushort GetProfileLevel()
	{
		return 0;
	}

    /// <summary>
    /// Restores the same defaults the constructor sets, so a reused instance keeps no values from
    /// an earlier reply.
    /// </summary>
    public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwAddChargeTiLi = 0;
		m_dwYuanBao = 0;
	}
	public override bool IsCanCache() { return true; }

    public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_ReBuyChargeTiLi();
	}

    /// <summary>
    /// Copies by marshalling this object into a fresh stream and unmarshalling it into a new
    /// instance from CreateData, so a field left out of Marshal or UnMarshal is not copied.
    /// </summary>
    public override OBBENOR.CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		OBBENOR.CData oData = CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(oData);

		return oData;
	}

    /// <summary>
    /// The wire order is result, then added stamina, then yuanbao. UnMarshal reads the same order;
    /// if one side changes alone, each field gets another field's bytes.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_eResult);
		oStream.Marshal(m_dwAddChargeTiLi);
		oStream.Marshal(m_dwYuanBao);

		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_eResult);
		oStream.UnMarshal(ref m_dwAddChargeTiLi);
		oStream.UnMarshal(ref m_dwYuanBao);

		return os;
	}

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder oStream = (CStringBuilder)sb;

        oStream.Marshal("PtcG2CAck_ReBuyChargeTiLi{");
        oStream.Marshal("m_eResult = ");
        oStream.Marshal(m_eResult.ToString());
        oStream.Marshal(", m_dwAddChargeTiLi = ");
        oStream.Marshal(m_dwAddChargeTiLi);
        oStream.Marshal(", m_dwYuanBao = ");
        oStream.Marshal(m_dwYuanBao);
        oStream.Marshal("}");

		return sb;
	}
}
