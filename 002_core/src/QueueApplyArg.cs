/*
 * Holds the arguments of a queue application: a 16-bit config ID, a queue type and a queue item
 * type. Encoding writes them in that order, with the ID going through the interface and the two
 * enums through the concrete COctetsStream. Decoding reads them back in the same order.
 */
using System;
using OBBENOR;

// 排队参数
public class QueueApplyArg : CData
{
	public UInt16 				m_wQueueCfgID;
	public EQueueType 			m_eQueueType;
	public EQueueItemType 		m_eQueueItemType;




	public QueueApplyArg()
	{
		m_wQueueCfgID = 0;
		m_eQueueType = EQueueType.EQT_INVALID;
		// The queue type starts at an invalid value, but the item type defaults to EQIT_ROLE, both
		// here and in Clear.
		m_eQueueItemType = EQueueItemType.EQIT_ROLE;
	}

	public override void Clear()
	{
		m_wQueueCfgID = 0;
		m_eQueueType = EQueueType.EQT_INVALID;
		m_eQueueItemType = EQueueItemType.EQIT_ROLE;
	}
	public override CData CreateData()
	{
		return new QueueApplyArg();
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
		os.Marshal(m_wQueueCfgID);
		oct.Marshal(m_eQueueType);
		oct.Marshal(m_eQueueItemType);

		return os;
	}
	// 进行解码操作，将变量按照某种规则从Octets中读出来，与Marshal成对操作
	override public IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.UnMarshal(ref m_wQueueCfgID);
		// The enums must be read in the order they were written, queue type before item type, or
		// their values swap.
		oct.UnMarshal(ref m_eQueueType);
		oct.UnMarshal(ref m_eQueueItemType);

		return os;
	}

	// 无格式打印
	override public IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder oct = (CStringBuilder)sb;
		oct.Marshal("QueueApplyArg{");
		oct.Marshal("m_wQueueCfgID = ");
		oct.Marshal(m_wQueueCfgID);
		oct.Marshal(", m_eQueueType = ");
		oct.Marshal(m_eQueueType.ToString());
		oct.Marshal(", m_eQueueItemType = ");
		oct.Marshal(m_eQueueItemType.ToString());
		oct.Marshal("}");

		return sb;
	}
}
