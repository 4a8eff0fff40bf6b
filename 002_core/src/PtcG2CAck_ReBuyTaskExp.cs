/*
 * Carries the game server's reply to a buy-back of task experience, holding only a result code.
 * Marshal and UnMarshal move that one field. Clone copies through a marshal round trip into a new
 * instance, and Clear resets the code to ECRC_SUCCESS, as the constructor does.
 */
using GameCore;

// g->c: 恢复购买任务经验找回返回
public class PtcG2CAck_ReBuyTaskExp : OBBENOR.CProtocol
{
	public ECliRetCode m_eResult; // 返回码

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore oCore = (CCore)pNetworkCallBack;
	}

	public const uint PROTOCOL_TYPE = 1211;

    public PtcG2CAck_ReBuyTaskExp()
		: base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

    public override string GetName()
	{
		return "PtcG2CAck_ReBuyTaskExp";
	}

    public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override bool IsCanCache() { return true; }

    public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_ReBuyTaskExp();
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

		oStream.Marshal(m_eResult);

		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_eResult);

		return os;
	}

    /// <summary>
    /// Produces text of the form PtcG2CAck_ReBuyTaskExp{m_eResult = X}, where X is the enum member
    /// name from ToString, for example ECRC_SUCCESS for a fresh instance.
    /// </summary>
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder oStream = (CStringBuilder)sb;

        oStream.Marshal("PtcG2CAck_ReBuyTaskExp{");
        oStream.Marshal("m_eResult = ");
        oStream.Marshal(m_eResult.ToString());
        oStream.Marshal("}");

		return sb;
	}
}
