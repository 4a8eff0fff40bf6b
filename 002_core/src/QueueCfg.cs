/*
 * Describes one queue configuration: ID, queue type, level bounds, priority, a list of map IDs, a
 * description, a player count and a match type. Marshal writes the nine fields in declaration
 * order and UnMarshal reads them in that same order. Scalars and the string go through interface
 * calls, while enums and the map ID list go through COctetsStream calls. Nothing in the stream
 * marks field boundaries, so this order is the format, and Clone relies on it to make a full copy.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

// 排队界面展示信息
public class QueueCfg : CData
{
	public UInt16 				m_wQueueCfgID;
	public EQueueType 			m_eQueueType;
	/// <summary>
	/// Both level bounds default to 0 and are carried exactly as given, because nothing in this
	/// class compares them.
	/// </summary>
	public UInt16 		m_wMinLevel;
	public UInt16 		m_wMaxLevel;
	public EQueuePriority 		m_eQueuePriority;
	/// <summary>
	/// One list instance is kept for the object's lifetime. Clear empties it in place and UnMarshal
	/// fills it without ref, so outside references to it stay attached.
	/// </summary>
	public List<UInt32> 		m_oVecMapID;
	public String 		m_strDescription;
	public UInt16 		m_wPlayerCount;
	public EQueueMatchType 		m_eQueueMatchType;




	public QueueCfg()
	{
		m_wQueueCfgID = 0;
		m_eQueueType = EQueueType.EQT_INVALID;
		m_wMinLevel = 0;
		m_wMaxLevel = 0;
		m_eQueuePriority = EQueuePriority.EQP_FIRST_LOCAL;
		m_oVecMapID = new List<UInt32>();
		// The description starts as the empty string rather than null, both here and in Clear.
		m_strDescription = "";
		m_wPlayerCount = 0;
		m_eQueueMatchType = EQueueMatchType.EQMT_SINGLE;
	}

	public override void Clear()
	{
		m_wQueueCfgID = 0;
		m_eQueueType = EQueueType.EQT_INVALID;
		m_wMinLevel = 0;
		m_wMaxLevel = 0;
		m_eQueuePriority = EQueuePriority.EQP_FIRST_LOCAL;
		m_oVecMapID.Clear();
		m_strDescription = "";
		m_wPlayerCount = 0;
		m_eQueueMatchType = EQueueMatchType.EQMT_SINGLE;
	}
	public override CData CreateData()
	{
		return new QueueCfg();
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
		os.Marshal(m_wMinLevel);
		os.Marshal(m_wMaxLevel);
		oct.Marshal(m_eQueuePriority);
		oct.Marshal(m_oVecMapID);
		os.Marshal(m_strDescription);
		os.Marshal(m_wPlayerCount);
		oct.Marshal(m_eQueueMatchType);

		return os;
	}
	// 进行解码操作，将变量按照某种规则从Octets中读出来，与Marshal成对操作
	override public IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.UnMarshal(ref m_wQueueCfgID);
		oct.UnMarshal(ref m_eQueueType);
		os.UnMarshal(ref m_wMinLevel);
		os.UnMarshal(ref m_wMaxLevel);
		oct.UnMarshal(ref m_eQueuePriority);
		// The list is read at the same position it was written, between priority and description.
		// Moving it on one side only would misread every field after it.
		oct.UnMarshal(m_oVecMapID);
		os.UnMarshal(ref m_strDescription);
		os.UnMarshal(ref m_wPlayerCount);
		oct.UnMarshal(ref m_eQueueMatchType);

		return os;
	}

	// 无格式打印
	override public IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder oct = (CStringBuilder)sb;
		oct.Marshal("QueueCfg{");
		oct.Marshal("m_wQueueCfgID = ");
		oct.Marshal(m_wQueueCfgID);
		oct.Marshal(", m_eQueueType = ");
		oct.Marshal(m_eQueueType.ToString());
		oct.Marshal(", m_wMinLevel = ");
		oct.Marshal(m_wMinLevel);
		oct.Marshal(", m_wMaxLevel = ");
		oct.Marshal(m_wMaxLevel);
		oct.Marshal(", m_eQueuePriority = ");
		// Enums are printed by name through ToString, while the map list is handed to the builder
		// whole.
		oct.Marshal(m_eQueuePriority.ToString());
		oct.Marshal(", m_oVecMapID = ");
		oct.Marshal(m_oVecMapID);
		oct.Marshal(", m_strDescription = ");
		oct.Marshal(m_strDescription);
		oct.Marshal(", m_wPlayerCount = ");
		oct.Marshal(m_wPlayerCount);
		oct.Marshal(", m_eQueueMatchType = ");
		oct.Marshal(m_eQueueMatchType.ToString());
		oct.Marshal("}");

		return sb;
	}
}
