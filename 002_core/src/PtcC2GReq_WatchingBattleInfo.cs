/*
 * Defines protocol 1227, a CProtocol with no fields. Marshal and UnMarshal leave the stream
 * untouched, Clear has nothing to reset, and the text form is just the class name in braces.
 */
using System;
using OBBENOR;
public class PtcC2GReq_WatchingBattleInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 1227;
	public PtcC2GReq_WatchingBattleInfo() : base(1227)
	{
	}
	public override string GetName()
	{
		return "PtcC2GReq_WatchingBattleInfo";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
		;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2GReq_WatchingBattleInfo();
	}
	/// <summary>
	/// With no fields, the round trip adds no field data and the clone is simply a new instance
	/// from CreateData.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream kStream = new COctetsStream();
		CData kData = CreateData();
		kStream.Marshal(this);
		kStream.UnMarshal(kData);
		return kData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("PtcC2GReq_WatchingBattleInfo{");
		kStringBuilder.Marshal("}");
		return sb;
	}
}
