/*
 * Carries a sorted map from 64-bit keys to WaitStartSceneInfo entries. Marshal and UnMarshal hand
 * the whole map to the stream, and Clear empties it. Process only casts the callback to the core,
 * so a callback of another type throws; the received entries are not applied anywhere in this
 * class.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcG2CNtf_SyncWaitStartSceneInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 1129u;

	public SortedDictionary<ulong,WaitStartSceneInfo> m_oMapWaitStartSceneInfo;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		_ = (GameCore.CCore)pNetworkCallBack;
	}

	public PtcG2CNtf_SyncWaitStartSceneInfo()
		: base(1129u)
	{
		m_oMapWaitStartSceneInfo = new SortedDictionary<ulong, WaitStartSceneInfo>();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SyncWaitStartSceneInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_oMapWaitStartSceneInfo.Clear();
	}

	public override CData CreateData()
	{
		return (CData)(object)new PtcG2CNtf_SyncWaitStartSceneInfo();
	}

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
		cOctetsStream.Marshal(m_oMapWaitStartSceneInfo);
		return os;
	}

	/// <summary>
	/// The stream is given the existing dictionary, not a ref, so the field keeps the same
	/// dictionary object created in the constructor.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(m_oMapWaitStartSceneInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_SyncWaitStartSceneInfo{");
		((IStringBuilder)cStringBuilder).Marshal("m_oMapWaitStartSceneInfo = ");
		cStringBuilder.Marshal(m_oMapWaitStartSceneInfo);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
