/*
 * Defines protocol 152, carrying two 64-bit ids, a BiaoChe id and a robber id; Marshal writes them
 * in that order, UnMarshal reads them back in the same order, Clone round-trips through a stream,
 * and IsCanCache returns true.
 */
using System;
using OBBENOR;
public class PtcC2GReq_GetRevengeTeam : OBBENOR.CProtocol
{
	/// <summary>
	/// Must equal the literal passed to base.
	/// </summary>
	public const uint PROTOCOL_TYPE = 152;
	public UInt64		m_qwBiaoCheID;
	public UInt64		m_qwRobber;
	public PtcC2GReq_GetRevengeTeam()
		: base(152)
	{
		m_qwBiaoCheID = 0;
		m_qwRobber = 0;
	}

	public override string GetName()
	{
		return "PtcC2GReq_GetRevengeTeam";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Both ids return to 0, the constructor's values.
		m_qwBiaoCheID = 0;
		m_qwRobber = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_GetRevengeTeam();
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
		// Both fields are UInt64 of equal width, so swapping these two lines without swapping
		// UnMarshal would silently read the BiaoChe id into m_qwRobber and the robber into
		// m_qwBiaoCheID.
		oct_os.Marshal(m_qwBiaoCheID);
		oct_os.Marshal(m_qwRobber);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.UnMarshal(ref m_qwBiaoCheID);
		oct_os.UnMarshal(ref m_qwRobber);
		return os;
	}

	/** 格式化输出给字符串流 */
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcC2GReq_GetRevengeTeam{");
		str.Marshal("m_qwBiaoCheID = ");
		str.Marshal(m_qwBiaoCheID);
		str.Marshal(", m_qwRobber = ");
		str.Marshal(m_qwRobber);
		str.Marshal("}");
		return sb;
	}
}
