/*
 * Passes the server's scene progress, a region index and a group index, to the room scene
 * controller. Process does nothing when the core has no scene or the controller is of another
 * type; otherwise it calls SetProgress with both values. The wire layout is the same two uints,
 * region first.
 */
using OBBENOR;

public class PtcG2CNtf_SyncSceneProgress : CProtocol
{
	public const uint PROTOCOL_TYPE = 650u;
	public uint m_dwRegionIndex;
	public uint m_dwGroupIndex;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var pCore = (GameCore.CCore)pNetworkCallBack;
		if (pCore.Scene == null)
		{
			return;
		}
		// Both indices are cast to int without a check, so values past int.MaxValue become
		// negative; for example, 2147483648 becomes -2147483648.
		if (pCore.Scene.SceneController is GameCore.CRoomSceneController)
		{
			(pCore.Scene.SceneController as GameCore.CRoomSceneController).SetProgress((int)m_dwRegionIndex, (int)m_dwGroupIndex);
		}
	}

	public PtcG2CNtf_SyncSceneProgress()
		: base(650u)
	{
		m_dwRegionIndex = 0u;
		m_dwGroupIndex = 0u;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SyncSceneProgress";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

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
		return (CData)(object)new PtcG2CNtf_SyncSceneProgress();
	}

	/// <summary>
	/// Clone round-trips this object through a fresh COctetsStream into a new instance from
	/// CreateData, so the copy holds exactly what the wire format carries.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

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
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_SyncSceneProgress{");
		((IStringBuilder)cStringBuilder).Marshal("m_dwRegionIndex = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwRegionIndex);
		((IStringBuilder)cStringBuilder).Marshal(", m_dwGroupIndex = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwGroupIndex);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
