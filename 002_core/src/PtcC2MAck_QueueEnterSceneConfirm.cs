/*
 * Defines protocol type 280, which carries a scene ID and two boolean flags, and encodes them for
 * network transfer. The three fields are written and read in the same fixed order. Clone copies by
 * encoding into a new stream and decoding into a fresh object from CreateData, so a field left out
 * of Marshal would be lost in the copy.
 */
using System;
using OBBENOR;

//玩家回复进入地图的排队确认
public class PtcC2MAck_QueueEnterSceneConfirm : CProtocol
{
	//协议类型
	public const uint PROTOCOL_TYPE = 280;

	//地图的ID
	public UInt64 			m_qwSceneID;
	//玩家的回复
	public Boolean 		m_bAccepted;
	//场景是否为跨服场景
	public Boolean 		m_bIsCrossServer;


	/// <summary>
	/// The base constructor gets 280 as a literal instead of PROTOCOL_TYPE, so both values must be
	/// changed together.
	/// </summary>
	public PtcC2MAck_QueueEnterSceneConfirm() : base(280)
	{
		m_qwSceneID = 0;
		m_bAccepted = false;
		m_bIsCrossServer = false;
	}

	// 协议名
	public override string GetName()
	{
		return "PtcC2MAck_QueueEnterSceneConfirm";
	}

	// 分
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	// 清空数据
	public override void Clear()
	{
		m_qwSceneID = 0;
		m_bAccepted = false;
		m_bIsCrossServer = false;
	}

	// 是否缓存
	public override Boolean IsCanCache()
	{
		// Returns true for every instance, whatever the field values are.
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MAck_QueueEnterSceneConfirm();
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
		// The cast requires the caller to pass a COctetsStream. Any other IOctetsStream
		// implementation throws InvalidCastException here.
		COctetsStream oct = (COctetsStream)os;
		os.Marshal(m_qwSceneID);
		os.Marshal(m_bAccepted);
		os.Marshal(m_bIsCrossServer);

		return os;
	}
	// 进行解码操作，将变量按照某种规则从Octets中读出来，与Marshal成对操作
	override public IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The scene ID is read first and the two flags follow in Marshal's order. If the flags
		// were swapped, accept and cross-server would silently trade values.
		os.UnMarshal(ref m_qwSceneID);
		os.UnMarshal(ref m_bAccepted);
		os.UnMarshal(ref m_bIsCrossServer);

		return os;
	}

	// 无格式打印
	override public IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder oct = (CStringBuilder)sb;
		oct.Marshal("PtcC2MAck_QueueEnterSceneConfirm{");
		oct.Marshal("m_qwSceneID = ");
		oct.Marshal(m_qwSceneID);
		oct.Marshal(", m_bAccepted = ");
		oct.Marshal(m_bAccepted);
		oct.Marshal(", m_bIsCrossServer = ");
		oct.Marshal(m_bIsCrossServer);
		oct.Marshal("}");

		return sb;
	}
}
