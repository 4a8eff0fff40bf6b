/*
 * Defines a client-to-map-server notification with no payload, differing from the close
 * notification only in its protocol type 1347 and its name. Marshal and UnMarshal write and read
 * nothing, and Clone returns a fresh instance from CreateData after a round trip through an empty
 * stream.
 */
using System;
using OBBENOR;

/// <summary>
/// 通知M打开抽奖记录
/// Client->MapServer
/// </summary>
public class PtcC2MNtf_OpenLotteryHistory : CProtocol
{
	public const uint PROTOCOL_TYPE = 1347;

	public PtcC2MNtf_OpenLotteryHistory() 
		: base(PROTOCOL_TYPE)
	{
	}

	public override string GetName()
	{
		return "PtcC2MNtf_OpenLotteryHistory";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
	}

	public override Boolean IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MNtf_OpenLotteryHistory();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData copy = CreateData();
		((IOctetsStream)os).Marshal((CData)this);
		((IOctetsStream)os).UnMarshal(copy);
		
		return copy;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream tos = (COctetsStream)os;
		
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// As in Marshal, this cast throws InvalidCastException for any stream that is not a
		// COctetsStream, even though nothing is read.
		COctetsStream tos = (COctetsStream)os;
		
		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder tsb = (CStringBuilder)sb;
		((IStringBuilder)tsb).Marshal("PtcC2MNtf_OpenLotteryHistory{");
		((IStringBuilder)tsb).Marshal("}");
		return sb;
	}

}
