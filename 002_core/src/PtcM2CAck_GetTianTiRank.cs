/*
 * Carries the player's ladder ranks from server to client as two unsigned integers and, on
 * receipt, copies both into the core's TianTiProcessor. Marshal and UnMarshal handle the fields in
 * the same order: all-server rank first, then local rank. Clone depends on that match, because it
 * writes this object into a fresh stream and reads the result back into a new instance from
 * CreateData.
 */
using OBBENOR;
using GameCore;

/*
此文件由GFPlatForm自动生成，请不要修改此文件！
*/

//获取天梯积分
public class PtcM2CAck_GetTianTiRank : CProtocol
{
	public const uint PROTOCOL_TYPE = 617;
	//全服排名
	public uint m_dwAllServerRank;
	//本服排名
	public uint m_dwLocalServerRank;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

		CCore pCore = pNetworkCallBack as CCore;
	// Both ranks are overwritten each time, so a zero sent in the message replaces any earlier
	// rank.
	pCore.TianTiProcessor.LocalServerRank=m_dwLocalServerRank;
	pCore.TianTiProcessor.AllServerRank=m_dwAllServerRank;
	}

	public PtcM2CAck_GetTianTiRank() : base(PROTOCOL_TYPE)
	{
		m_dwAllServerRank = 0;
		m_dwLocalServerRank = 0;
	}
	
	public override string GetName()
	{
		return "PtcM2CAck_GetTianTiRank";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)0;
	}

	public override void Clear()
	{
		m_dwAllServerRank = 0;
		m_dwLocalServerRank = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CAck_GetTianTiRank();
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

		// The order written here must stay identical to UnMarshal, or the two ranks swap on read.
		cos.Marshal(m_dwAllServerRank);
		cos.Marshal(m_dwLocalServerRank);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		cos.UnMarshal(ref m_dwAllServerRank);
		cos.UnMarshal(ref m_dwLocalServerRank);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder xos = sb as CStringBuilder;
		sb.Marshal("PtcM2CAck_GetTianTiRank{");
		sb.Marshal("m_dwAllServerRank = "); sb.Marshal(m_dwAllServerRank); 
		sb.Marshal(", m_dwLocalServerRank = "); sb.Marshal(m_dwLocalServerRank); 
		sb.Marshal("}");
		return sb;
	}

}
