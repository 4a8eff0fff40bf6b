/*
 * An unbounded-in-count byte FIFO built as a linked list of fixed-size CMemPipe blocks. Writes go
 * to the last block, and a write that does not fit fills that block and spills the remainder into
 * a new, larger block appended to the list. Reads and discards consume from the first block onward
 * and drop blocks as they empty, keeping one block so writes always have a target. m_nCurSize
 * tracks the total bytes held, and one optional CThreadLock guards every public call.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
	public class CSafeMemPipe
	{
		public CSafeMemPipe()
		{
			m_pLock = null;
			m_nMaxSize = 0;
		}
		public bool Init(int nSize, int nMaxSize, bool bLock)
		{
			UnInit();
			CMemPipe oMemPipe = new CMemPipe();
			// The first block is created with a maximum equal to its size, so it never regrows.
			// Growth happens only by appending blocks.
			if (!oMemPipe.Init(nSize, nSize, false))
			{
				return false;
			}
			m_oListMemPipe.AddLast(oMemPipe);
			if (bLock != false)
			{
				m_pLock = new CThreadLock();
			}
			m_nCurSize = 0;
			m_nMaxSize = nMaxSize;
			return true;
		}
		public void UnInit()
		{
			m_oListMemPipe.Clear();
			m_pLock = null;
			m_nCurSize = 0;
		}
		public bool Write(byte[] pvData, int nLen)
		{
			if (nLen <= 0)
			{
				return false;
			}
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			var bResult = _Write(pvData, nLen);
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return bResult;
		}

		public bool Read(byte[] pvBuf, int nLen)
		{
			if (nLen <= 0)
			{
				return false;
			}
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			var bResult = _Read(pvBuf, nLen);
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return bResult;
		}
		/// <summary>
		/// 将仅读取的数据跳过
		/// </summary>
		/// <param name="nLen"></param>
		/// <returns></returns>
		public bool Discard(int nLen)
		{
			if (nLen < 0)
			{
				return false;
			}
			if (nLen == 0)
			{
				return true;
			}
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			var bResult = _Discard(nLen);
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return bResult;
		}

		/// <summary>
		/// 尝试一次性读取所有数据
		/// </summary>
		/// <returns></returns>
		public ArraySegment<byte> TryFirstSerialRead()
		{
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			var segment = _TryFirstSerialRead();
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return segment;
		}

		public int Size()
		{
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			var nResult = _Size();
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return nResult;
		}

		public bool Empty()
		{
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			var nResult = _Empty();
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return nResult;
		}
		private bool _Write(byte[] pvData, int nLen)
		{
			if (nLen <= 0)
			{
				return false;
			}
			if (m_oListMemPipe.Count == 0)
			{
				return false;
			}
			CMemPipe oMemPipe = m_oListMemPipe.Last.Value;
			//单次数据过大，队列满
			if (nLen > m_nMaxSize || (oMemPipe.Capacity() >= m_nMaxSize && oMemPipe.Capacity() - oMemPipe.Size() < nLen))
			{
				return false;
			}
			// When the last block lacks room, its free space is filled first and the rest goes to
			// a new block. Example: a 16-byte block holding 10 bytes with nLen 30 takes 6 bytes,
			// leaving 24 for a new block of 2*16 = 32, which is then capped at m_nMaxSize.
			if (!oMemPipe.Write(pvData, nLen))
			{
				//申请新的
				int nCurLen = oMemPipe.Capacity() - oMemPipe.Size();
				int nLeft = nLen - nCurLen;
				oMemPipe.Write(pvData, nCurLen);
				int nNewQueueLen = 2 * oMemPipe.Capacity();
				while (nLeft > nNewQueueLen)
				{
					nNewQueueLen = 2 * nNewQueueLen;
					nNewQueueLen = (int)CMemPipe._FrobSize((uint)nNewQueueLen);
				}
				if (nNewQueueLen > m_nMaxSize)
				{
					nNewQueueLen = m_nMaxSize;
				}
				CMemPipe oNewMemPipe = new CMemPipe();
				oNewMemPipe.Init(nNewQueueLen, nNewQueueLen, false);
				// Continues from offset nCurLen in pvData, so the two blocks together hold the
				// data in order.
				oNewMemPipe.Write(pvData, nCurLen, nLeft);
				m_oListMemPipe.AddLast(oNewMemPipe);
			}
			m_nCurSize += nLen;
			return true;
		}

		private bool _Read(byte[] pvBuf, int nLen)
		{
			if (nLen <= 0)
			{
				return false;
			}
			if (_Size() < nLen)
			{
				return false;
			}
			int nLeft = 0;
			{
				LinkedListNode<CMemPipe> pListNode = m_oListMemPipe.First;
				LinkedListNode<CMemPipe> pNextListNode = null;
				// Drains blocks front to back until nLen bytes are copied. An emptied block is
				// removed unless the whole pipe is now empty, which keeps the last block in the
				// list for future writes.
				while (nLeft < nLen && pListNode != null)
				{
					pNextListNode = pListNode.Next;
					CMemPipe oRef = pListNode.Value;
					if (oRef.Size() >= nLen - nLeft)
					{
						oRef.Read(pvBuf, nLeft, nLen - nLeft);
						nLeft = nLen;
					}
					else
					{
						int nSize = (int)oRef.Size();
						oRef.Read(pvBuf, nLeft, nSize);
						nLeft += nSize;
					}
					if (!_Empty() && oRef.Empty())
					{
						m_oListMemPipe.Remove(pListNode);
					}
					pListNode = pNextListNode;
				}
			}
			m_nCurSize -= nLen;
			return true;
		}

		private bool _Discard(int nLen) 
		{
			if (nLen <= 0)
			{
				return false;
			}
			if (_Size() < nLen)
			{
				return false;
			}
			int nLeft = 0;
			{
				LinkedListNode<CMemPipe> pListNode = m_oListMemPipe.First;
				LinkedListNode<CMemPipe> pNextListNode = null;
				while (nLeft < nLen && pListNode != null)
				{
					pNextListNode = pListNode.Next;
					CMemPipe oRef = pListNode.Value;
					if (oRef.Size() >= nLen - nLeft)
					{
						oRef.Discard(nLen - nLeft);
						nLeft = nLen;
					}
					else
					{
						int nSize = (int)oRef.Size();
						oRef.Discard(nSize);
						nLeft += nSize;
					}
					if (!_Empty() && oRef.Empty())
					{
						m_oListMemPipe.Remove(pListNode);
					}
					pListNode = pNextListNode;
				}
			}
			m_nCurSize -= nLen;
			return true;
		}
		/// <summary>
		/// Views only the first block's first contiguous run. Consuming everything means repeating
		/// TryFirstSerialRead followed by Discard.
		/// </summary>
		private ArraySegment<byte> _TryFirstSerialRead()
		{
			if (m_oListMemPipe.Count == 0)
			{
				return new ArraySegment<byte>(new byte[0], 0, 0);
			}
			return m_oListMemPipe.First.Value.TryFirstSerialRead();
		}

		/// <summary>
		/// Returns the running counter kept by writes, reads and discards, without summing the
		/// blocks.
		/// </summary>
		private int _Size()
		{
			return m_nCurSize;
		}
		private bool _Empty()
		{
			if (m_oListMemPipe.Count == 0)
			{
				return true;
			}
			CMemPipe oRef = m_oListMemPipe.First.Value;
			if (m_oListMemPipe.Count == 1 && oRef.Size() == 0)
			{
				return true;
			}
			return false;
		}

		//当前长度
		private int m_nCurSize;
		/// <summary>
		/// Per-write and per-block capacity limit, set by Init.
		/// </summary>
		private int m_nMaxSize;
		private LinkedList<CMemPipe> m_oListMemPipe = new LinkedList<CMemPipe>();
		private CThreadLock m_pLock;
	}
}
