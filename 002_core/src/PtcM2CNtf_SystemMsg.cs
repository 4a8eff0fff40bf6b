/*
 * Protocol 401 carries a server-sent system message: the text plus an urgent flag and a GM flag.
 * UnMarshal fills the three fields from the network stream. Process then copies them into a
 * SystemMsgComingMessage and posts it to the core's MessageDispatcher, so the handling happens
 * wherever that message is consumed. Marshal, UnMarshal and MarshalString all visit the fields in
 * the same order: text, urgent, GM. Clear and the constructor put the object back to empty text
 * with both flags false.
 */
using GameCore;
using OBBENOR;
using core.chat;

/// <summary>
/// <pre>
/// 客户端<=服务器 通知系统消息
/// <table width="400" cellspacing="0" cellpadding="0" border="1" align="center">
/// <tr>
/// <td>协议类型</td>
/// <td>协议编号</td>
/// </tr>
/// <tr>
/// 	<td>通知</td>
/// 	<td>401</td>
/// </tr>
/// </table>
/// </pre>
/// </summary>
public class PtcM2CNtf_SystemMsg : CProtocol
{
	public PtcM2CNtf_SystemMsg() : base(401)
	{
		m_strText = "";
		m_bIsUrgent = false;
		m_bIsSentByGM = false;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// The as cast gives null when the callback is not a CCore, and the PostMessage call two
		// lines down would then throw.
		CCore roCore =  pNetworkCallBack as CCore;
        SystemMsgComingMessage message = new SystemMsgComingMessage(this.m_strText, this.m_bIsUrgent, this.m_bIsSentByGM);
        roCore.MessageDispatcher.PostMessage(message);
	}
	
	public override string GetName()
	{
		return "PtcM2CNtf_SystemMsg";
	}
	
	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		// Clear restores exactly the constructor's defaults, so an instance that is reused starts
		// as if it were new.
		m_strText = "";
		m_bIsUrgent = false;
		m_bIsSentByGM = false;
	}
	
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override CData CreateData()
	{
		return new PtcM2CNtf_SystemMsg();
	}
	
	/// <summary>
	/// 克隆数据
	/// </summary>
	/// <returns>数据克隆</returns>
	public override CData Clone()
	{
		// Clone round-trips the data through a fresh stream: Marshal this, then UnMarshal into a
		// new instance from CreateData, so the copy holds only the fields Marshal writes.
		COctetsStream os     = new COctetsStream();
		CData         roData = this.CreateData();

		os.Marshal(this);
		os.UnMarshal(roData);

		return roData;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream los = (COctetsStream)os;
		
		// The write order must match UnMarshal's read order exactly; a field added to only one
		// side shifts every value read after it.
		los.Marshal(this.m_strText); // 文本内容
		los.Marshal(this.m_bIsUrgent); // 紧急消息，可以立即弹出
		los.Marshal(this.m_bIsSentByGM); // GM消息
		
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream los = (COctetsStream)os;
		
		los.UnMarshal(ref this.m_strText); // 文本内容
		los.UnMarshal(ref this.m_bIsUrgent); // 紧急消息，可以立即弹出
		los.UnMarshal(ref this.m_bIsSentByGM); // GM消息
		
		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder lsb = (CStringBuilder)sb;

		lsb.Marshal("PtcM2CNtf_SystemMsg{");
		lsb.Marshal("m_strText = ");
		lsb.Marshal(this.m_strText);
		lsb.Marshal(", m_bIsUrgent = ");
		lsb.Marshal(this.m_bIsUrgent);
		lsb.Marshal(", m_bIsSentByGM = ");
		lsb.Marshal(this.m_bIsSentByGM);
		lsb.Marshal("}");
		return sb;
	}

    #region auto-generated code by protocolmaker

	/// <summary>
	/// PROTOCOL_TYPE repeats the 401 passed to base in the constructor, and the two must stay
	/// equal.
	/// </summary>
	public const uint PROTOCOL_TYPE = 401;
	public string m_strText; // 文本内容
	public bool m_bIsUrgent; // 紧急消息，可以立即弹出
	public bool m_bIsSentByGM; // GM消息
	#endregion
}
