/*
 * Defines protocol 372, a request with no payload: Marshal and UnMarshal write and read nothing,
 * Clear has nothing to reset, and IsCanCache returns true.
 */
using OBBENOR;
public class PtcC2GReq_ReFreshYaBiaoData : OBBENOR.CProtocol
{
	/// <summary>
	/// Must equal the literal passed to base.
	/// </summary>
	public const uint PROTOCOL_TYPE = 372;
	public PtcC2GReq_ReFreshYaBiaoData()
		: base(372)
	{
	}

	public override string GetName()
	{
		return "PtcC2GReq_ReFreshYaBiaoData";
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
		return new PtcC2GReq_ReFreshYaBiaoData();
	}

	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData res = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(res);
		return res;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		return os;
	}

	/** 格式化输出给字符串流 */
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// With no fields, the dump is just the name and empty braces:
		// PtcC2GReq_ReFreshYaBiaoData{}.
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcC2GReq_ReFreshYaBiaoData{");
		str.Marshal("}");
		return sb;
	}
}
