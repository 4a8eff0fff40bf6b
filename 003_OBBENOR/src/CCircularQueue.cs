/*
 * A fixed-capacity ring buffer. Push writes at the tail and Pop advances the head, and each
 * returns false when the queue is full or empty. The indexer maps a logical position, counted from
 * the head, to an array slot. Init, called directly or through the sized constructor, must run
 * before use, because the default constructor allocates no storage.
 */
namespace OBBENOR
{
	public class CCircularQueue<T>
	{
		public CCircularQueue()
		{
			m_pQueue = null;
		}

		public CCircularQueue(uint dwSize)
		{
			Init(dwSize);
		}

		~CCircularQueue()
		{
			UnInit();
		}

		public void Init(uint dwSize)
		{
			UnInit();
			// One slot always stays unused, so head == tail means empty and Size() == length-1
			// means full. Init(4) allocates 5 slots and holds at most 4 items.
			m_pQueue = new T[dwSize + 1];
			m_nLength = (int)dwSize + 1;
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
			// Example: with length 5, head 3 and nIndex 3, the slot is (3+3)%5 = 1, because the
			// live run wraps past the array end.
			return (m_nHead + nIndex) % m_nLength;
		}
		/// <summary>
		/// pos to index,O(1)
		/// </summary>
		/// <param name="nPos"></param>
		/// <returns></returns>
		public int Pos2Index(int nPos)
		{
			if (nPos >= m_nLength || nPos < 0)
			{
				return -1;
			}
			// Adding m_nLength keeps the difference non-negative. With length 5 and head 3, slot 1
			// gives (1-3+5)%5 = 3, and slots outside the live range yield -1.
			int index = (nPos - m_nHead + m_nLength) % m_nLength;
			if (index >= Size())
			{
				return -1;
			}
			return index;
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
			return m_nLength - 1;
		}

		public bool Empty()
		{
			return m_nTail == m_nHead;
		}

		public bool Full()
		{
			return Size() == m_nLength - 1;
		}
		private T[] m_pQueue;

		private int m_nHead;

		private int m_nTail;

		private int m_nLength;
	}
}
