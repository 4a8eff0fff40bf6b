/*
 * Tells the client to leave a scene and forwards the scene ID, map ID and callback flag to the
 * core's OnLeaveScene. That handler also receives the account's own ID, looked up at processing
 * time, and a fixed true argument. Fields travel in declaration order: the bool, then the ushort
 * map ID, then the ulong scene ID. Clone copies them through a fresh stream in that order.
 */
using OBBENOR;
using GameCore;

/*
此文件由GFPlatForm自动生成，请不要修改此文件！
*/

//离开副本
public class PtcM2CNtf_LeaveScene : CProtocol
{
	public const uint PROTOCOL_TYPE = 509;
	//需要回调
	public bool m_bNeedCallBack;
	//地图id
	public ushort m_wMapID;
	//场景id
	public ulong m_qwSceneID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

		CCore pCore = pNetworkCallBack as CCore;

	// Argument order differs from field order: the scene ID comes first, the map ID second, and
	// m_bNeedCallBack last.
	pCore.OnLeaveScene(m_qwSceneID, m_wMapID,pCore.Account.GetAccountID(),true,m_bNeedCallBack);
	}

	public PtcM2CNtf_LeaveScene() : base(PROTOCOL_TYPE)
	{
		m_bNeedCallBack = false;
		m_wMapID = 0;
		m_qwSceneID = 0;
	}
	
	public override string GetName()
	{
		return "PtcM2CNtf_LeaveScene";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)0;
	}

	public override void Clear()
	{
		m_bNeedCallBack = false;
		m_wMapID = 0;
		m_qwSceneID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_LeaveScene();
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

		cos.Marshal(m_bNeedCallBack);
		cos.Marshal(m_wMapID);
		cos.Marshal(m_qwSceneID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		// Keep this sequence in step with Marshal. The fields have mixed widths, so any reorder
		// shifts every later value.
		cos.UnMarshal(ref m_bNeedCallBack);
		cos.UnMarshal(ref m_wMapID);
		cos.UnMarshal(ref m_qwSceneID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder xos = sb as CStringBuilder;
		sb.Marshal("PtcM2CNtf_LeaveScene{");
		sb.Marshal("m_bNeedCallBack = "); sb.Marshal(m_bNeedCallBack); 
		sb.Marshal(", m_wMapID = "); sb.Marshal(m_wMapID); 
		sb.Marshal(", m_qwSceneID = "); sb.Marshal(m_qwSceneID); 
		sb.Marshal("}");
		return sb;
	}

}
