/*
 * Declares a notice type whose body is empty and whose processing only casts the callback to
 * GameCore.CCore, doing nothing with it. Serialization writes and reads no fields, so Clone
 * returns a fresh default instance. Clear has nothing to reset.
 */
using OBBENOR;

public class PtcM2CNtf_CanTakeConstructReward : CProtocol
{
	public const uint PROTOCOL_TYPE = 627u;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// The hard cast throws InvalidCastException when the callback is not a GameCore.CCore; it
		// is the only effect of handling this notice.
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
	}

	public PtcM2CNtf_CanTakeConstructReward()
		: base(627u)
	{
	}

	public override string GetName()
	{
		return "PtcM2CNtf_CanTakeConstructReward";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_CanTakeConstructReward();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = sb as CStringBuilder;
		cStringBuilder.Marshal("PtcM2CNtf_CanTakeConstructReward{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}
