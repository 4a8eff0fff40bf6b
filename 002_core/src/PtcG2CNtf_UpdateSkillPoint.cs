/*
 * Carries a server notice with three skill-point values: the point count, an add-point time and a
 * buy count. Process stores all three in the account's hero-development state, then refreshes
 * every skill notice, then posts a SkillPointChangedMessage. The three fields travel in a fixed
 * order, and Marshal, UnMarshal, Clear and MarshalString all follow it. IsCanCache returns true
 * for this packet type.
 */
using GameCore;

// 服务器要求客户端提示玩家可以升级技能点
public class PtcG2CNtf_UpdateSkillPoint : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 122; //协议类型 
	/// <summary>
	/// Declared ushort, so it holds 0 to 65535; the same holds for the buy count below.
	/// </summary>
	public ushort m_wSkillPoint = 0;
	/// <summary>
	/// Declared uint, and passed through to HeroDevelop without being converted here.
	/// </summary>
	public uint m_dwAddPointTime = 0;
	public ushort m_wBuySkillPointTimes = 0;

	#region implemented abstract members of OBBENOR.CProtocol

	public override void Process (OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore a_Core = (CCore)pNetworkCallBack;

		// The values are stored before the notice refresh and the message post, so those two later
		// steps run after the new values are already in place.
		a_Core.GetAccount ().HeroDevelop.UpdateSkillPoint(this.m_wSkillPoint, this.m_dwAddPointTime, this.m_wBuySkillPointTimes);
		a_Core.NoticeProcessor.UpdateAllSkillNotice ();

		SkillPointChangedMessage msgSkillPointChange = new SkillPointChangedMessage ();
		// The message carries no payload; it is built fresh on each call and posted through the
		// singleton core's dispatcher.
		CSingletonCore.Instance().Core.MessageDispatcher.PostMessage (msgSkillPointChange);
	}

	#endregion

	public PtcG2CNtf_UpdateSkillPoint () : base (PROTOCOL_TYPE)
	{
	}

	public override string GetName ()
	{
		return "PtcG2CNtf_UpdateSkillPoint";
	}

	public override ushort GetProfileLevel ()
	{
		return 0;
	}

	public override void Clear ()
	{
		this.m_wSkillPoint = (ushort)0;
        this.m_dwAddPointTime = (uint)0;
        // All three fields return to 0, the same as their field initializers, so a cleared
        // instance matches a new one.
        this.m_wBuySkillPointTimes = (ushort)0;
	}

	public override bool IsCanCache ()
	{
		return true;
	}

	public override OBBENOR.CData CreateData ()
	{
		return new PtcG2CNtf_UpdateSkillPoint ();
	}

	public override OBBENOR.CData Clone ()
	{
		COctetsStream a_Stream = new COctetsStream ();
		OBBENOR.CData clone = this.CreateData ();
		((OBBENOR.IOctetsStream)a_Stream).Marshal (this);
		((OBBENOR.IOctetsStream)a_Stream).UnMarshal (clone);
		return clone;
	}

	#region 序列号

	public override OBBENOR.IOctetsStream Marshal (OBBENOR.IOctetsStream os)
	{
		// The write order is skill point, add-point time, buy count, and UnMarshal reads in
		// exactly this order; the two ushort fields sit on either side of the uint field.
		COctetsStream mos = (COctetsStream)os;
		((OBBENOR.IOctetsStream)mos).Marshal (this.m_wSkillPoint);
        ((OBBENOR.IOctetsStream)mos).Marshal(this.m_dwAddPointTime);
        ((OBBENOR.IOctetsStream)mos).Marshal(this.m_wBuySkillPointTimes);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal (OBBENOR.IOctetsStream os)
	{
		COctetsStream mos = (COctetsStream)os;
		((OBBENOR.IOctetsStream)mos).UnMarshal (ref this.m_wSkillPoint);
        ((OBBENOR.IOctetsStream)mos).UnMarshal(ref this.m_dwAddPointTime);
        ((OBBENOR.IOctetsStream)mos).UnMarshal(ref this.m_wBuySkillPointTimes);
		return os;
	}

	#endregion

	public override OBBENOR.IStringBuilder MarshalString (OBBENOR.IStringBuilder sb)
	{
		// The text is the class name and a brace, then each field's name and value with ", "
		// between pairs, then a closing brace.
		CStringBuilder csb = (CStringBuilder)sb;
		((OBBENOR.IStringBuilder)csb).Marshal ("PtcG2CNtf_UpdateSkillPoint{");
		((OBBENOR.IStringBuilder)csb).Marshal ("m_wSkillPoint = "); ((OBBENOR.IStringBuilder)csb).Marshal (this.m_wSkillPoint); ((OBBENOR.IStringBuilder)csb).Marshal (", ");
        ((OBBENOR.IStringBuilder)csb).Marshal("m_dwAddPointTime = "); ((OBBENOR.IStringBuilder)csb).Marshal(this.m_dwAddPointTime); ((OBBENOR.IStringBuilder)csb).Marshal(", ");
        ((OBBENOR.IStringBuilder)csb).Marshal("m_wBuySkillPointTimes = "); ((OBBENOR.IStringBuilder)csb).Marshal(this.m_wBuySkillPointTimes);
		((OBBENOR.IStringBuilder)csb).Marshal ("}");
		return sb;
	}
}
