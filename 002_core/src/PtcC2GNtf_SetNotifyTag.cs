/*
 * Defines protocol 473, whose only payload is a list of byte slot values; Marshal and UnMarshal
 * move the whole list through the stream, and Clone copies it by a stream round trip.
 */
using System.Collections.Generic;
using OBBENOR;
public class PtcC2GNtf_SetNotifyTag : OBBENOR.CProtocol
{
	/// <summary>
	/// Repeats the literal passed to base; the two must stay equal.
	/// </summary>
	public const uint PROTOCOL_TYPE = 473;
	public List<byte>		   m_oBCSlot;
	public PtcC2GNtf_SetNotifyTag()
		: base(473)
	{
		m_oBCSlot = new List<byte>();
	}

	public override string GetName()
	{
		return "PtcC2GNtf_SetNotifyTag";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Empties the existing list rather than replacing it, so the same List instance is reused.
	/// </summary>
	public override void Clear()
	{
		m_oBCSlot.Clear();
	}

	public override CData CreateData()
	{
		return new PtcC2GNtf_SetNotifyTag();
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
	/// Unlike most request classes here, this one does not override IsCanCache and keeps the base
	/// behavior.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.Marshal(m_oBCSlot);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.UnMarshal(m_oBCSlot);
		return os;
	}

	/** 格式化输出给字符串流 */
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcC2GNtf_SetNotifyTag{");
		str.Marshal("m_oBCSlot = ");
		str.Marshal(m_oBCSlot);
		str.Marshal("}");
		return sb;
	}
}
