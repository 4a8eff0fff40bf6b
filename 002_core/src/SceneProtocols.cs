/*
 * Server notices for entering and leaving a scene. Entering first initializes the shared time
 * state from the server time and UTC offset, then hands the scene ID, map ID and enter info to the
 * core. Leaving passes the scene, map and account IDs to the core with two fixed flags, false then
 * true. Both messages put fields on the wire in declaration order, and UnMarshal reads them back
 * in that same order.
 */
using System;
using OBBENOR;
using GameCore;

#region PtcR2CNtf_EnterScene
public class PtcR2CNtf_EnterScene : CProtocol
{
	
	public	const	uint	PROTOCOL_TYPE = 118;
	
	public	UInt64			m_qwSceneID;
	
	public	UInt16			m_wMapID;
	
	public	UInt32			m_dwCurServerTime;
	
	/// <summary>
	/// Signed seconds, so the offset can be negative.
	/// </summary>
	public	Int32	m_nUtcOffsetSecond;
	
	/// <summary>
	/// Created once in the constructor; Clear empties it in place rather than replacing it.
	/// </summary>
	public	NtfEnterSceneInfo	m_oNtfEnterSceneInfo;
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// Time is set before OnEnterScene runs, so anything scene entry does with CSecTime already
		// sees the server's clock and offset.
		CSecTime.Init(m_dwCurServerTime, m_nUtcOffsetSecond);
        CCore ccore = (CCore)pNetworkCallBack;
        
		string mtRow = ccore.MapTableMgr.GetMapResource(m_wMapID);
		// The scene and map IDs come from this notice, and the extra scene details come from the
		// nested enter info.
		ccore.OnEnterScene(m_qwSceneID, m_wMapID, m_oNtfEnterSceneInfo);
	}
	
	public	PtcR2CNtf_EnterScene() : base(PROTOCOL_TYPE)
	{
		m_qwSceneID	= 0;
		m_wMapID	= 0;
		m_dwCurServerTime	= 0;
		m_nUtcOffsetSecond	= 0;
		m_oNtfEnterSceneInfo	= new NtfEnterSceneInfo();
	}
	
	public override string GetName()
	{
		return "PtcR2CNtf_EnterScene";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	public override void Clear()
	{
		m_qwSceneID	= 0;
		m_wMapID	= 0;
		m_dwCurServerTime	= 0;
		m_nUtcOffsetSecond	= 0;
		// Scalars return to zero, while the nested info object is cleared in place so the same
		// instance can be reused.
		m_oNtfEnterSceneInfo.Clear();
	}
	
	public override CData CreateData()
	{
		return new PtcR2CNtf_EnterScene();
	}
	
	public override CData Clone()
	{
		// Copies through a marshal and unmarshal round trip into a new instance.
		COctetsStream os = new COctetsStream();
		CData cdata = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return	cdata;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// Wire order is scene ID, map ID, server time, offset, then enter info; UnMarshal must
		// read them in exactly this order.
		oct.Marshal(m_qwSceneID);
		oct.Marshal(m_wMapID);
		oct.Marshal(m_dwCurServerTime);
		oct.Marshal(m_nUtcOffsetSecond);
		oct.Marshal(m_oNtfEnterSceneInfo);
		return	os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_qwSceneID);
		oct.UnMarshal(ref m_wMapID);
		oct.UnMarshal(ref m_dwCurServerTime);
		oct.UnMarshal(ref m_nUtcOffsetSecond);
		oct.UnMarshal(m_oNtfEnterSceneInfo);
		return	os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("PtcR2CNtf_EnterScene{");
		osb.Marshal("m_qwSceneID = ");
		osb.Marshal(m_qwSceneID);
		osb.Marshal(", m_wMapID = ");
		osb.Marshal(m_wMapID);
		osb.Marshal(", m_dwCurServerTime = ");
		osb.Marshal(m_dwCurServerTime);
		osb.Marshal(", m_nUtcOffsetSecond = ");
		osb.Marshal(m_nUtcOffsetSecond);
		osb.Marshal(", m_oNtfEnterSceneInfo = ");
		osb.Marshal(m_oNtfEnterSceneInfo);
		osb.Marshal("}");
		return	sb;
	}
}
#endregion
#region PtcR2CNtf_LeaveScene
public class PtcR2CNtf_LeaveScene : CProtocol
{
	
	public	const	uint	PROTOCOL_TYPE = 138;
	
	public	UInt64			m_qwSceneID;
	
	public	UInt16			m_wMapID;
	
	public	UInt64			m_qwAccountID;
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        CCore ccore = (CCore)pNetworkCallBack;
		// The two trailing flags are the same, false then true, for every leave notice; what they
		// select is decided by OnLeaveScene.
		ccore.OnLeaveScene(m_qwSceneID, m_wMapID, m_qwAccountID, false, true);
	}
	
	public	PtcR2CNtf_LeaveScene() : base(PROTOCOL_TYPE)
	{
		m_qwSceneID	= 0;
		m_wMapID	= 0;
		m_qwAccountID	= 0;
	}
	
	public override string GetName()
	{
		return "PtcR2CNtf_LeaveScene";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	public override void Clear()
	{
		m_qwSceneID	= 0;
		m_wMapID	= 0;
		m_qwAccountID	= 0;
	}
	
	/// <summary>
	/// Leave notices are cacheable, while the enter notice above does not override IsCanCache.
	/// </summary>
	public override bool IsCanCache()
    {
		return true;
	}
	
	public override CData CreateData()
	{
		return new PtcR2CNtf_LeaveScene();
	}
	
	public override CData Clone()
	{
		// Copies through a marshal and unmarshal round trip into a new instance.
		COctetsStream os = new COctetsStream();
		CData cdata = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return	cdata;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// Scene ID, map ID and account ID are written in this order, and UnMarshal reads them in
		// the same order.
		oct.Marshal(m_qwSceneID);
		oct.Marshal(m_wMapID);
		oct.Marshal(m_qwAccountID);
		return	os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_qwSceneID);
		oct.UnMarshal(ref m_wMapID);
		oct.UnMarshal(ref m_qwAccountID);
		return	os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("PtcR2CNtf_LeaveScene{");
		osb.Marshal("m_qwSceneID = ");
		osb.Marshal(m_qwSceneID);
		osb.Marshal(", m_wMapID = ");
		osb.Marshal(m_wMapID);
		osb.Marshal(", m_qwAccountID = ");
		osb.Marshal(m_qwAccountID);
		osb.Marshal("}");
		return	sb;
	}
}
#endregion
