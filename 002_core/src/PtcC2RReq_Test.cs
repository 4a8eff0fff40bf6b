/*
 * Defines protocol message 1088, whose only payload is a list of unsigned integers. The
 * constructor passes the type number to the CProtocol base and creates the empty list. Marshal,
 * UnMarshal, Clone and MarshalString all handle just that list.
 */
using System.Collections.Generic;

/// <summary>
/// Test测试
/// </summary>
public class PtcC2RReq_Test : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 1088U;

	public PtcC2RReq_Test() : base(PROTOCOL_TYPE)
	{
		// The list is filled in place by UnMarshal and emptied in place by Clear, so it must exist
		// before either runs; the field has no initializer, so this assignment is where it is
		// created.
		m_oData = new List<uint>();
	}

	public List<uint> m_oData;

	public override string GetName()
	{
		return "PtcC2RReq_Test";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_oData.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2RReq_Test();
	}

	public override OBBENOR.CData Clone()
	{
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);
		OBBENOR.CData Result = CreateData();
        stream.UnMarshal(Result);
		return Result;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.Marshal(m_oData);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.UnMarshal(m_oData);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
        CStringBuilder sbx = (CStringBuilder)sb;
        sbx.Marshal("PtcC2RReq_Test{");
        sbx.Marshal("m_oData = ");
        sbx.Marshal(m_oData);
        sbx.Marshal("}");
		return sb;
	}
};
