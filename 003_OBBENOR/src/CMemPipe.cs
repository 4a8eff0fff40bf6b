/*
 * A growable byte ring buffer used as a FIFO pipe. Each public method optionally takes a
 * CThreadLock around a private underscore method that does the work. Writes that exceed the
 * current capacity reallocate the buffer, doubling it and rounding to a power of two, up to
 * nMaxSize, and copy the live bytes to the front in order. Reads either copy bytes out, or peek at
 * the first contiguous run with TryFirstSerialRead and then advance with Discard. Init must
 * succeed before any other call.
 */
using System;
using System.Linq;

namespace OBBENOR
{
	public class CMemPipe
	{
		/// <summary>
		/// 大小2的倍数整型
		/// </summary>
		/// <param name="dwSize"></param>
		/// <returns></returns>
		static public uint _FrobSize(uint dwSize)
		{
			// Returns the smallest power of two that is at least dwSize, never below 16: 3 gives
			// 16, 16 gives 16, and 20 gives 32.
			uint val = 16;
			while (dwSize > val)
			{
				val = val << 1;
			}
			return val;
		}
		public CMemPipe()
		{
			m_pQueue = null;
			m_nHead = 0;
			m_nTail = 0;
			m_nLength = 0;
			m_pLock = null;
		}
		/// <summary>
		/// nSize is the starting capacity and nMaxSize the hard limit on stored bytes. bLock makes
		/// every public call serialize on one CThreadLock.
		/// </summary>
		public bool Init(int nSize, int nMaxSize, bool bLock)
		{
			if (nSize <= 0)
			{
				return false;
			}
			if (nSize > nMaxSize)
			{
				return false;
			}
			if (!_Init(nSize))
			{
				return false;
			}
			m_nMaxSize = nMaxSize;
			if (bLock)
			{
				m_pLock = new CThreadLock();
			}
			return true;
		}
		public void UnInit()
		{
			_UnInit();
			if (m_pLock != null)
			{
				m_pLock = null;
			}
		}

		//****************线程安全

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
			var bResult = _Write(pvData, 0, nLen);
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return bResult;
		}

		public bool Write(byte[] pvData, int nBegin, int nLen)
		{
			if (nLen <= 0)
			{
				return false;
			}
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			var bResult = _Write(pvData, nBegin, nLen);
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return bResult;
		}

		public bool Write(byte[] pvData1, int nLen1, byte[] pvData2, int nLen2)
		{
			if (nLen1 <= 0)
			{
				return false;
			}
			if (nLen2 <= 0)
			{
				return false;
			}
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			// _Write fails only in its checks, before it changes any state. So moving the tail
			// back by nLen1, modulo the length, exactly undoes the first write.
			var bResult = _Write(pvData1, 0, nLen1);
			if (bResult)
			{
				bResult = _Write(pvData2, 0, nLen2);
				//仅当都成功才成功
				if (!bResult)
				{
					//失败还原数据
					m_nTail = (m_nLength + m_nTail - nLen1) % m_nLength;
				}
			}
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
			var bResult = _Read(pvBuf, 0, nLen);
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return bResult;
		}

		public bool Read(byte[] pvBuf, int nBegin, int nLen)
		{
			if (nLen <= 0)
			{
				return false;
			}
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			var bResult = _Read(pvBuf, nBegin, nLen);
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
			// A zero length succeeds without taking the lock.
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
			// The segment views the internal array and is not a copy. A later write that grows the
			// buffer replaces that array, and later writes may overwrite the viewed slots.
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

		public int Capacity()
		{
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			var nResult = _Capacity();
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return nResult;
		}

		public int MaxCapacity()
		{
			return m_nMaxSize;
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

		public bool Full()
		{
			if (m_pLock != null)
			{
				m_pLock.Lock();
			}
			var nResult = _Full();
			if (m_pLock != null)
			{
				m_pLock.UnLock();
			}
			return nResult;
		}


		private void _UnInit()
		{
			m_pQueue = null;
			m_pLock = null;
		}
		private bool _Init(int nSize)
		{
			//队列满时前闭后开区间为[0，nSize-1] ，nSize+1为数组长度
			if (nSize <= 0)
			{
				return false;
			}
			// The existing array is reused when its length already matches. Otherwise UnInit drops
			// it, and also drops any lock.
			if ((m_pQueue == null) || (m_nLength != nSize + 1))
			{
				UnInit();
				m_pQueue = new byte[nSize + 1];
			}
			m_nHead = 0;
			m_nTail = 0;
			m_nLength = nSize + 1;
			return true;
		}

		private bool _Write(byte[] pvData, int nBegin, int nLen)
		{
			if (nLen <= 0 || nBegin < 0)
			{
				return false;
			}
			if (nBegin + nLen > pvData.Length)
			{
				return false;
			}
			int nCurSize = _Size();
			// The limit applies to the total bytes held, so a write that would push the size above
			// m_nMaxSize is refused whole.
			if (nCurSize + nLen > m_nMaxSize)
			{
				return false;
			}
			//超过容量时需扩容
			if ((nCurSize + nLen > _Capacity()))
			{
				int nCurCapacity = _Capacity();
				// Example: with capacity 16, 10 bytes held and nLen 30, the new capacity goes 16 →
				// 32 → 64, because 40 > 32. The result is then capped at m_nMaxSize.
				while (nCurSize + nLen > nCurCapacity)
				{
					nCurCapacity = 2 * nCurCapacity;
					nCurCapacity = (int)_FrobSize((uint)nCurCapacity);
				}
				if (nCurCapacity > m_nMaxSize)
				{
					nCurCapacity = m_nMaxSize;
				}
				var pNewQueue = new byte[nCurCapacity + 1];
				// Live data may wrap around the array end. The first call returns head up to the
				// array end or the tail; after discarding it, the second call returns the wrapped
				// part from slot 0. Together they place the bytes at 0..nCurSize-1 in order.
				var segmentRead = _TryFirstSerialRead();
				if (segmentRead.Count > 0)
				{
					Array.Copy(segmentRead.Array, segmentRead.Offset, pNewQueue, 0, segmentRead.Count);
					_Discard(segmentRead.Count);
				}
				var secondSegmentRead = _TryFirstSerialRead();
				if (secondSegmentRead.Count > 0)
				{
					Array.Copy(secondSegmentRead.Array, secondSegmentRead.Offset, pNewQueue, segmentRead.Count, secondSegmentRead.Count);
					_Discard(secondSegmentRead.Count);
				}
				m_pQueue = null;
				m_pQueue = pNewQueue;
				m_nHead = 0;
				m_nTail = nCurSize;
				m_nLength = nCurCapacity + 1;
			}
			// The write is contiguous when it ends before the array end. With length 17, tail 14
			// and nLen 5, 14+4 ≥ 17, so 3 bytes go to slots 14..16 and 2 bytes go to slots 0..1.
			if (m_nTail + nLen - 1 < m_nLength)
			{
				Array.Copy(pvData, nBegin, m_pQueue, m_nTail, nLen);
			}
			else
			{
				int val = m_nLength - m_nTail;
				Array.Copy(pvData, nBegin, m_pQueue, m_nTail, val);
				Array.Copy(pvData, nBegin + val, m_pQueue, 0, nLen - val);
			}
			m_nTail = (m_nTail + nLen) % m_nLength;
			return true;
		}
		private bool _Read(byte[] pvBuf, int nBegin, int nLen)
		{
			if (nLen <= 0 || nBegin < 0)
			{
				return false;
			}
			if (nBegin + nLen > pvBuf.Length)
			{
				return false;
			}
			if (_Size() < nLen)
			{
				return false;
			}
			// The read mirrors the write split: one copy when the bytes end before the array end,
			// otherwise the tail of the array followed by its start.
			if (m_nHead + nLen - 1 < m_nLength)
			{
				Array.Copy(m_pQueue, m_nHead, pvBuf, nBegin, nLen);
			}
			else
			{
				int val = m_nLength - m_nHead;
				Array.Copy(m_pQueue, m_nHead, pvBuf, nBegin, val);
				Array.Copy(m_pQueue, 0, pvBuf, nBegin + val, nLen - val);
			}
			m_nHead = (m_nHead + nLen) % m_nLength;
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
			m_nHead = (m_nHead + nLen) % m_nLength;
			return true;
		}
		private ArraySegment<byte> _TryFirstSerialRead() 
		{
			int nReadLen = 0;
			int nTotalLen = (m_nTail - m_nHead + m_nLength) % m_nLength;
			if (nTotalLen == 0)
			{
				nReadLen = 0;
				return new ArraySegment<byte>(m_pQueue, m_nHead, 0);
			}
			// Only the run up to the array end is returned. A wrapped buffer therefore needs a
			// Discard and a second call to reach the rest.
			if (m_nHead + nTotalLen - 1 < m_nLength)
			{
				nReadLen = nTotalLen;
			}
			else
			{
				nReadLen = m_nLength - m_nHead;
			}
			return new ArraySegment<byte>(m_pQueue, m_nHead, nReadLen);
		}
		private int _Size()
		{
			return (m_nTail - m_nHead + m_nLength) % m_nLength;
		}
		private int _Capacity() 
		{
			return m_nLength - 1;
		}
		private bool _Empty() 
		{
			return m_nTail == m_nHead;
		}
		private bool _Full() 
		{
			return _Size() == m_nLength - 1;
		}
		private byte[] m_pQueue;

		private int m_nHead;

		private int m_nTail;

		//队列数组长度，实际队长短1
		private int m_nLength;

		/// <summary>
		/// The upper bound on bytes held. Growth never allocates more than this plus the spare
		/// slot.
		/// </summary>
		private int m_nMaxSize;

		/// <summary>
		/// Null means no locking; Init creates it only when bLock is true.
		/// </summary>
		private CThreadLock m_pLock;
	}
}
