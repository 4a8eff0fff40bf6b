/*
 * Carries one chat message with its sender, optional target, text, voice data and time, serializes
 * seventeen fields in a fixed order, and hands most of them to CCore.ProcessChat. Marshal,
 * UnMarshal, Clear and MarshalString each list the fields in the same sequence. Adding a field
 * means editing all four plus the constructor, and the write and read orders must match exactly.
 * Clone produces a deep copy, including a new voice byte list, by running this object through a
 * stream into a fresh instance.
 */
using OBBENOR;
using GameCore;

public class PtcR2CNtf_Chat : CProtocol
{
	public const uint PROTOCOL_TYPE = 798u;

	public EChatChannel m_eChannel;
	public ulong m_qwSourceID;
	public string m_strSourceName;
	public ushort m_wSourceLevel;
	public byte m_btSourceVipLevel;
	public uint m_dwSourceIconID;
	public ulong m_qwTargetID;
	public string m_strTargetName;
	public uint m_dwTargetIconID;
	public bool m_bTargetOffline;
	public string m_strText;
	/// <summary>
	/// Raw voice bytes, filled in place by UnMarshal because the list is passed without ref;
	/// m_dwVoiceLength is a separate field, and nothing here checks it against the list's Count.
	/// </summary>
	public System.Collections.Generic.List<byte> m_oVoice;
	public uint m_dwVoiceLength;
	public uint m_dwTime;
	public uint m_dwSourceHeadFrameID;
	public uint m_dwTargetHeadFrameID;
	public ushort m_wSourceZoneID;

	/// <summary>
	/// The arguments are positional and do not follow field order: the VIP level comes after the
	/// text, and the offline flag and time come before the target ID and name. m_wSourceZoneID is
	/// not passed in this call, so the core does not receive it from here.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		_ = (CCore)pNetworkCallBack;
		((CCore)pNetworkCallBack).ProcessChat(m_eChannel, m_qwSourceID, m_strSourceName, m_wSourceLevel, m_dwSourceIconID, m_strText, m_btSourceVipLevel, m_oVoice, m_dwVoiceLength, m_dwTime, m_bTargetOffline, m_qwTargetID, m_strTargetName, m_dwTargetIconID, m_dwSourceHeadFrameID, m_dwTargetHeadFrameID);
	}

	public PtcR2CNtf_Chat()
		: base(PROTOCOL_TYPE)
	{
		m_eChannel = EChatChannel.CC_WORLD;
		m_qwSourceID = 0uL;
		m_strSourceName = "";
		m_wSourceLevel = 0;
		m_btSourceVipLevel = 0;
		m_dwSourceIconID = 0u;
		m_qwTargetID = 0uL;
		m_strTargetName = "";
		m_dwTargetIconID = 0u;
		m_bTargetOffline = false;
		m_strText = "";
		// The voice list is created only here; Clear empties it, so the instance handed to
		// ProcessChat is the same one that is later cleared.
		m_oVoice = new System.Collections.Generic.List<byte>();
		m_dwVoiceLength = 0u;
		m_dwTime = 0u;
		m_dwSourceHeadFrameID = 0u;
		m_dwTargetHeadFrameID = 0u;
		m_wSourceZoneID = 0;
	}

	public override string GetName()
	{
		return "PtcR2CNtf_Chat";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_eChannel = EChatChannel.CC_WORLD;
		m_qwSourceID = 0uL;
		m_strSourceName = "";
		m_wSourceLevel = 0;
		m_btSourceVipLevel = 0;
		m_dwSourceIconID = 0u;
		m_qwTargetID = 0uL;
		m_strTargetName = "";
		m_dwTargetIconID = 0u;
		m_bTargetOffline = false;
		m_strText = "";
		m_oVoice.Clear();
		m_dwVoiceLength = 0u;
		m_dwTime = 0u;
		m_dwSourceHeadFrameID = 0u;
		m_dwTargetHeadFrameID = 0u;
		m_wSourceZoneID = 0;
	}

	public override CData CreateData()
	{
		return new PtcR2CNtf_Chat();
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
		OS.Marshal(m_qwSourceID);
		OS.Marshal(m_strSourceName);
		OS.Marshal(m_wSourceLevel);
		OS.Marshal(m_btSourceVipLevel);
		OS.Marshal(m_dwSourceIconID);
		OS.Marshal(m_qwTargetID);
		OS.Marshal(m_strTargetName);
		OS.Marshal(m_dwTargetIconID);
		OS.Marshal(m_bTargetOffline);
		OS.Marshal(m_strText);
		// The voice list is written between the text and its length field, and the reader must
		// take them in that same order.
		OS.Marshal(m_oVoice);
		OS.Marshal(m_dwVoiceLength);
		OS.Marshal(m_dwTime);
		OS.Marshal(m_dwSourceHeadFrameID);
		OS.Marshal(m_dwTargetHeadFrameID);
		OS.Marshal(m_wSourceZoneID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream OS = (COctetsStream)os;
		OS.UnMarshal(ref m_eChannel);
		OS.UnMarshal(ref m_qwSourceID);
		OS.UnMarshal(ref m_strSourceName);
		OS.UnMarshal(ref m_wSourceLevel);
		OS.UnMarshal(ref m_btSourceVipLevel);
		OS.UnMarshal(ref m_dwSourceIconID);
		OS.UnMarshal(ref m_qwTargetID);
		OS.UnMarshal(ref m_strTargetName);
		OS.UnMarshal(ref m_dwTargetIconID);
		OS.UnMarshal(ref m_bTargetOffline);
		OS.UnMarshal(ref m_strText);
		OS.UnMarshal(m_oVoice);
		OS.UnMarshal(ref m_dwVoiceLength);
		OS.UnMarshal(ref m_dwTime);
		OS.UnMarshal(ref m_dwSourceHeadFrameID);
		OS.UnMarshal(ref m_dwTargetHeadFrameID);
		OS.UnMarshal(ref m_wSourceZoneID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder SB = (CStringBuilder)sb;
		SB.Marshal("PtcR2CNtf_Chat{");
		SB.Marshal("m_eChannel = ");
		SB.Marshal(m_eChannel.ToString());
		SB.Marshal(", m_qwSourceID = ");
		SB.Marshal(m_qwSourceID);
		SB.Marshal(", m_strSourceName = ");
		SB.Marshal(m_strSourceName);
		SB.Marshal(", m_wSourceLevel = ");
		SB.Marshal(m_wSourceLevel);
		SB.Marshal(", m_btSourceVipLevel = ");
		// The cast to int selects the int overload of Marshal.
		SB.Marshal((int)m_btSourceVipLevel);
		SB.Marshal(", m_dwSourceIconID = ");
		SB.Marshal(m_dwSourceIconID);
		SB.Marshal(", m_qwTargetID = ");
		SB.Marshal(m_qwTargetID);
		SB.Marshal(", m_strTargetName = ");
		SB.Marshal(m_strTargetName);
		SB.Marshal(", m_dwTargetIconID = ");
		SB.Marshal(m_dwTargetIconID);
		SB.Marshal(", m_bTargetOffline = ");
		SB.Marshal(m_bTargetOffline);
		SB.Marshal(", m_strText = ");
		SB.Marshal(m_strText);
		SB.Marshal(", m_oVoice = ");
		SB.Marshal(m_oVoice);
		SB.Marshal(", m_dwVoiceLength = ");
		SB.Marshal(m_dwVoiceLength);
		SB.Marshal(", m_dwTime = ");
		SB.Marshal(m_dwTime);
		SB.Marshal(", m_dwSourceHeadFrameID = ");
		SB.Marshal(m_dwSourceHeadFrameID);
		SB.Marshal(", m_dwTargetHeadFrameID = ");
		SB.Marshal(m_dwTargetHeadFrameID);
		SB.Marshal(", m_wSourceZoneID = ");
		SB.Marshal(m_wSourceZoneID);
		SB.Marshal("}");
		return sb;
	}
}
