/*
 * Defines protocol 373, carrying a 64-bit BiaoChe id followed by a signed 32-bit event index; both
 * are written and read in that order, Clone round-trips through a stream, and IsCanCache returns
 * true.
 */
using System;
using OBBENOR;
public class PtcC2GReq_PickHuBiaoEvent : OBBENOR.CProtocol
{
	/// <summary>
	/// Must equal the literal passed to base.
	/// </summary>
	public const uint PROTOCOL_TYPE = 373;
	public UInt64		m_qwBiaoCheID;
	/// <summary>
	/// Signed, so a negative index passes through marshaling unchanged; nothing here rejects it.
	/// </summary>
	public Int32		 m_nEventIndex;
	public PtcC2GReq_PickHuBiaoEvent()
		: base(373)
	{
		m_qwBiaoCheID = 0;
		m_nEventIndex = 0;
	}

	public override string GetName()
	{
		return "PtcC2GReq_PickHuBiaoEvent";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwBiaoCheID = 0;
		m_nEventIndex = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_PickHuBiaoEvent();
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
		// Id first, then index; UnMarshal reads them back in this same order.
		oct_os.Marshal(m_qwBiaoCheID);
		oct_os.Marshal(m_nEventIndex);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.UnMarshal(ref m_qwBiaoCheID);
		oct_os.UnMarshal(ref m_nEventIndex);
		return os;
	}

	/** 格式化输出给字符串流 */
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcC2GReq_PickHuBiaoEvent{");
		str.Marshal("m_qwBiaoCheID = ");
		str.Marshal(m_qwBiaoCheID);
		str.Marshal(", m_nEventIndex = ");
		str.Marshal(m_nEventIndex);
		str.Marshal("}");
		return sb;
	}
}
