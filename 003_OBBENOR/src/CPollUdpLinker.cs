/*
 * Runs a reliable, ordered byte stream over UDP for a link owned by a CTcpProcessor, presenting
 * the same Init/Send/ProcessMsg/UnInit surface as a TCP link. Init opens two non-blocking datagram
 * sockets and sends a connect request. Each ProcessMsg call then resends that request until a
 * handshake reply arrives, flushes queued output, drains both sockets, and runs the timers for
 * acks, heartbeats, gap reports and timeouts. Outgoing data is split into numbered packets that
 * wait in m_oWaitAckSendPack until the peer acknowledges them. Incoming packets are reordered in
 * m_oRecvPack and passed up only in sequence. Every packet object comes from the shared pool
 * m_oCacheUdpDataPacketMgr, and each path that finishes with one returns it there.
 */
using System.Collections.Generic;

namespace OBBENOR
{
/// <summary>
/// Call Init once before anything else, then call ProcessMsg repeatedly to drive all network I/O
/// and timers, and call UnInit when done; none of the methods start threads of their own.
/// </summary>
public class CPollUdpLinker : CTcpLinker
{
	/// <summary>
	/// Factory handed to the packet pool so that GetObj can build new CUdpDataPacket instances when
	/// the pool has none to reuse.
	/// </summary>
	public object CreateUdpDataPacketObj()
	{
		return new CUdpDataPacket();
	}
	/// <summary>
	/// Resets all sequence state, creates both sockets, arms the optional connect timer and sends
	/// the first connect request; any exception makes it return false, possibly after some sockets
	/// were already created.
	/// </summary>
	public override bool Init( CTcpProcessor pTcpProcessor, uint dwTcpLinkID, System.Net.IPAddress dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut )
	{
		try 
		{
			m_nStartHoleTickCount = 0;
			m_nCheckHoleResendTickCount = 0;
			m_oCacheUdpDataPacketMgr.Init( false, CreateUdpDataPacketObj );
			m_qwNextSendPackID = 0;
			m_qwCurMaxAckSendPackID = 0;
			m_oWaitAckSendPack.Init((uint)UDP_MIN_WAIT_ACK_SEND_PACK_COUNT, (uint)UDP_MAX_WAIT_ACK_SEND_PACK_COUNT);
			// Packet IDs up to 10 are control codes, so both the receive cursor and the highest
			// acked send ID start at 10; the first data packet in each direction is therefore 11.
			m_qwCurHasRecvPackID = 0+10;
			m_oRecvPack.Init((uint)UDP_MIN_RECV_PACK_COUNT, (uint)UDP_MAX_RECV_PACK_COUNT);
			
			m_qwCurMaxAckSendPackID = 0 + 10;///从10开始，前10个包充当确认包的功能

			int nNowTickCount = System.Environment.TickCount;
			m_nLastSendHasRecvAckTickCount = nNowTickCount;
			m_nLastRecvPackTickCount = nNowTickCount;
			m_nLastRecvDataPackTickCount = nNowTickCount;

			m_pCloseTcpLinkTimer = null;
            // m_oSocket sends connect requests and receives; m_oSocket2 sends all data and control
            // traffic and is also polled for reads.
            m_oRemotePoint = new System.Net.IPEndPoint(dwRemoteIP, wRemotePort);
            m_oSocket = new System.Net.Sockets.Socket(m_oRemotePoint.AddressFamily, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
            m_oSocket.ReceiveBufferSize = CTcpProcessor.SOCKET_RECV_BUF_SIZE; m_oSocket.SendBufferSize = CTcpProcessor.SOCKET_SEND_BUF_SIZE;
            m_oSocket2 = new System.Net.Sockets.Socket(m_oRemotePoint.AddressFamily, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
            m_oSocket2.ReceiveBufferSize = CTcpProcessor.SOCKET_RECV_BUF_SIZE; m_oSocket2.SendBufferSize = CTcpProcessor.SOCKET_SEND_BUF_SIZE;
			m_bConnected = false;
			m_bRealConnected = false;
			m_nLastResendConnectTime = 0;
            m_oSocket.Blocking = false;
            m_oSocket2.Blocking = false;
			m_oSendBuf = new CMemPipe();
			m_oSendBuf.Init((int)ConfigDefine.MIN_SEND_BUF_SIZE, (int)ConfigDefine.MAX_SEND_BUF_SIZE,false);
			m_pTcpProcessor = pTcpProcessor;
			m_dwTcpLinkID = dwTcpLinkID;
			m_pConnectTimer = null;
			// Passing UInt32.MaxValue as the timeout means no connect timer is created, so the
			// link waits indefinitely for the handshake.
			if( dwMsecTimerOut != System.UInt32.MaxValue ) 
			{
				m_pConnectTimer = new CConnectTimer( m_pTcpProcessor, m_dwTcpLinkID );
				m_pTcpProcessor.GetTimerMgr().SetTimer( m_pConnectTimer, "connect timer", dwMsecTimerOut, 1, 0 );
			}
            _SendReqConnect();
            m_nLastKeepLiveTickCount = nNowTickCount;
        }
		catch( System.Exception ) {
            return false;
		}
		return true;
    }
	/// <summary>
	/// The connect request is an 8-byte zero ID followed by the 4-byte link ID, and it goes out on
	/// m_oSocket rather than m_oSocket2; the timestamp drives the 100 ms resend in ProcessMsg.
	/// </summary>
	void _SendReqConnect() 
	{
        if (m_oSocket == null)
            return;
        COctetsStream oos = new COctetsStream();
		oos.Marshal( (ulong)0 ); oos.Marshal(m_dwTcpLinkID );
        m_oSocket.SendTo(oos.Data(), (int)oos.Size(), System.Net.Sockets.SocketFlags.None, m_oRemotePoint);
        m_nLastResendConnectTime = System.Environment.TickCount;
	}
	/// <summary>
	/// Returns the number of bytes still buffered in m_oSendBuf and not yet packetised.
	/// </summary>
	public override int SendBufRemain() 
	{
		return m_oSendBuf.Size();
	}
	/// <summary>
	/// Both timer fields may be null here; _Close reports OnClose to the processor only if it has
	/// not already done so.
	/// </summary>
	public override void UnInit() 
	{
		m_pTcpProcessor.GetTimerMgr().KillTimer( m_pCloseTcpLinkTimer );
		m_pTcpProcessor.GetTimerMgr().KillTimer( m_pConnectTimer );
        m_pConnectTimer = null;
		_Close();
	}

	/// <summary>
	/// Returns at once after _Close has nulled both sockets. I/O exceptions are swallowed, and the
	/// timer section is skipped once m_oSocket2 has gone, for example because a receive error
	/// closed the link.
	/// </summary>
	public override void ProcessMsg() 
	{
        if (m_oSocket == null && m_oSocket2 == null)
            return;
		try 
		{
			if( !m_bConnected ) 
			{
				int nNowTickCount = System.Environment.TickCount;

				// Until the handshake reply arrives, the request is repeated whenever more than
				// m_nReqConnectResendIntervalTime (100 ms) has passed since the last one.
				if( m_nLastResendConnectTime + m_nReqConnectResendIntervalTime < nNowTickCount )
					_SendReqConnect();
			}

            // Sending is attempted only when the socket reports writable, so queued packets stay
            // in the priority list or send buffer until a later call.
            if (m_bConnected && m_oSocket2.Poll(0, System.Net.Sockets.SelectMode.SelectWrite))
				_OnSend();

            if ( m_oSocket != null && m_oSocket.Poll(0, System.Net.Sockets.SelectMode.SelectRead) ) 
			{
				_OnRecv(m_oSocket);
            }
            if (m_oSocket2 != null && m_oSocket2.Poll(0, System.Net.Sockets.SelectMode.SelectRead))
            {
                _OnRecv(m_oSocket2);
            }
            if (m_oSocket2 == null)
                return;
		}
		catch( System.Exception ) {
		}

		if( m_bConnected ) 
		{
			int nNowTickCount = System.Environment.TickCount;

            // Any received packet refreshes m_nLastRecvPackTickCount; with 10000 ms as the limit,
            // ten seconds of silence closes the link.
            if (nNowTickCount - m_nLastRecvPackTickCount > m_nKeepLiveMaxTime)
            {//检测主链路断线
                _Close();
                return;
            }

			// m_nStartHoleTickCount is set while out-of-order packets wait for a missing one; if
			// that gap stays unfilled for 10000 ms, the link is closed.
			if( m_nStartHoleTickCount != 0 && nNowTickCount-m_nStartHoleTickCount > m_nKeepLiveMaxTime )
			{//检测被动端一端断线
				_Close();
				return;
			}
			
			// A type 6 packet carrying m_qwCurHasRecvPackID is sent every 5000 ms as a cumulative
			// ack, letting the peer release everything up to that ID.
			if( nNowTickCount - m_nLastSendHasRecvAckTickCount > m_nRecvAckIntervalTime ) 
			{
				CUdpDataPacket pUdpDataPack = m_oCacheUdpDataPacketMgr.GetObj();
				pUdpDataPack.m_qwUdpDataPacketID = 6;
				pUdpDataPack.m_oDataBuffer.Clear();
				pUdpDataPack.m_oDataBuffer.Marshal(pUdpDataPack.m_qwUdpDataPacketID);
				pUdpDataPack.m_oDataBuffer.Marshal( m_dwSendUdpLinkID );
				pUdpDataPack.m_oDataBuffer.Marshal( m_qwCurHasRecvPackID );
				_SendPrioritySendPack( pUdpDataPack );
				
				m_nLastSendHasRecvAckTickCount = nNowTickCount;
			}

            // A type 5 heartbeat, which carries the same cumulative ack, is sent only when nothing
            // is waiting out of order and no data arrived for m_nKeepLiveIntervalTime.
            if (m_oRecvPack.Size() == 0 && nNowTickCount - m_nLastRecvDataPackTickCount > m_nKeepLiveIntervalTime && 
                nNowTickCount - m_nLastKeepLiveTickCount > m_nKeepLiveIntervalTime)
            {//发送心跳包
                CUdpDataPacket pUdpDataPack = m_oCacheUdpDataPacketMgr.GetObj();
                pUdpDataPack.m_qwUdpDataPacketID = 5;
                pUdpDataPack.m_oDataBuffer.Clear();
                pUdpDataPack.m_oDataBuffer.Marshal(pUdpDataPack.m_qwUdpDataPacketID);
                pUdpDataPack.m_oDataBuffer.Marshal(m_dwSendUdpLinkID);
                pUdpDataPack.m_oDataBuffer.Marshal(m_qwCurHasRecvPackID);
                // Storing now plus the interval pushes the next heartbeat further out; sent at
                // 5000 with interval 1000, the stored 6000 means the next one waits until after
                // 7000.
                m_nLastKeepLiveTickCount = nNowTickCount + m_nKeepLiveIntervalTime; 
                _SendPrioritySendPack(pUdpDataPack);
            }

			// While packets wait behind a gap, a type 4 packet listing the missing IDs is sent
			// every m_nHoleResendIntervalTime (50 ms).
			if( m_oRecvPack.Size() > 0 && nNowTickCount >= m_nCheckHoleResendTickCount ) 
			{
				CUdpDataPacket pUdpDataPack = m_oCacheUdpDataPacketMgr.GetObj();
				pUdpDataPack.m_qwUdpDataPacketID = 4;
				pUdpDataPack.m_oDataBuffer.Clear();
				pUdpDataPack.m_oDataBuffer.Marshal(pUdpDataPack.m_qwUdpDataPacketID);
				pUdpDataPack.m_oDataBuffer.Marshal(m_dwSendUdpLinkID);

				// Only the leading run of empty slots is listed, capped at m_nMaxResendCount; with
				// cursor 10 and slots [null, null, 13], it sends 11 and 12 and stops at the filled
				// slot.
				int i=0;
				for( i=0; i<m_nMaxResendCount && i<m_oRecvPack.Size(); i++ ) 
				{
					if( null != m_oRecvPack[i] )
						break;
					pUdpDataPack.m_oDataBuffer.Marshal(m_qwCurHasRecvPackID+(ulong)i+1);
				}

				m_nCheckHoleResendTickCount = nNowTickCount + m_nHoleResendIntervalTime;
				_SendPrioritySendPack(pUdpDataPack);
			}
		}
	}
	
	/// <summary>
	/// Handles a packet from the established peer: types 4, 5, 6 and 7 are control messages, and
	/// anything else is a data packet ordered by its ID. Every branch either releases the packet to
	/// the pool or stores it in m_oRecvPack.
	/// </summary>
	void _OnRecvUdpDataPack(CUdpDataPacket oUdpDataPack, bool bResendPackage)
	{
		m_bRealConnected = true;
		int nNowTickCount = System.Environment.TickCount;
		m_nLastRecvPackTickCount = nNowTickCount;
	
		// Type 4 lists IDs the peer is missing; each one still in the wait-ack queue is resent,
		// but only if its last send was more than 50 ms ago.
		if( oUdpDataPack.m_qwUdpDataPacketID == 4 )
		{//对方已经收到某几个包，所以不用重发这几个包了
			ulong qwTmpSendPackID = 0;
			while( oUdpDataPack.m_oDataBuffer.Size() > oUdpDataPack.m_oDataBuffer.GetCurReadPos() && oUdpDataPack.m_oDataBuffer.Size()-oUdpDataPack.m_oDataBuffer.GetCurReadPos() >= 8 ) 
			{
				oUdpDataPack.m_oDataBuffer.UnMarshal( ref qwTmpSendPackID );
				if( qwTmpSendPackID <= m_qwCurMaxAckSendPackID ) 
					continue;
					
				// The wait queue's front is m_qwCurMaxAckSendPackID+1, so with 10 acked, ID 12
				// maps to index 1; IDs already acked or beyond the queue are skipped.
				uint dwIndex = (uint)(qwTmpSendPackID-(m_qwCurMaxAckSendPackID+1));
				if( dwIndex >= m_oWaitAckSendPack.Size() ) 
				{
					continue;
				}
					
				CUdpDataPacket pSendPack = m_oWaitAckSendPack[(int)dwIndex];
				if( pSendPack.m_nSendTickCount >= nNowTickCount ) continue;
				if( nNowTickCount-pSendPack.m_nSendTickCount <= m_nHoleResendIntervalTime ) continue;
				
				pSendPack.m_nSendTickCount = nNowTickCount;
				_SendPrioritySendPack( pSendPack );
			}
	
			m_oCacheUdpDataPacketMgr.Release( oUdpDataPack );
			return;
		}
		else if( oUdpDataPack.m_qwUdpDataPacketID == 6 )
		{//对方已经收到某几个包
			ulong qwTmpPackID = 0;
			try
			{
				// Cumulative ack: every queued packet with ID at or below the acked one is
				// released. With ack 14 and queue 11..16, IDs 11 to 14 are freed and 15 becomes
				// the front; a zero ack counts as 10.
				oUdpDataPack.m_oDataBuffer.UnMarshal( ref qwTmpPackID );
				if( qwTmpPackID == 0 ) qwTmpPackID = 0 + 10;///从10开始，前10个包充当确认包的功能
				while( !m_oWaitAckSendPack.Empty() && m_oWaitAckSendPack.Front.m_qwUdpDataPacketID <= qwTmpPackID ) 
				{
					m_oCacheUdpDataPacketMgr.Release( m_oWaitAckSendPack.Front );
					m_oWaitAckSendPack.Pop();
				}
	
				m_qwCurMaxAckSendPackID = qwTmpPackID;
			}
			catch( System.Exception )
			{
			}
			m_oCacheUdpDataPacketMgr.Release( oUdpDataPack );
			return;
		}
		else if( oUdpDataPack.m_qwUdpDataPacketID == 5 ) 
		{//对方已经收到某几个包
			ulong qwTmpPackID = 0;
			try
			{
				oUdpDataPack.m_oDataBuffer.UnMarshal( ref qwTmpPackID );
				if( qwTmpPackID == 0 ) qwTmpPackID = 0 + 10;///从10开始，前10个包充当确认包的功能
				while( !m_oWaitAckSendPack.Empty() && m_oWaitAckSendPack.Front.m_qwUdpDataPacketID <= qwTmpPackID ) 
				{
					m_oCacheUdpDataPacketMgr.Release( m_oWaitAckSendPack.Front );
					m_oWaitAckSendPack.Pop();
				}

				m_qwCurMaxAckSendPackID = qwTmpPackID;

				//重发m_qwCurMaxAckSendPackID到m_oWaitAckSendPack.Back->m_qwUdpDataPacketID之间的包
				uint dwIndex = 0;
				// After applying the heartbeat's ack, every still-unacked packet last sent more
				// than 50 ms ago is resent.
				for( dwIndex = 0; dwIndex < m_oWaitAckSendPack.Size(); dwIndex ++ ) 
				{
					CUdpDataPacket pSendPack = m_oWaitAckSendPack[(int)dwIndex];
					if( pSendPack.m_nSendTickCount >= nNowTickCount ) continue;
					if( nNowTickCount-pSendPack.m_nSendTickCount <= m_nHoleResendIntervalTime ) 
						continue;
					pSendPack.m_nSendTickCount = nNowTickCount;
					_SendPrioritySendPack( pSendPack );
				}
			}
			catch( System.Exception )
			{
			}
			m_oCacheUdpDataPacketMgr.Release( oUdpDataPack );
			return;
		}
		else if( oUdpDataPack.m_qwUdpDataPacketID == 7 )
		{
			// Type 7 is the peer's close notice; the packet is released before _Close tears the
			// link down.
			m_oCacheUdpDataPacketMgr.Release( oUdpDataPack );
			_Close();
			return;
		}
		
		if( m_qwCurHasRecvPackID == 0 ) 
			m_qwCurHasRecvPackID = 0 + 10;///从10开始，前10个包充当确认包的功能，即同步码

		// Only IDs above the delivered cursor are accepted; duplicates and older IDs fall through
		// to the release at the end.
		if( oUdpDataPack.m_qwUdpDataPacketID >= m_qwCurHasRecvPackID+1 ) 
		{
			m_nLastRecvDataPackTickCount = nNowTickCount;

			// The slot index is the distance past the cursor; with cursor 10, ID 13 goes in slot
			// 2, and indexes at or beyond MaxSize are dropped.
			uint dwIndex = (uint)(oUdpDataPack.m_qwUdpDataPacketID-m_qwCurHasRecvPackID-1);
            if (dwIndex >= m_oRecvPack.MaxSize())
            {
                m_oCacheUdpDataPacketMgr.Release(oUdpDataPack);
                return;
            }
			// Despite its name, this holds whether the queue already held packets before this one
			// arrived.
			bool bOldEmpty = m_oRecvPack.Size()>0;
			// Null placeholders mark missing packets, so the queue grows until the slot exists or
			// the queue is full.
			while( m_oRecvPack.Size() < dwIndex+1 && !m_oRecvPack.Full() )
			{
				m_oRecvPack.Push(null);
			}
			if( dwIndex >= m_oRecvPack.Size() )
			{//包越来越多了，但是超出了对方的缓冲区了，放不进去了，直接丢包，让对方分片发送重传
				m_oCacheUdpDataPacketMgr.Release( oUdpDataPack );
				return;
			}

			m_oRecvPack[(int)dwIndex] = oUdpDataPack;
			oUdpDataPack.m_nRecvTickCount = nNowTickCount;
			// Delivers consecutive packets from the front, passing the payload that starts after
			// the 12-byte header, and advances the cursor. Any delivery clears the gap timer,
			// which is restarted below if a gap still remains.
			while( !m_oRecvPack.Empty()  && m_oRecvPack.Front != null ) 
			{
				m_pTcpProcessor.OnRecv( m_dwTcpLinkID, m_oRecvPack.Front.m_oDataBuffer.Data(), (int)m_oRecvPack.Front.m_oDataBuffer.GetCurReadPos(),(int)( m_oRecvPack.Front.m_oDataBuffer.Size()-m_oRecvPack.Front.m_oDataBuffer.GetCurReadPos() ) );
				m_qwCurHasRecvPackID = m_oRecvPack.Front.m_qwUdpDataPacketID;
				m_oCacheUdpDataPacketMgr.Release( m_oRecvPack.Front );
				m_oRecvPack.Pop();

				m_nStartHoleTickCount = 0;
			}
			if( m_oRecvPack.Size() > 0 && m_nStartHoleTickCount == 0 ) 
			{
				m_nStartHoleTickCount = nNowTickCount;
			}
			// Starts the 50 ms gap-report timer when waiting packets first appear, and clears it
			// when the queue drains.
			if( !bOldEmpty && m_oRecvPack.Size() > 0 )
				m_nCheckHoleResendTickCount = nNowTickCount + m_nHoleResendIntervalTime;
			if( bOldEmpty && m_oRecvPack.Size() == 0 )
			{
				m_nCheckHoleResendTickCount = 0;//没有要处理的包了，不用看洞算法了
			}
			return;
		}
		
		//其他情况，皆返回
		m_oCacheUdpDataPacketMgr.Release( oUdpDataPack );
	}


	/// <summary>
	/// Packets whose send came up short or failed, kept in order for _OnSend to retry before any
	/// new data from m_oSendBuf.
	/// </summary>
	LinkedList<CUdpDataPacket> m_oListPrioritySendPack = new LinkedList<CUdpDataPacket>();
	/// <summary>
	/// Reads datagrams in a loop until the socket would block, which arrives as a SocketException
	/// and ends the loop. Other socket errors close the link, and other exceptions leave the byte
	/// count at zero, which the size check then discards.
	/// </summary>
	void _OnRecv(System.Net.Sockets.Socket oSocket) 
	{
        if (oSocket == null)
            return;
        while (true)
        {
            System.Net.EndPoint recv_point = m_oRemotePoint;
            CUdpDataPacket pUdpDataPack = m_oCacheUdpDataPacketMgr.GetObj();
            pUdpDataPack.m_oDataBuffer.Clear();
            pUdpDataPack.m_oDataBuffer.Resize((uint)MAX_UDP_PACKET_SIZE);
            int nRecvCsByte = 0;
            try
            {
                nRecvCsByte = oSocket.ReceiveFrom(pUdpDataPack.m_oDataBuffer.Data(), 0, (int)pUdpDataPack.m_oDataBuffer.Size(), System.Net.Sockets.SocketFlags.None, ref recv_point);
            }
            catch (System.Net.Sockets.SocketException sock_e)
            {
                m_oCacheUdpDataPacketMgr.Release(pUdpDataPack);

                if (sock_e.SocketErrorCode != System.Net.Sockets.SocketError.Interrupted && sock_e.SocketErrorCode != System.Net.Sockets.SocketError.WouldBlock)
                {
                    _Close();
                }
                return;
            }
            catch (System.Exception)
            {
            }
            // A datagram must hold at least the 8-byte ID and the 4-byte link ID, 12 bytes in all.
            if (nRecvCsByte < sizeof(ulong) + sizeof(uint))
            {
                m_oCacheUdpDataPacketMgr.Release(pUdpDataPack);
                return;
            }
            pUdpDataPack.m_oDataBuffer.Resize((uint)nRecvCsByte);

            uint dwUdpLinkID = 0;
            pUdpDataPack.m_oDataBuffer.UnMarshal(ref pUdpDataPack.m_qwUdpDataPacketID);
            bool bResendPackage = false;
            // The top bit of the ID marks a resent packet; it is recorded in bResendPackage and
            // stripped so the plain ID remains.
            if ((pUdpDataPack.m_qwUdpDataPacketID & 9223372036854775808) > 0)
            {
                bResendPackage = true;
                pUdpDataPack.m_qwUdpDataPacketID = pUdpDataPack.m_qwUdpDataPacketID - (pUdpDataPack.m_qwUdpDataPacketID & 9223372036854775808);
            }
            pUdpDataPack.m_oDataBuffer.UnMarshal(ref dwUdpLinkID);

            if (pUdpDataPack.m_qwUdpDataPacketID == 2)
            {
                m_oCacheUdpDataPacketMgr.Release(pUdpDataPack);
                return;
            }

            // Before the handshake completes, only an exactly 14-byte type 1 reply with a nonzero
            // link ID is accepted. Its 2-byte payload gives the port used for all later sends,
            // while the address is the datagram's source.
            if (!m_bConnected)
            {
                if (pUdpDataPack.m_oDataBuffer.Size() != sizeof(ulong) + sizeof(uint) + sizeof(ushort))
                {
                    m_oCacheUdpDataPacketMgr.Release(pUdpDataPack);
                    return;
                }
                if (pUdpDataPack.m_qwUdpDataPacketID != 1)
                {
                    m_oCacheUdpDataPacketMgr.Release(pUdpDataPack);
                    return;
                }
                m_dwSendUdpLinkID = dwUdpLinkID;
                if (m_dwSendUdpLinkID == 0)
                {
                    m_oCacheUdpDataPacketMgr.Release(pUdpDataPack);
                    return;
                }

                m_oRemotePoint = recv_point as System.Net.IPEndPoint;
                ushort wRecvPort = 0;
                pUdpDataPack.m_oDataBuffer.UnMarshal(ref wRecvPort);
                m_oRemotePoint.Port = wRecvPort;

                m_oCacheUdpDataPacketMgr.Release(pUdpDataPack);

                m_nLastRecvPackTickCount = System.Environment.TickCount;
                _OnConnect();
                return;
            }

            // A repeated type 1 reply after connecting is answered with another type 3 ack.
            if (pUdpDataPack.m_qwUdpDataPacketID == 1)
            {
                m_oCacheUdpDataPacketMgr.Release(pUdpDataPack);
                _SendAckConnectSuccess();
                return;
            }
            else if (dwUdpLinkID == m_dwSendUdpLinkID)
            {
                // The peer address is refreshed from every matching packet, so later sends follow
                // the source of the latest packet.
                m_oRemotePoint = recv_point as System.Net.IPEndPoint;
                _OnRecvUdpDataPack(pUdpDataPack, bResendPackage);
            }
            else
            {
                m_oCacheUdpDataPacketMgr.Release(pUdpDataPack);
            }
        }
	}

	/// <summary>
	/// Returns true once the data is sent or buffered, and false for empty input, a pending close
	/// or a full buffer.
	/// </summary>
	public override bool Send( byte[] pData, int nLen ) 
	{
		if( null == pData || nLen == 0 )
			return false;
		if( m_pCloseTcpLinkTimer != null ) //CLOSE_WAIT
			return false;
		// New data goes behind anything already queued, so bytes keep their order; payloads over
		// 500 bytes are buffered and split into chunks by _OnSend.
		if( m_oListPrioritySendPack.Count > 0 || m_oSendBuf.Size() > 0 || nLen > MAX_LOGIC_DATA_PACKET_SIZE ) 
		{//要先发送m_oSendBuf里缓存的数据包，以此来保证数据包到达的顺序性
			if( !m_oSendBuf.Write( pData, nLen ) )
				return false;
			return true;
		}

		if( !_SendUdpDataPacket( pData, 0, nLen ) ) 
		{
			if( !m_oSendBuf.Write( pData, nLen ) ) 
				return false;
		}
		return true;
	}

	/// <summary>
	/// Builds a numbered packet with a 12-byte header plus the payload and sends it once. The ID is
	/// consumed and the packet queued for acknowledgement only when the whole datagram was sent.
	/// </summary>
	bool _SendUdpDataPacket( byte[] pData, int nOffset, int nLen )
	{
		if( m_oWaitAckSendPack.Full() ) 
		{//确认队列满了，无法发送这么多数据包
			return false;
		}
		
		CUdpDataPacket pSendPack = m_oCacheUdpDataPacketMgr.GetObj();

		if( m_qwNextSendPackID == 0 ) 
			m_qwNextSendPackID = 0 + 11;///从11开始，前面的包号充当确认包的功能
		pSendPack.m_qwUdpDataPacketID = m_qwNextSendPackID;
		pSendPack.m_oDataBuffer.Clear();
		pSendPack.m_oDataBuffer.Marshal(pSendPack.m_qwUdpDataPacketID);
		pSendPack.m_oDataBuffer.Marshal( m_dwSendUdpLinkID );
		pSendPack.m_oDataBuffer.PushBack( pData, (uint)nOffset, (uint)nLen );
		int nSendCsByte = 0;
		try
		{
            if (m_oSocket2 != null)
            {
                nSendCsByte = m_oSocket2.SendTo(pSendPack.m_oDataBuffer.Data(), 0, (int)pSendPack.m_oDataBuffer.Size(), System.Net.Sockets.SocketFlags.None, m_oRemotePoint);
            }
		}
		catch( System.Net.Sockets.SocketException sock_e ) 
		{
			if( sock_e.SocketErrorCode != System.Net.Sockets.SocketError.Interrupted && sock_e.SocketErrorCode != System.Net.Sockets.SocketError.WouldBlock ) 
			{
				_Close();
				return false;
			}
		}
		catch( System.Exception ) 
		{
			_Close();
			return false;
		}
		// A would-block or short send leaves the count unequal, so the packet goes back to the
		// pool and the caller keeps the bytes buffered.
		if( nSendCsByte != pSendPack.m_oDataBuffer.Size() ) 
		{
			m_oCacheUdpDataPacketMgr.Release( pSendPack );
            return false;
		}
		
		pSendPack.m_nSendTickCount = System.Environment.TickCount;
		++m_qwNextSendPackID;
		m_oWaitAckSendPack.Push( pSendPack );
		return true;
	}

	/// <summary>
	/// Data packets (ID 11 and up) are owned by the wait-ack queue, so they are never released
	/// here. Control packets are released after a full send or queued otherwise.
	/// </summary>
	void _SendPrioritySendPack( CUdpDataPacket oUdpDataPacket )
	{
		if( null == oUdpDataPacket ) return;
		if( oUdpDataPacket.m_qwUdpDataPacketID >= 0 + 11 ) 
		{
			// Sets the top bit of the ID stored in the first 8 bytes, so the peer can see this is
			// a resend.
			oUdpDataPacket.m_oDataBuffer.Set(0,oUdpDataPacket.m_qwUdpDataPacketID | 9223372036854775808);///标记为重发过 
		}

		int nSendCsByte = 0;
		try
		{
            if (m_oSocket2 != null)
            {
                nSendCsByte = m_oSocket2.SendTo(oUdpDataPacket.m_oDataBuffer.Data(), 0, (int)oUdpDataPacket.m_oDataBuffer.Size(), System.Net.Sockets.SocketFlags.None, m_oRemotePoint);
            }

		}
		catch( System.Exception ) 
		{
		}
		if( nSendCsByte == oUdpDataPacket.m_oDataBuffer.Size() ) 
		{
			if( oUdpDataPacket.m_qwUdpDataPacketID < (0+11) ) 
				m_oCacheUdpDataPacketMgr.Release( oUdpDataPacket );
			return;
		}

		// An unsent data packet is copied into a new pooled packet before it joins the priority
		// list, because the original must stay in the wait-ack queue.
		if( oUdpDataPacket.m_qwUdpDataPacketID >= (0+11) ) 
		{//优先级高的包
			CUdpDataPacket pSendPack = m_oCacheUdpDataPacketMgr.GetObj();
			pSendPack.m_nRecvTickCount = oUdpDataPacket.m_nRecvTickCount; 
			pSendPack.m_qwUdpDataPacketID = oUdpDataPacket.m_qwUdpDataPacketID;
			pSendPack.m_oDataBuffer.Clear();
			pSendPack.m_oDataBuffer.Assign( oUdpDataPacket.m_oDataBuffer.Data(), oUdpDataPacket.m_oDataBuffer.Size() );//覆盖掉原始标备志
			
			//缓存优先发送的数据包
			m_oListPrioritySendPack.AddLast( pSendPack );
		}
		else
		{
			m_oListPrioritySendPack.AddLast( oUdpDataPacket );
		}
	}

	/// <summary>
	/// Drains the priority list first and stops at the first partial send; only when that list is
	/// empty does it move one chunk of at most 500 bytes from m_oSendBuf into a numbered packet.
	/// </summary>
	void _OnSend() 
	{
		if( !m_bConnected ) 
			return;
		if( 0 == m_dwSendUdpLinkID ) 
			return;

        if (m_oSocket2 == null)
            return;

		while( m_oListPrioritySendPack.Count > 0 ) 
		{
			CUdpDataPacket pUdpDataPacket = m_oListPrioritySendPack.First.Value;
			int nSendCsByte = 0;
			try
			{
                if (m_oSocket2 != null)
                {
                    nSendCsByte = m_oSocket2.SendTo(pUdpDataPacket.m_oDataBuffer.Data(), 0, (int)pUdpDataPacket.m_oDataBuffer.Size(), System.Net.Sockets.SocketFlags.None, m_oRemotePoint);
                }
			}
			catch( System.Net.Sockets.SocketException sock_e ) 
			{
				if( sock_e.SocketErrorCode != System.Net.Sockets.SocketError.Interrupted && sock_e.SocketErrorCode != System.Net.Sockets.SocketError.WouldBlock ) 
				{
					_Close();
					return;
				}
			}
			catch( System.Exception ) 
			{
				_Close();
				return;
			}
			if( nSendCsByte != pUdpDataPacket.m_oDataBuffer.Size() ) 
				return;

			m_oCacheUdpDataPacketMgr.Release( pUdpDataPacket );
			m_oListPrioritySendPack.RemoveFirst();
		}

		if( m_oListPrioritySendPack.Count == 0 && m_oSendBuf.Size() > 0 ) 
		{
			System.ArraySegment<byte> oArraySegment = m_oSendBuf.TryFirstSerialRead();
			if( 0 == oArraySegment.Count || null == oArraySegment.Array ) 
				return;

			int nSendByteLen = oArraySegment.Count;
			// Capping at 500 keeps the datagram at 512 bytes, 500 of payload plus the 12-byte
			// header, within the 550-byte receive buffer.
			if( (int)oArraySegment.Count > MAX_LOGIC_DATA_PACKET_SIZE ) 
				nSendByteLen = MAX_LOGIC_DATA_PACKET_SIZE;
		
			if( !_SendUdpDataPacket( oArraySegment.Array, oArraySegment.Offset, nSendByteLen ) ) 
				return;
			m_oSendBuf.Discard( nSendByteLen );
		}
	}

	/// <summary>
	/// Sends a type 7 notice over m_oSocket2 and hands that socket to the shared static map instead
	/// of closing it here, while m_oSocket is closed directly.
	/// </summary>
	bool _Close()
	{
		if( m_oSocket2 != null )
		{
			try
			{
				CUdpDataPacket oClosePack = new CUdpDataPacket();
				oClosePack.m_qwUdpDataPacketID = 7;
				oClosePack.m_oDataBuffer.Marshal(oClosePack.m_qwUdpDataPacketID);
				oClosePack.m_oDataBuffer.Marshal( m_dwSendUdpLinkID );
				int nCloseTickCount = System.Environment.TickCount;
				// Keys are tick counts, bumped by one until unused, so two links closing in the
				// same tick still get distinct entries.
				while( sm_oMapWaitCloseSocket.ContainsKey( nCloseTickCount ) )
					nCloseTickCount++;
				sm_oMapWaitCloseSocket.Add( nCloseTickCount, m_oSocket2 );
				m_oSocket2.SendTo(oClosePack.m_oDataBuffer.Data(), 0, (int)oClosePack.m_oDataBuffer.Size(), System.Net.Sockets.SocketFlags.None, m_oRemotePoint);
			}
			catch( System.Exception )
			{
			}
			m_oSocket2 = null;
		}
		if( m_oSocket != null )
		{
			try
			{
				m_oSocket.Close();
			}
			catch( System.Exception )
			{
			}
			m_oSocket = null;
		}
		// Guarantees OnClose reaches the processor once, however many paths call _Close.
		if( !m_bHasOnClose )
		{
			m_pTcpProcessor.OnClose( m_dwTcpLinkID );
			m_bHasOnClose = true;
		}
		return true;
	}

	/// <summary>
	/// m_bConnected is set only after OnConnect returns, so packets read during that callback still
	/// go through the handshake branch.
	/// </summary>
	void _OnConnect()
	{
		_SendAckConnectSuccess();
		m_pTcpProcessor.OnConnect( m_dwTcpLinkID );
		m_bConnected = true;
	}

	/// <summary>
	/// Sends an 8-byte ID of 3 and the link ID over m_oSocket2 to the address set by the handshake.
	/// </summary>
	void _SendAckConnectSuccess()
	{
        if (m_oSocket2 == null)
            return;
        COctetsStream oos = new COctetsStream();
		oos.Marshal( (ulong)3 ); oos.Marshal(m_dwTcpLinkID );
        m_oSocket2.SendTo(oos.Data(), (int)oos.Size(), System.Net.Sockets.SocketFlags.None, m_oRemotePoint);
        m_nLastResendConnectTime = System.Environment.TickCount;
	}

	/// <summary>
	/// The receive buffer size and the largest payload per data packet; the 50-byte difference
	/// covers the 12-byte header.
	/// </summary>
	public static int MAX_UDP_PACKET_SIZE = 550;
	public static int MAX_LOGIC_DATA_PACKET_SIZE = 500;
	/// <summary>
	/// Timing constants in milliseconds: heartbeat interval, cumulative-ack interval and gap-report
	/// interval.
	/// </summary>
	public static int m_nKeepLiveIntervalTime = 1000;
	public static int m_nRecvAckIntervalTime = 5000;
	public static int m_nHoleResendIntervalTime = 50;
	public static int m_nMaxResendCount = 5;
	public static int m_nKeepLiveMaxTime = 10000;
	/// <summary>
	/// Upper and lower bounds passed to the wait-ack and receive queues; Full() on these queues
	/// stops sending and drops early packets.
	/// </summary>
	public static int UDP_MAX_WAIT_ACK_SEND_PACK_COUNT = 1000000;
	public static int UDP_MAX_RECV_PACK_COUNT = 1000000;
	public static int UDP_MIN_WAIT_ACK_SEND_PACK_COUNT = 1000;
	public static int UDP_MIN_RECV_PACK_COUNT = 1000;
	/// <summary>
	/// Sent data packets in ID order, whose front follows m_qwCurMaxAckSendPackID and which are
	/// kept until a cumulative ack frees them.
	/// </summary>
	private CVariableCircularQueue<CUdpDataPacket> m_oWaitAckSendPack = new CVariableCircularQueue<CUdpDataPacket>();

	/// <summary>
	/// Receive window whose slot 0 is m_qwCurHasRecvPackID+1, with null marking a missing packet.
	/// </summary>
	private CVariableCircularQueue<CUdpDataPacket> m_oRecvPack = new CVariableCircularQueue<CUdpDataPacket>() ;
	
	private CCacheObjMgr<CUdpDataPacket> m_oCacheUdpDataPacketMgr = new CCacheObjMgr<CUdpDataPacket>();
	
    private System.Net.Sockets.Socket m_oSocket;
    private System.Net.Sockets.Socket m_oSocket2;	///由于udp的限制，当同时读写同一个socket时，Poll整个socket读写状态，会把读状态重置为false(当使用15帧Poll时会出现类似问题,3帧偶尔会出现类似问题), 所以这里创建了两个socket作为输入输出
	bool m_bConnected;
	bool m_bRealConnected;
	int m_nLastResendConnectTime;
	public static SortedDictionary<int, System.Net.Sockets.Socket> sm_oMapWaitCloseSocket = new SortedDictionary<int, System.Net.Sockets.Socket>();
	public static int m_nCloseWaitTime = 3000;
	public static int m_nReqConnectCount = 5;
	public static int m_nReqConnectResendIntervalTime = 100;
	public static int m_nAckConnectSuccessCount = 5;

	CMemPipe m_oSendBuf;
    CTcpProcessor m_pTcpProcessor;
	bool m_bHasOnClose = false;
	/// <summary>
	/// Link ID taken from the peer's handshake reply; it is written into every outgoing packet and
	/// used to filter incoming ones.
	/// </summary>
	uint m_dwSendUdpLinkID;
	ulong m_qwNextSendPackID;///发送序号，来标记每个包
	/// <summary>
	/// Highest ID the peer has cumulatively acked; the wait queue starts just after it.
	/// </summary>
	ulong m_qwCurMaxAckSendPackID;
	/// <summary>
	/// Highest ID delivered in order to the processor.
	/// </summary>
	ulong m_qwCurHasRecvPackID;
	/// <summary>
	/// Earliest tick for the next gap report; zero means no report is scheduled.
	/// </summary>
	int m_nCheckHoleResendTickCount;
	int m_nLastSendHasRecvAckTickCount;
	int m_nLastRecvPackTickCount;
	int m_nLastRecvDataPackTickCount;
	int m_nLastKeepLiveTickCount;
	/// <summary>
	/// Tick at which the current receive gap opened, or zero if there is none.
	/// </summary>
	int m_nStartHoleTickCount;
}
}
