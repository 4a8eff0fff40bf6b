/*
 * A ring buffer like CCircularQueue, except that Push grows the array on demand up to a maximum
 * count. When the current array is full, Push doubles it, capped at m_nMaxSize, and copies the
 * items to the front in order. Push refuses only when m_nMaxSize items are held. Init does nothing
 * when dwSize exceeds dwMaxSize, which leaves no storage.
 */
namespace OBBENOR
{
	public class CVariableCircularQueue<T>
	{
		public CVariableCircularQueue()
		{
			m_pQueue = null;
		}
		public CVariableCircularQueue(uint dwSize, uint dwMaxSize)
		{
			Init(dwSize, dwMaxSize);
		}
		~CVariableCircularQueue()
		{
			UnInit();
		}
		public void Init(uint dwSize, uint dwMaxSize)
		{
			UnInit();
			if (dwSize > dwMaxSize)
			{
				return;
			}
			m_pQueue = new T[dwSize + 1];
			m_nLength = (int)dwSize + 1;
			m_nMaxSize = (int)dwMaxSize;
		}
		public void UnInit()
		{
			m_pQueue = null;
			m_nHead = 0;
			m_nTail = 0;
			m_nLength = 0;
		}
		public bool Push(T val)
		{
			if (Full())
			{
				return false;
			}
			if (_CurFull())
			{
				int size = Size();
				// Doubles from the current count, starting at 1 for an empty queue. With dwSize 3
				// and a maximum of 10, capacities go 3, 6, 10.
				int newSize = size > 0 ? 2 * size : 1;
				if (newSize > m_nMaxSize)
				{
					newSize = m_nMaxSize;
				}
				var pNewQueue = new T[newSize + 1];
				int nNewLen = newSize + 1;
				// The loop reads through this[i] while head and length still describe the old
				// array, so items land at 0..size-1 in queue order. Head, tail and length are
				// reset only afterwards.
				for (int i = 0; i < Size(); ++i)
				{
					pNewQueue[i] = this[i];
				}
				m_nLength = nNewLen;
				m_nHead = 0;
				m_nTail = size;
				m_pQueue = null;
				m_pQueue = pNewQueue;
			}
			m_pQueue[m_nTail] = val;
			m_nTail = (m_nTail + 1) % m_nLength;
			return true;
		}

		public T this[int nIndex]
		{
			get
			{
				if (nIndex >= Size() || nIndex < 0)
				{
					return default(T);
				}
				int index = Index2Pos(nIndex);
				return m_pQueue[index];
			}
			set
			{
				if (nIndex >= Size() || nIndex < 0)
				{
					return;
				}
				int index = Index2Pos(nIndex);
				m_pQueue[index] = value;
			}
		}

		public bool Pop()
		{
			if (Empty())
			{
				return false;
			}
			m_nHead = (m_nHead + 1) % m_nLength;
			return true;
		}

		public int Index2Pos(int nIndex)
		{
			if (nIndex >= Size() || nIndex < 0)
			{
				return -1;
			}
			return (m_nHead + nIndex) % m_nLength;
		}


		public T Front
		{
			get
			{
				return m_pQueue[m_nHead];
			}
			set
			{
				m_pQueue[m_nHead] = value;
			}
		}

		public int Size()
		{
			return (m_nTail - m_nHead + m_nLength) % m_nLength;
		}

		public int MaxSize()
		{
			return m_nMaxSize;
		}

		public bool Empty()
		{
			return m_nTail == m_nHead;
		}

		public bool Full()
		{
			// Full compares against the growth limit m_nMaxSize. _CurFull compares against the
			// current array and only triggers growth inside Push.
			return Size() == m_nMaxSize;
		}
		private bool _CurFull()
		{
			return Size() == m_nLength - 1;
		}

		private T[] m_pQueue;

		private int m_nHead;

		private int m_nTail;

		private int m_nLength;

		int m_nMaxSize;
	}
}
