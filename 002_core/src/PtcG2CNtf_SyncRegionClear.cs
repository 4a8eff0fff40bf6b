/*
 * Records which region and group the server reports as cleared. When a scene exists and its
 * controller is a room scene controller, Process stores the two indices on it as the server's
 * completed region and group; otherwise the message is dropped. The two uint fields travel on the
 * wire in declaration order, region first.
 */
using OBBENOR;

public class PtcG2CNtf_SyncRegionClear : CProtocol
{
	public const uint PROTOCOL_TYPE = 651u;
	public uint m_dwRegionIndex;
	public uint m_dwGroupIndex;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var pCore = (GameCore.CCore)pNetworkCallBack;
		if (pCore.Scene == null)
		{
			return;
		}
		// The uint-to-int casts are unchecked by default, so an index above int.MaxValue, such as
		// 4294967295, arrives as -1.
		if (pCore.Scene.SceneController is GameCore.CRoomSceneController)
		{
			(pCore.Scene.SceneController as GameCore.CRoomSceneController).m_nServerCompleteRegion = (int)m_dwRegionIndex;
			(pCore.Scene.SceneController as GameCore.CRoomSceneController).m_nServerCompleteGroup = (int)m_dwGroupIndex;
		}
	}

	public PtcG2CNtf_SyncRegionClear()
		: base(651u)
	{
		m_dwRegionIndex = 0u;
		m_dwGroupIndex = 0u;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SyncRegionClear";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	/// <summary>
	/// Clear restores the constructor's zeros so a reused instance carries nothing from an earlier
	/// message.
	/// </summary>
	public override void Clear()
	{
		m_dwRegionIndex = 0u;
		m_dwGroupIndex = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return (CData)(object)new PtcG2CNtf_SyncRegionClear();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	/// <summary>
	/// Write order here must match the read order in UnMarshal and on the sending side.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwRegionIndex);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwGroupIndex);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwRegionIndex);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwGroupIndex);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_SyncRegionClear{");
		((IStringBuilder)cStringBuilder).Marshal("m_dwRegionIndex = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwRegionIndex);
		((IStringBuilder)cStringBuilder).Marshal(", m_dwGroupIndex = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwGroupIndex);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
