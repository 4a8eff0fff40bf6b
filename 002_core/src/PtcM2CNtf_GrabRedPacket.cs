/*
 * Tells the client how a red packet has been grabbed: its ID, the list of grabs, the total count,
 * the remaining count and the remaining yuanbao. Process forwards the whole message object to the
 * guild processor, which reads these fields itself. Marshal, UnMarshal and MarshalString all use
 * one field order, and Clone copies through a marshal round trip.
 */
using System.Collections.Generic;
using GameCore;

// m->c:通知抢红包信息
public class PtcM2CNtf_GrabRedPacket : OBBENOR.CProtocol
{
	public ulong m_qwRedPacketID; // 红包ID
	public List<GrabInfo> m_oGrabInfoList; // 抢到红包的队列
	public uint m_dwTotalCount; // 红包的总个数
	public uint m_dwLastCount; // 红包的剩余个数
	public uint m_dwLastYuanBao; // 红包中剩余的元宝数(向下取整)

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore oCore = (CCore)pNetworkCallBack;

		// The message itself is passed, not copied values, so the handler depends on these public
		// field names and types staying as they are.
		oCore.GuildProcessor.UpdateRedPacket(this);
	}

	public const uint PROTOCOL_TYPE = 907;

    public PtcM2CNtf_GrabRedPacket()
		: base(PROTOCOL_TYPE)
	{
		m_qwRedPacketID = 0;
		m_oGrabInfoList = new List<GrabInfo>();
		m_dwTotalCount = 0;
		m_dwLastCount = 0;
		m_dwLastYuanBao = 0;
	}

    public override string GetName()
	{
		return "PtcM2CNtf_GrabRedPacket";
	}

    public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
	{
		m_qwRedPacketID = 0;
		m_oGrabInfoList.Clear();
		m_dwTotalCount = 0;
		m_dwLastCount = 0;
		m_dwLastYuanBao = 0;
	}

    public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_GrabRedPacket();
	}

    public override OBBENOR.CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		OBBENOR.CData oData = CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(oData);

		return oData;
	}

    /// <summary>
    /// The wire order is packet ID, grab list, total count, remaining count, remaining yuanbao.
    /// UnMarshal must match it, and it fills m_oGrabInfoList in place, so that list must exist.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_qwRedPacketID);
		oStream.Marshal(m_oGrabInfoList);
		oStream.Marshal(m_dwTotalCount);
		oStream.Marshal(m_dwLastCount);
		oStream.Marshal(m_dwLastYuanBao);

		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_qwRedPacketID);
		oStream.UnMarshal(m_oGrabInfoList);
		oStream.UnMarshal(ref m_dwTotalCount);
		oStream.UnMarshal(ref m_dwLastCount);
		oStream.UnMarshal(ref m_dwLastYuanBao);

		return os;
	}

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder oStream = (CStringBuilder)sb;

        oStream.Marshal("PtcM2CNtf_GrabRedPacket{");
        oStream.Marshal("m_qwRedPacketID = ");
        oStream.Marshal(m_qwRedPacketID);
        oStream.Marshal(", m_oGrabInfoList = ");
        oStream.Marshal(m_oGrabInfoList);
        oStream.Marshal(", m_dwTotalCount = ");
        oStream.Marshal(m_dwTotalCount);
        oStream.Marshal(", m_dwLastCount = ");
        oStream.Marshal(m_dwLastCount);
        oStream.Marshal(", m_dwLastYuanBao = ");
        oStream.Marshal(m_dwLastYuanBao);
        oStream.Marshal("}");

		return sb;
	}
}
