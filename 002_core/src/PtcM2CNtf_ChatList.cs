/*
 * Carries a batch of chat messages for one channel and passes both the channel and the list to
 * CCore.ProcessChat when processed. The channel is written before the list, and UnMarshal reads
 * them back in that order. Clear returns both to the constructor's values: the world channel and
 * an empty list.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_ChatList : CProtocol
{
	public const uint PROTOCOL_TYPE = 186u;

	public EChatChannel m_eChannel;

	public System.Collections.Generic.List<ChatMessageData> m_oList;

	/// <summary>
	/// Selects the ProcessChat overload that takes a channel and a message list; the list is passed
	/// by reference, not copied.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		((CCore)pNetworkCallBack).ProcessChat(m_eChannel, m_oList);
	}

	public PtcM2CNtf_ChatList()
		: base(PROTOCOL_TYPE)
	{
		m_eChannel = EChatChannel.CC_WORLD;
		m_oList = new System.Collections.Generic.List<ChatMessageData>();
	}

	public override string GetName()
	{
		return "PtcM2CNtf_ChatList";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// CC_WORLD matches the constructor default, so a cleared object marshals the same as a new
		// one.
		m_eChannel = EChatChannel.CC_WORLD;
		m_oList.Clear();
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_ChatList();
	}

	public override CData Clone()
	{
		COctetsStream oOs = new COctetsStream();
		CData oArg = CreateData();
		oOs.Marshal(this);
		oOs.UnMarshal(oArg);
		return oArg;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream OS = (COctetsStream)os;
		OS.Marshal(m_eChannel);
		OS.Marshal(m_oList);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream OS = (COctetsStream)os;
		OS.UnMarshal(ref m_eChannel);
		OS.UnMarshal(m_oList);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder SB = (CStringBuilder)sb;
		SB.Marshal("PtcM2CNtf_ChatList{");
		SB.Marshal("m_eChannel = ");
		SB.Marshal(m_eChannel.ToString());
		SB.Marshal(", m_oList = ");
		SB.Marshal(m_oList);
		SB.Marshal("}");
		return sb;
	}
}
