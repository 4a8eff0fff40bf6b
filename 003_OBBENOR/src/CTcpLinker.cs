/*
 * Defines the session-control protocol messages and the client link objects that a CTcpProcessor
 * drives. Each protocol class stamps its own protocol ID in its constructor and writes and reads
 * its fields in one fixed order in Marshal and UnMarshal. A link's Init opens a socket toward the
 * remote endpoint and, when a timeout is given, arms a connect timer. Outgoing bytes are queued in
 * a send pipe and flushed once connected, while connect, receive and close results go back to the
 * processor's OnConnect, OnRecv and OnClose. CAsyncTcpLinker runs on socket completion callbacks,
 * whereas CPollTcpLinker does its work only when the processor calls ProcessMsg or Send.
 */
using System;

namespace OBBENOR
{
	/// <summary>
	/// Carries a session ID and a protocol sequence number; the constructor defaults let CreateData
	/// build an empty instance for UnMarshal to fill.
	/// </summary>
	public class CPtcSendSessionID : CProtocol
	{
		private ulong m_qwSessionID;
		private uint m_dwPtcSeq;

		public CPtcSendSessionID( ulong qwSessionID = 0, uint dwPtcSeq = 0 ) : base( 0 )
		{
			m_qwSessionID = qwSessionID;
			m_dwPtcSeq = dwPtcSeq;
			// The base constructor receives 0, so the protocol ID is set here afterwards; each
			// message class in this file sets a different value, and that value is what tells the
			// messages apart.
			m_dwProtocolID = 3;
		}

		public virtual ushort GetProfileLevel()
		{
			return 3;
		}

		public override string GetName()
		{
			return "CPtcSendSessionID";
		}

		public override void Clear()
		{
			m_qwSessionID = 0;
			m_dwPtcSeq = 0;
		}

		public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
		{
		}

		public override CData Clone()
		{
			// Clone copies both fields into a new instance, while CreateData below returns one
			// with both fields at 0.
			return new CPtcSendSessionID( m_qwSessionID, m_dwPtcSeq );
		}

		public override CData CreateData()
		{
			return new CPtcSendSessionID();
		}

		public override IOctetsStream Marshal( IOctetsStream os )
		{
			// The session ID is written first and the sequence second; UnMarshal reads them in the
			// same order, and changing the order on one side only would misread both fields.
			os.Marshal( m_qwSessionID );
			os.Marshal( m_dwPtcSeq );
			return os;
		}

		public override IOctetsStream UnMarshal( IOctetsStream os )
		{
			os.UnMarshal( ref m_qwSessionID );
			os.UnMarshal( ref m_dwPtcSeq );
			return os;
		}

		public override IStringBuilder MarshalString( IStringBuilder sb )
		{
			return sb;
		}
	}

	/// <summary>
	/// Same two fields and wire order as CPtcSendSessionID under a different protocol ID; here the
	/// fields are public, so a handler can read them after UnMarshal.
	/// </summary>
	public class CPtcReconnectSessionSuccess : CProtocol
	{
		public ulong m_qwSessionID;
		public uint m_dwPtcSeq;

		public CPtcReconnectSessionSuccess( ulong qwSessionID = 0, uint dwPtcSeq = 0 ) : base( 0 )
		{
			m_qwSessionID = qwSessionID;
			m_dwPtcSeq = dwPtcSeq;
			m_dwProtocolID = 4;
		}

		public virtual ushort GetProfileLevel()
		{
			return 3;
		}

		public override string GetName()
		{
			return "CPtcReconnectSessionSuccess";
		}

		public override void Clear()
		{
			m_qwSessionID = 0;
			m_dwPtcSeq = 0;
		}

		public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
		{
		}

		public override CData Clone()
		{
			return new CPtcReconnectSessionSuccess( m_qwSessionID, m_dwPtcSeq );
		}

		public override CData CreateData()
		{
			return new CPtcReconnectSessionSuccess();
		}

		public override IOctetsStream Marshal( IOctetsStream os )
		{
			os.Marshal( m_qwSessionID );
			os.Marshal( m_dwPtcSeq );
			return os;
		}

		public override IOctetsStream UnMarshal( IOctetsStream os )
		{
			os.UnMarshal( ref m_qwSessionID );
			os.UnMarshal( ref m_dwPtcSeq );
			return os;
		}

		public override IStringBuilder MarshalString( IStringBuilder sb )
		{
			return sb;
		}
	}

	/// <summary>
	/// Carries only the session ID, so its wire form is that single field.
	/// </summary>
	public class CPtcNewSessionSuccess : CProtocol
	{
		public ulong m_qwSessionID;

		public CPtcNewSessionSuccess( ulong qwSessionID = 0 ) : base( 0 )
		{
			m_qwSessionID = qwSessionID;
			m_dwProtocolID = 5;
		}

		public virtual ushort GetProfileLevel()
		{
			return 3;
		}

		public override string GetName()
		{
			return "CPtcNewSessionSuccess";
		}

		public override void Clear()
		{
			m_qwSessionID = 0;
		}

		public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
		{
		}

		public override CData Clone()
		{
			return new CPtcNewSessionSuccess( m_qwSessionID );
		}

		public override CData CreateData()
		{
			return new CPtcNewSessionSuccess();
		}

		public override IOctetsStream Marshal( IOctetsStream os )
		{
			os.Marshal( m_qwSessionID );
			return os;
		}

		public override IOctetsStream UnMarshal( IOctetsStream os )
		{
			os.UnMarshal( ref m_qwSessionID );
			return os;
		}

		public override IStringBuilder MarshalString( IStringBuilder sb )
		{
			return sb;
		}
	}

	/// <summary>
	/// Has no payload: Marshal and UnMarshal leave the stream untouched, so the protocol ID alone
	/// identifies the message.
	/// </summary>
	public class CPtcCloseSession : CProtocol
	{
		public CPtcCloseSession() : base( 0 )
		{
			m_dwProtocolID = 6;
		}

		public virtual ushort GetProfileLevel()
		{
			return 3;
		}

		public override void Clear()
		{
		}

		public override string GetName()
		{
			return "CPtcCloseSession";
		}

		public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
		{
		}

		public override CData Clone()
		{
			return new CPtcCloseSession();
		}

		public override CData CreateData()
		{
			return new CPtcCloseSession();
		}

		public override IOctetsStream Marshal( IOctetsStream os )
		{
			return os;
		}

		public override IOctetsStream UnMarshal( IOctetsStream os )
		{
			return os;
		}

		public override IStringBuilder MarshalString( IStringBuilder sb )
		{
			return sb;
		}
	}

	public class CPtcSessionClosedNotify : CProtocol
	{
		public CPtcSessionClosedNotify() : base( 0 )
		{
			m_dwProtocolID = 7;
		}

		public virtual ushort GetProfileLevel()
		{
			return 3;
		}

		public override string GetName()
		{
			return "CPtcSessionClosedNotify";
		}

		public override void Clear()
		{
		}

		public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
		{
		}

		public override CData Clone()
		{
			return new CPtcSessionClosedNotify();
		}

		public override CData CreateData()
		{
			return new CPtcSessionClosedNotify();
		}

		public override IOctetsStream Marshal( IOctetsStream os )
		{
			return os;
		}

		public override IOctetsStream UnMarshal( IOctetsStream os )
		{
			return os;
		}

		public override IStringBuilder MarshalString( IStringBuilder sb )
		{
			return sb;
		}
	}

	/// <summary>
	/// Also has no payload and is identified only by its protocol ID.
	/// </summary>
	public class CPtcReqRecvSeq : CProtocol
	{
		public CPtcReqRecvSeq() : base( 0 )
		{
			m_dwProtocolID = 9;
		}

		public virtual ushort GetProfileLevel()
		{
			return 3;
		}

		public override string GetName()
		{
			return "CPtcReqRecvSeq";
		}

		public override void Clear()
		{
		}

		public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
		{
		}

		public override CData Clone()
		{
			return new CPtcReqRecvSeq();
		}

		public override CData CreateData()
		{
			return new CPtcReqRecvSeq();
		}

		public override IOctetsStream Marshal( IOctetsStream os )
		{
			return os;
		}

		public override IOctetsStream UnMarshal( IOctetsStream os )
		{
			return os;
		}

		public override IStringBuilder MarshalString( IStringBuilder sb )
		{
			return sb;
		}
	}

	/// <summary>
	/// Carries just a sequence number; Clone keeps it and Clear resets it to 0.
	/// </summary>
	public class CPtcAckRecvSeq : CProtocol
	{
		public uint m_dwPtcSeq;

		public CPtcAckRecvSeq( uint dwPtcSeq = 0 ) : base( 0 )
		{
			m_dwPtcSeq = dwPtcSeq;
			m_dwProtocolID = 10;
		}

		public virtual ushort GetProfileLevel()
		{
			return 3;
		}

		public override void Clear()
		{
			m_dwPtcSeq = 0;
		}

		public override string GetName()
		{
			return "CPtcAckRecvSeq";
		}

		public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
		{
		}

		public override CData Clone()
		{
			return new CPtcAckRecvSeq( m_dwPtcSeq );
		}

		public override CData CreateData()
		{
			return new CPtcAckRecvSeq();
		}

		public override IOctetsStream Marshal( IOctetsStream os )
		{
			os.Marshal( m_dwPtcSeq );
			return os;
		}

		public override IOctetsStream UnMarshal( IOctetsStream os )
		{
			os.UnMarshal( ref m_dwPtcSeq );
			return os;
		}

		public override IStringBuilder MarshalString( IStringBuilder sb )
		{
			return sb;
		}
	}

	/// <summary>
	/// Armed by a linker's Init when a connect timeout is given; if it fires before ProcessMessage
	/// kills it on the connect event, it asks the processor to close the link.
	/// </summary>
	public class CConnectTimer : CTimer
	{
		private CTcpProcessor m_pTcpProcessor;
		private uint m_dwTcpLinkID;

		public CConnectTimer( CTcpProcessor pTcpProcessor, uint dwTcpLinkID )
		{
			m_pTcpProcessor = pTcpProcessor;
			m_dwTcpLinkID = dwTcpLinkID;
		}

		public override void OnTimer()
		{
			// bForce is false, so a link that already holds queued send data is not torn down at
			// once but gets the repeating close timer.
			m_pTcpProcessor.Close( m_dwTcpLinkID, false );
		}
	}

	/// <summary>
	/// The processor arms this every 1000 ms with a count of UInt32.MaxValue when a link is closed
	/// while its send buffer is not empty, and each firing retries the close.
	/// </summary>
	public class CCloseTcpLinkTimer : CTimer
	{
		public uint m_dwTcpLinkID;
		public CTcpProcessor m_pTcpProcessor;

		public CCloseTcpLinkTimer()
		{
			m_dwTcpLinkID = 0;
			m_pTcpProcessor = null;
		}

		public override void OnTimer()
		{
			// Until the trigger count reaches 3 the close stays graceful and succeeds only once
			// the send buffer is empty; from then on it is forced. For example, a buffer that
			// empties before the second firing closes normally then, while one that never empties
			// is torn down at the third.
			if ( GetTriggerCount() >= 3 )
			{
				m_pTcpProcessor.Close( m_dwTcpLinkID, true );
			}
			else
			{
				m_pTcpProcessor.Close( m_dwTcpLinkID, false );
			}
		}
	}

	/// <summary>
	/// Base for one outgoing connection. A non-null m_pCloseTcpLinkTimer also marks the link as
	/// closing, and both Send implementations refuse new data while it is set.
	/// </summary>
	public abstract class CTcpLinker
	{
		public CCloseTcpLinkTimer m_pCloseTcpLinkTimer;
		public uint m_dwTcpLinkID;
		public System.Net.IPEndPoint m_oRemotePoint;
		public CConnectTimer m_pConnectTimer;

		public uint TcpLinkID { get { return m_dwTcpLinkID; } }
		public System.Net.IPEndPoint RemotePoint { get { return m_oRemotePoint; } }
		public CConnectTimer ConnectTimer { get { return m_pConnectTimer; } set { m_pConnectTimer = value; } }

		/// <summary>
		/// A dwMsecTimerOut of uint.MaxValue means no connect timer is armed; on any exception Init
		/// returns false.
		/// </summary>
		public abstract bool Init( CTcpProcessor pTcpProcessor, uint dwTcpLinkID, System.Net.IPAddress dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut );
		public abstract int SendBufRemain();
		public abstract void UnInit();
		public abstract bool Send( byte[] pData, int nLen );
		public virtual void ProcessMsg() { }
	}

	internal class CAsyncTcpLinker : CTcpLinker
	{
		/// <summary>
		/// Guards m_oSocket so _Close cannot close and null it while _PostSend or _PostRecv is
		/// starting an operation on it.
		/// </summary>
		private CThreadLock m_pSocketLock;
		private System.Net.Sockets.Socket m_oSocket;
		private bool m_bConnected;
		private CSafeMemPipe m_oSendBuf;
		/// <summary>
		/// True while a SendAsync on the single send event args is outstanding; one
		/// SocketAsyncEventArgs cannot carry two operations at once, so _PostSend starts no second
		/// send while this is set.
		/// </summary>
		public bool m_bSending;
		private System.Net.Sockets.SocketAsyncEventArgs m_stRecvSocketAsyncEventArg;
		private System.Net.Sockets.SocketAsyncEventArgs m_stSendSocketAsyncEventArg;
		private System.Net.Sockets.SocketAsyncEventArgs m_stConnectSocketAsyncEventArg;
		/// <summary>
		/// Reused for every receive; this works because the processor's OnRecv copies the bytes out
		/// before the next receive is posted.
		/// </summary>
		private byte[] m_pRecvBuf;
		private CThreadLock m_pReadSendBufLock;
		private CTcpProcessor m_pTcpProcessor;

		public override bool Init( CTcpProcessor pTcpProcessor, uint dwTcpLinkID, System.Net.IPAddress dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut )
		{
			try
			{
				m_pCloseTcpLinkTimer = null;
				m_oRemotePoint = new System.Net.IPEndPoint( dwRemoteIP, wRemotePort );
				// The address family follows the remote address, so both IPv4 and IPv6 endpoints
				// get a matching socket.
				m_oSocket = new System.Net.Sockets.Socket( m_oRemotePoint.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp );
				m_oSocket.ReceiveBufferSize = CTcpProcessor.SOCKET_RECV_BUF_SIZE;
				m_oSocket.SendBufferSize = CTcpProcessor.SOCKET_SEND_BUF_SIZE;
				m_bConnected = false;
				m_oSocket.NoDelay = true;

				m_oSendBuf = new CSafeMemPipe();
				m_oSendBuf.Init( (int)ConfigDefine.MIN_SEND_BUF_SIZE, (int)ConfigDefine.MAX_SEND_BUF_SIZE, true );
				m_pReadSendBufLock = new CThreadLock();
				m_pSocketLock = new CThreadLock();
				m_bSending = false;
				// One event args object per operation kind, each routed to IO_Completed with this
				// linker as UserToken.
				m_stRecvSocketAsyncEventArg = new System.Net.Sockets.SocketAsyncEventArgs();
				m_stRecvSocketAsyncEventArg.Completed += IO_Completed;
				m_stRecvSocketAsyncEventArg.UserToken = this;
				m_stSendSocketAsyncEventArg = new System.Net.Sockets.SocketAsyncEventArgs();
				m_stSendSocketAsyncEventArg.Completed += IO_Completed;
				m_stSendSocketAsyncEventArg.UserToken = this;
				m_stConnectSocketAsyncEventArg = new System.Net.Sockets.SocketAsyncEventArgs();
				m_stConnectSocketAsyncEventArg.Completed += IO_Completed;
				m_stConnectSocketAsyncEventArg.UserToken = this;
				m_stConnectSocketAsyncEventArg.RemoteEndPoint = new System.Net.IPEndPoint( dwRemoteIP, wRemotePort );
				m_pTcpProcessor = pTcpProcessor;
				m_pRecvBuf = new byte[ConfigDefine.RECV_BUF_SIZE];
				m_dwTcpLinkID = dwTcpLinkID;

				m_pConnectTimer = null;
				if ( dwMsecTimerOut != uint.MaxValue )
				{
					m_pConnectTimer = new CConnectTimer( m_pTcpProcessor, m_dwTcpLinkID );
					m_pTcpProcessor.GetTimerMgr().SetTimer( m_pConnectTimer, "connect timer", dwMsecTimerOut, 1, 0 );
				}

				m_pSocketLock.Lock();
				// A false return from ConnectAsync means it finished synchronously and Completed
				// will not be raised, so _OnConnect runs here; the lock is released first because
				// _OnConnect goes on to _PostRecv and _PostSend, which take it again.
				if ( !m_oSocket.ConnectAsync( m_stConnectSocketAsyncEventArg ) )
				{
					m_pSocketLock.UnLock();
					_OnConnect();
				}
				else
				{
					m_pSocketLock.UnLock();
				}
			}
			catch ( System.Exception )
			{
				return false;
			}

			return true;
		}

		public override int SendBufRemain()
		{
			// Bytes still queued; the processor's Close tears the link down at once only when this
			// is 0.
			return m_oSendBuf.Size();
		}

		void IO_Completed( object sender, System.Net.Sockets.SocketAsyncEventArgs e )
		{
			// Each completion is routed by operation type and only if it came from the args object
			// this linker created for that operation.
			switch ( e.LastOperation )
			{
				case System.Net.Sockets.SocketAsyncOperation.Receive:
					if ( e == m_stRecvSocketAsyncEventArg )
					{
						_OnReceive();
						return;
					}
					break;
				case System.Net.Sockets.SocketAsyncOperation.Send:
					if ( e == m_stSendSocketAsyncEventArg )
					{
						_OnSend();
						return;
					}
					break;
				case System.Net.Sockets.SocketAsyncOperation.Connect:
					if ( e == m_stConnectSocketAsyncEventArg )
					{
						_OnConnect();
						return;
					}
					break;
				default:
					throw new ArgumentException( "The last operation completed on the socket was not a receive or send" );
			}
		}

		public override void UnInit()
		{
			// Both timers are killed before the socket closes so neither fires later for a link
			// that is gone.
			m_pTcpProcessor.GetTimerMgr().KillTimer( m_pCloseTcpLinkTimer );
			m_pTcpProcessor.GetTimerMgr().KillTimer( m_pConnectTimer );
			m_pConnectTimer = null;

			_Close();
		}

		void _PostSend()
		{
			// Testing and setting m_bSending under one lock keeps two threads calling Send from
			// both starting a send.
			m_pReadSendBufLock.Lock();

			if ( m_bSending )
			{
				m_pReadSendBufLock.UnLock();
				return;
			}

			// Only the first contiguous block is posted; the bytes stay in the pipe until _OnSend
			// discards what the socket reports as transferred, so a partial send loses nothing.
			System.ArraySegment<byte> oSegment = m_oSendBuf.TryFirstSerialRead();
			if ( oSegment.Count == 0 || oSegment.Array == null )
			{
				m_pReadSendBufLock.UnLock();
				return;
			}

			m_bSending = true;
			m_pReadSendBufLock.UnLock();
			// The socket lock is taken only after the send-buffer lock is released; m_oSocket is
			// null here if _Close ran in between, and then nothing is sent.
			m_pSocketLock.Lock();

			if ( m_oSocket != null )
			{
				m_stSendSocketAsyncEventArg.SetBuffer( oSegment.Array, oSegment.Offset, oSegment.Count );

				bool bOpPending = m_oSocket.SendAsync( m_stSendSocketAsyncEventArg );
				m_pSocketLock.UnLock();

				// A synchronous completion raises no Completed event, so the send result is
				// handled directly.
				if ( !bOpPending )
				{
					_OnSend();
				}
			}
			else
			{
				m_pSocketLock.UnLock();
			}
		}

		void _PostRecv()
		{
			// The whole receive buffer is offered again each time, since the previous completion
			// may have shrunk nothing but its contents are already copied out.
			m_stRecvSocketAsyncEventArg.SetBuffer( m_pRecvBuf, 0, m_pRecvBuf.Length );

			m_pSocketLock.Lock();
			if ( m_oSocket != null )
			{
				bool bOpPending = m_oSocket.ReceiveAsync( m_stRecvSocketAsyncEventArg );
				m_pSocketLock.UnLock();
				if ( !bOpPending )
				{
					_OnReceive();
				}
			}
			else
			{
				m_pSocketLock.UnLock();
			}
		}

		void _Dispose()
		{
			_Close();
		}

		void _OnReceive()
		{
			// Zero bytes means the peer ended the stream, and any error other than Interrupted or
			// WouldBlock is fatal; both cases report the close and shut the socket without posting
			// another receive, which ends the receive loop.
			if ( m_stRecvSocketAsyncEventArg.BytesTransferred == 0 || ( m_stRecvSocketAsyncEventArg.SocketError != System.Net.Sockets.SocketError.Success && m_stRecvSocketAsyncEventArg.SocketError != System.Net.Sockets.SocketError.Interrupted && m_stRecvSocketAsyncEventArg.SocketError != System.Net.Sockets.SocketError.WouldBlock ) )
			{
				m_pTcpProcessor.OnClose( m_dwTcpLinkID );
				_Dispose();

				return;
			}

			// With Interrupted or WouldBlock nothing is delivered, but the receive is still
			// reposted below.
			if ( m_stRecvSocketAsyncEventArg.SocketError == System.Net.Sockets.SocketError.Success && m_stRecvSocketAsyncEventArg.BytesTransferred > 0 )
			{
				m_pTcpProcessor.OnRecv( m_dwTcpLinkID, m_pRecvBuf, m_stRecvSocketAsyncEventArg.BytesTransferred );
			}

			_PostRecv();
		}

		public override bool Send( byte[] pData, int nLen )
		{
			if ( pData == null || nLen == 0 )
			{
				return false;
			}

			// Once a graceful close has started, no more data is accepted, so the buffer can only
			// drain.
			if ( m_pCloseTcpLinkTimer != null )
			{
				return false;
			}

			bool bOk = m_oSendBuf.Write( pData, nLen );
			if ( !bOk )
			{
				return false;
			}

			// Before the connect completes the data just waits in the pipe; _OnConnect flushes it
			// with _PostSend.
			if ( m_bConnected )
			{
				_PostSend();
			}

			return true;
		}

		void _OnSend()
		{
			if ( m_stSendSocketAsyncEventArg == null )
			{
				return;
			}

			// Interrupted is tolerated; any other failure reports the close and shuts the socket.
			if ( m_stSendSocketAsyncEventArg.SocketError != System.Net.Sockets.SocketError.Success
				 && m_stSendSocketAsyncEventArg.SocketError != System.Net.Sockets.SocketError.Interrupted )
			{
				m_pTcpProcessor.OnClose( m_dwTcpLinkID );
				_Dispose();

				return;
			}

			// Only the bytes the socket reports as sent are discarded. For example, if a
			// 10000-byte block was posted and 6000 went out, the other 4000 stay at the head of
			// the pipe and are posted again below.
			if ( m_stSendSocketAsyncEventArg.SocketError == System.Net.Sockets.SocketError.Success
				 && m_stSendSocketAsyncEventArg.BytesTransferred > 0 )
			{
				m_pReadSendBufLock.Lock();
				m_oSendBuf.Discard( m_stSendSocketAsyncEventArg.BytesTransferred );
				m_bSending = false;
				m_pReadSendBufLock.UnLock();
			}
			else
			{
				m_pReadSendBufLock.Lock();
				m_bSending = false;
				m_pReadSendBufLock.UnLock();
			}

			// m_bSending was cleared above, so _PostSend may start the next send for whatever
			// remains.
			if ( m_oSendBuf.TryFirstSerialRead().Count > 0 )
			{
				_PostSend();
			}
		}

		bool _Close()
		{
			// No OnClose is raised here; the callers that need it (_OnReceive, _OnSend,
			// _OnConnect) report to the processor themselves, and a failing Close is ignored so
			// m_oSocket is still nulled.
			m_pSocketLock.Lock();
			if ( m_oSocket != null )
			{
				try
				{
					m_oSocket.Close();
				}
				catch ( System.Exception )
				{
				}
				m_oSocket = null;
			}
			m_pSocketLock.UnLock();

			return true;
		}

		void _OnConnect()
		{
			if ( m_stConnectSocketAsyncEventArg.SocketError == System.Net.Sockets.SocketError.Success )
			{
				m_pTcpProcessor.OnConnect( m_dwTcpLinkID );

				// m_bConnected is set before posting so Send calls from now on flush immediately,
				// and _PostSend pushes anything queued while connecting.
				m_bConnected = true;
				_PostRecv();
				_PostSend();
			}
			else
			{
				// A failed connect is reported as a close of the link.
				m_pTcpProcessor.OnClose( m_dwTcpLinkID );
				_Dispose();
			}
		}
	}


	/// <summary>
	/// Non-blocking linker with no threads of its own: connect detection, sending and receiving all
	/// happen inside ProcessMsg or Send on the caller's thread.
	/// </summary>
	internal class CPollTcpLinker : CTcpLinker
	{
		private System.Net.Sockets.Socket m_oSocket;
		private bool m_bConnected;
		private CSafeMemPipe m_oSendBuf;
		private byte[] m_pRecvBuf;
		private CTcpProcessor m_pTcpProcessor;
		/// <summary>
		/// Set once _Close has reported the close, so the processor's OnClose is raised at most
		/// once per linker whichever path reaches _Close.
		/// </summary>
		private bool m_bHasOnClose;

		public override bool Init( CTcpProcessor pTcpProcessor, uint dwTcpLinkID, System.Net.IPAddress dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut )
		{
			try
			{
				m_pCloseTcpLinkTimer = null;
				m_oRemotePoint = new System.Net.IPEndPoint( dwRemoteIP, wRemotePort );
				m_oSocket = new System.Net.Sockets.Socket( m_oRemotePoint.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp );
				m_oSocket.ReceiveBufferSize = CTcpProcessor.SOCKET_RECV_BUF_SIZE;
				m_oSocket.SendBufferSize = CTcpProcessor.SOCKET_SEND_BUF_SIZE;
				m_bConnected = false;
				m_oSocket.NoDelay = true;
				m_oSocket.Blocking = false;

				m_oSendBuf = new CSafeMemPipe();
				m_oSendBuf.Init( (int)ConfigDefine.MIN_SEND_BUF_SIZE, (int)ConfigDefine.MAX_SEND_BUF_SIZE, false );
				m_pTcpProcessor = pTcpProcessor;
				m_pRecvBuf = new byte[ConfigDefine.RECV_BUF_SIZE];
				m_dwTcpLinkID = dwTcpLinkID;

				m_pConnectTimer = null;
				if ( dwMsecTimerOut != uint.MaxValue )
				{
					m_pConnectTimer = new CConnectTimer( m_pTcpProcessor, m_dwTcpLinkID );
					m_pTcpProcessor.GetTimerMgr().SetTimer( m_pConnectTimer, "connect timer", dwMsecTimerOut, 1, 0 );
				}

				// On a non-blocking socket Connect usually cannot finish at once and throws; that
				// exception is swallowed and ProcessMsg learns the outcome by polling for
				// writability.
				try
				{
					m_oSocket.Connect( dwRemoteIP, wRemotePort );
				}
				catch ( System.Exception )
				{
				}
			}
			catch ( System.Exception )
			{
				return false;
			}

			return true;
		}

		public override int SendBufRemain()
		{
			return m_oSendBuf.Size();
		}

		public override void UnInit()
		{
			m_pTcpProcessor.GetTimerMgr().KillTimer( m_pCloseTcpLinkTimer );
			m_pTcpProcessor.GetTimerMgr().KillTimer( m_pConnectTimer );
			m_pConnectTimer = null;

			_Close();
		}

		public override void ProcessMsg()
		{
			if ( m_oSocket == null )
			{
				return;
			}

			try
			{
				// Write readiness is polled while the connect is pending or when data is queued;
				// with nothing to send after connecting the poll is skipped.
				if ( !m_bConnected || m_oSendBuf.Size() > 0 )
				{
					if ( m_oSocket.Poll( 0, System.Net.Sockets.SelectMode.SelectWrite ) )
					{
						if ( !m_bConnected )
						{
							// A refused connect polls writable too; it also shows in the error
							// set, and then the link closes instead of connecting.
							if ( m_oSocket.Poll( 0, System.Net.Sockets.SelectMode.SelectError ) )
							{
								_Dispose();
								return;
							}
							_OnConnect();
						}

						// After _OnConnect sets m_bConnected, _OnSend flushes data queued during
						// the connect in the same pass.
						_OnSend();
					}
				}

				if ( m_bConnected )
				{
					// Readability also covers a peer close, which _OnRecv then sees as a
					// zero-length read.
					if ( m_oSocket.Poll( 0, System.Net.Sockets.SelectMode.SelectRead ) )
					{
						_OnRecv();
					}
				}
			}
			catch ( System.Exception )
			{
			}
		}

		void _OnRecv()
		{
			if ( m_oSocket == null )
			{
				return;
			}

			try
			{
				System.Net.Sockets.SocketError eError;
				// At most one buffer's worth is read per ProcessMsg call; further waiting data is
				// read on the next call.
				int nReadLen = m_oSocket.Receive( m_pRecvBuf, 0, m_pRecvBuf.Length, System.Net.Sockets.SocketFlags.None, out eError );
				// A zero-length read closes the link; a negative result with Interrupted or
				// WouldBlock just returns and is retried on the next poll, and any other error
				// closes.
				if ( nReadLen <= 0 )
				{
					if ( nReadLen != 0 )
					{
						switch ( eError )
						{
							case System.Net.Sockets.SocketError.Interrupted:
							case System.Net.Sockets.SocketError.WouldBlock:
								return;
						}
					}

					_Dispose();

					return;
				}

				// The processor copies the bytes into an event, so m_pRecvBuf can be reused by the
				// next read.
				m_pTcpProcessor.OnRecv( m_dwTcpLinkID, m_pRecvBuf, nReadLen );
			}
			catch ( System.Net.Sockets.SocketException oExcept )
			{
				// Exceptions follow the same rule as error codes: Interrupted and WouldBlock are
				// retried later, anything else closes the link.
				if ( oExcept.SocketErrorCode != System.Net.Sockets.SocketError.Interrupted && oExcept.SocketErrorCode != System.Net.Sockets.SocketError.WouldBlock )
				{
					_Dispose();

					return;
				}
			}
		}

		void _Dispose()
		{
			_Close();
		}

		public override bool Send( byte[] pData, int nLen )
		{
			if ( pData == null || nLen == 0 )
			{
				return false;
			}

			if ( m_pCloseTcpLinkTimer != null )
			{
				return false;
			}

			bool bOk = m_oSendBuf.Write( pData, nLen );
			if ( !bOk )
			{
				return false;
			}

			// Sending is tried at once; if the link is not yet connected or the socket takes only
			// part, the rest stays queued for the writable poll in ProcessMsg.
			_OnSend();

			return true;
		}

		void _OnSend()
		{
			if ( !m_bConnected )
			{
				return;
			}

			if ( m_oSocket == null )
			{
				return;
			}

			try
			{
				if ( m_oSendBuf.Size() > 0 )
				{
					System.Net.Sockets.SocketError eError;
					// Only the first contiguous block is sent per call; anything after it waits
					// for the next call.
					System.ArraySegment<byte> oSegment = m_oSendBuf.TryFirstSerialRead();
					if ( oSegment.Count == 0 || oSegment.Array == null )
					{
						return;
					}

					int nSendLen = m_oSocket.Send( oSegment.Array, oSegment.Offset, oSegment.Count, System.Net.Sockets.SocketFlags.None, out eError );
					if ( nSendLen < 0 )
					{
						switch ( eError )
						{
							case System.Net.Sockets.SocketError.Interrupted:
								break;
							case System.Net.Sockets.SocketError.WouldBlock:
								break;
							default:
								_Dispose();
								break;
						}

						return;
					}

					// Only the accepted bytes are removed, so a partial send leaves the remainder
					// at the head of the pipe.
					m_oSendBuf.Discard( nSendLen );
				}
			}
			catch ( System.Net.Sockets.SocketException oExcept )
			{
				if ( oExcept.SocketErrorCode != System.Net.Sockets.SocketError.Interrupted && oExcept.SocketErrorCode != System.Net.Sockets.SocketError.WouldBlock )
				{
					_Dispose();
				}
			}
		}

		bool _Close()
		{
			if ( m_oSocket != null )
			{
				try
				{
					// Shutdown runs before Close, and exceptions from either are ignored so the
					// socket is still dropped when, for example, it never connected.
					m_oSocket.Shutdown( System.Net.Sockets.SocketShutdown.Both );
					m_oSocket.Close();
				}
				catch ( System.Exception )
				{
				}
				m_oSocket = null;
			}

			if ( !m_bHasOnClose )
			{
				m_pTcpProcessor.OnClose( m_dwTcpLinkID );
				m_bHasOnClose = true;
			}

			return true;
		}

		void _OnConnect()
		{
			// The processor only enqueues a connect event here; the callback reaches the user
			// later in ProcessMessage.
			m_pTcpProcessor.OnConnect( m_dwTcpLinkID );
			m_bConnected = true;
		}
	}

	/// <summary>
	/// Pooled event record passed from linkers to ProcessMessage. For receive events m_RecvBuf is
	/// kept across reuse, with m_dwRecvSize its capacity and m_dwRecvUsed the number of valid
	/// bytes.
	/// </summary>
	internal class CTcpEvent
	{
		public ETcpEventType m_eTcpEventType;
		public uint m_dwTcpLinkID;
		public byte[] m_RecvBuf;
		public uint m_dwRecvSize;
		public uint m_dwRecvUsed;
	}
}
