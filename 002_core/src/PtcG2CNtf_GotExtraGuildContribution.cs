/*
 * Handles a server signal that has an empty body; processing only calls GetExtraGuildContribution
 * on the core's GuardProcessor. Marshal and UnMarshal write and read nothing, so Clone yields a
 * fresh instance. Clear has no state to reset.
 */
using OBBENOR;

public class PtcG2CNtf_GotExtraGuildContribution : CProtocol
{
	public const uint PROTOCOL_TYPE = 819u;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = pNetworkCallBack as GameCore.CCore;
		cCore.GuardProcessor.GetExtraGuildContribution();
	}

	public PtcG2CNtf_GotExtraGuildContribution()
		: base(819u)
	{
	}

	public override string GetName()
	{
		return "PtcG2CNtf_GotExtraGuildContribution";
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
		return new PtcG2CNtf_GotExtraGuildContribution();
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
		// The body is empty: the cast is the only step, and it throws InvalidCastException if os
		// is not a COctetsStream, unlike the as casts used in the other handlers.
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
		cStringBuilder.Marshal("PtcG2CNtf_GotExtraGuildContribution{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}
