/*
 * Defines protocol 157, a request with no fields: Marshal and UnMarshal only cast the stream, so
 * the message body is empty and Clone returns a fresh instance.
 */
using OBBENOR;
public class PtcC2GReq_NewJieBiaoTarget : OBBENOR.CProtocol
{
	/// <summary>
	/// Must equal the literal passed to base.
	/// </summary>
	public const uint PROTOCOL_TYPE = 157;
	public PtcC2GReq_NewJieBiaoTarget()
		: base(157)
	{
	}

	public override string GetName()
	{
		return "PtcC2GReq_NewJieBiaoTarget";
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
		return new PtcC2GReq_NewJieBiaoTarget();
	}

	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData res = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(res);
		return res;
	}

	/// <summary>
	/// The cast still runs, so passing a stream that is not a COctetsStream throws
	/// InvalidCastException even though nothing is written.
	/// </summary>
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
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcC2GReq_NewJieBiaoTarget{");
		str.Marshal("}");
		return sb;
	}
}
