/*
 * Carries a forbid-talk notice made of a uint time and a message string. The uint is serialized
 * before the string in Marshal, UnMarshal and MarshalString. Clone copies the object by running it
 * through a new stream in that order.
 */
using OBBENOR;
using GameCore;

/*
此文件由GFPlatForm自动生成，请不要修改此文件！
*/

//禁言
public class PtcM2CNtf_ForbidTalk : CProtocol
{
	public const uint PROTOCOL_TYPE = 446;
	//禁言时间
	public uint m_dwForbidTime;
	//禁言消息
	public string m_strForbidTalkMsg;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

		CCore pCore = pNetworkCallBack as CCore;
	}

	public PtcM2CNtf_ForbidTalk() : base(PROTOCOL_TYPE)
	{
		m_dwForbidTime = 0;
		// The text starts as a non-null string, and Clear restores the same value, so a reused
		// instance holds null here only if a caller assigns it.
		m_strForbidTalkMsg = "";
	}
	
	public override string GetName()
	{
		return "PtcM2CNtf_ForbidTalk";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)0;
	}

	public override void Clear()
	{
		m_dwForbidTime = 0;
		m_strForbidTalkMsg = "";
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_ForbidTalk();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pClone = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(pClone);
		return pClone;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		cos.Marshal(m_dwForbidTime);
		cos.Marshal(m_strForbidTalkMsg);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		cos.UnMarshal(ref m_dwForbidTime);
		// The string is read by ref, so the stream can replace the field with a new string
		// instance.
		cos.UnMarshal(ref m_strForbidTalkMsg);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder xos = sb as CStringBuilder;
		sb.Marshal("PtcM2CNtf_ForbidTalk{");
		sb.Marshal("m_dwForbidTime = "); sb.Marshal(m_dwForbidTime); 
		sb.Marshal(", m_strForbidTalkMsg = "); sb.Marshal(m_strForbidTalkMsg); 
		sb.Marshal("}");
		return sb;
	}

}
