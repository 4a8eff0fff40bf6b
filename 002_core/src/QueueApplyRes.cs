/*
 * Carries the reply to a queue application: a result code followed by a 32-bit estimated wait
 * time. Decoding mirrors that order so each value lands in the right field, and Clone depends on
 * the same symmetry.
 */
using System;
using OBBENOR;

// 排队申请的回复
public class QueueApplyRes : CData
{
	public ECliRetCode 		m_eErrorCode;
	public UInt32 		m_dwEstimatedWaitTime;




	public QueueApplyRes()
	{
		// Defaults to ECRC_SUCCESS, so a newly built or cleared reply reports success until the
		// code is set to something else.
		m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
		m_dwEstimatedWaitTime = 0;
	}

	public override void Clear()
	{
		m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
		m_dwEstimatedWaitTime = 0;
	}
	public override CData CreateData()
	{
		return new QueueApplyRes();
	}

	// 克隆自身的拷贝
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	// 进行编码操作，将变量按照某种规则放如Octets中，以便跨网络传输
	override public IOctetsStream Marshal( IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_eErrorCode);
		os.Marshal(m_dwEstimatedWaitTime);

		return os;
	}
	// 进行解码操作，将变量按照某种规则从Octets中读出来，与Marshal成对操作
	override public IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_eErrorCode);
		os.UnMarshal(ref m_dwEstimatedWaitTime);

		return os;
	}

	// 无格式打印
	override public IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder oct = (CStringBuilder)sb;
		oct.Marshal("QueueApplyRes{");
		oct.Marshal("m_eErrorCode = ");
		// MarshalString prints the code by its enum name and the wait time as a plain number.
		oct.Marshal(m_eErrorCode.ToString());
		oct.Marshal(", m_dwEstimatedWaitTime = ");
		oct.Marshal(m_dwEstimatedWaitTime);
		oct.Marshal("}");

		return sb;
	}
}
