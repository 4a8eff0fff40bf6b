using System;

namespace OBBENOR
{
    /// <summary>
    /// Octets class implement
    /// 包含二进制数据以及相关的处理函数
    /// 非copy-on-write实现
    /// 数据之间除了swap操作外都是copy
    /// </summary>
    public class COctets
    {
        /// <summary>
        /// 二进制数据
        /// </summary>
        private byte[] m_pData;
        /// <summary>
        /// 容量
        /// </summary>
        private uint m_dwCapacity = 0;
        /// <summary>
        /// 大小
        /// </summary>
        private uint m_dwSize = 0;

        /// <summary>
        /// COctets 构造函数
        /// </summary>
        public COctets()
        {
            _Init();
        }

        /// <summary>
        /// COctets 构造函数，从字节数组(byte[])构造
        /// </summary>
        /// <param name="pBeg">二进制数组指针</param>
        public COctets(byte[] pBeg)
        {
            _Init();
            Assign(pBeg, (uint)pBeg.Length);
        }

        /// <summary>
        /// COctets 构造函数，从字节数组(byte[])构造，长度为dwLen
        /// </summary>
        /// <param name="pBeg">二进制数组指针</param>
        /// <param name="dwLen">数据长度</param>
        public COctets(byte[] pBeg, uint dwLen)
        {
            _Init();
            Assign(pBeg, dwLen);
        }

        /// <summary>
        /// 拷贝构造函数，从COctets构造
        /// </summary>
        /// <param name="roOctets">输入的COctets对象</param>
        public COctets(COctets roOctets)
        {
            _Init();
            // Clear is redundant after _Init but harmless; capacity is reserved first so the copy
            // below never reallocates.
            Clear();
            Reserve(roOctets.Capacity());
            // Data() is null when the source is empty; Insert treats a null array as success, so
            // copying an empty COctets yields an empty one.
            PushBack(roOctets.Data(), roOctets.Size());
        }

        /// <summary>
        /// 获得二进制数据
        /// </summary>
        /// <returns>二进制数据</returns>
        public byte[] Data()
        {
            return Begin();
        }

        /// <summary>
        /// 保留新容量
        /// </summary>
        /// <param name="dwSize">容量</param>
        public void Reserve(uint dwSize)
        {
            // Never shrinks; a request at or below current capacity leaves the buffer untouched.
            if (dwSize <= m_dwCapacity)
                return;
            // Rounds up to a power of two starting at 16, e.g. a request of 100 gives 128, so
            // repeated appends grow geometrically.
            dwSize = _FrobSize(dwSize);
            byte[] pData = new byte[dwSize];
            // Only the first m_dwSize bytes are carried over; bytes past size in the old buffer
            // are dropped.
            if (m_dwSize > 0)
                Array.Copy(m_pData, 0, pData, 0, m_dwSize);
            m_dwCapacity = dwSize;
            m_pData = pData;
        }

        /// <summary>
        /// 将输入数据赋值到缓冲区，若缓冲区中有数据，则清空
        /// </summary>
        /// <param name="pBeg">二进制数组指针</param>
        /// <param name="dwLen">长度</param>
        public void Assign(byte[] pBeg, int dwLen)
        {
            Assign(pBeg, (uint)dwLen);
        }

        /// <summary>
        /// 将输入数据赋值到缓冲区，若缓冲区中有数据，则清空
        /// </summary>
        /// <param name="pBeg">二进制数组指针</param>
        /// <param name="dwLen">长度</param>
        public void Assign(byte[] pBeg, uint dwLen)
        {
            // Size is reset before inserting at 0, so old contents are replaced rather than
            // shifted.
            Clear();
            Insert(0, pBeg, dwLen);
        }

        /// <summary>
        /// 拷贝输入数据到指定位置，并更新容量
        /// </summary>
        /// <param name="dwPos">缓冲区拷贝地址</param>
        /// <param name="pBeg">输入数据数组指针</param>
        /// <param name="dwLen">拷贝长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool Copy(uint dwPos, byte[] pBeg, uint dwLen)
        {
            // The bound is checked against the size before Clear. Reserve runs while the size
            // still counts the old bytes, so a reallocation carries them over; Clear then sets size
            // to zero, so afterwards the buffer holds dwPos + dwLen bytes whose first dwPos bytes
            // are the old ones.
            if (dwPos > m_dwSize)
                return false;
            Reserve(dwPos + dwLen);
            Clear();
            Array.Copy(pBeg, 0, m_pData, dwPos, dwLen);
            if (dwPos + dwLen > m_dwSize)
                m_dwSize = dwPos + dwLen;
            return true;
        }

        /// <summary>
        /// 设置其中dwPos后的值，如果越界返回失败。
        /// </summary>
        public bool Set(uint dwPos, byte[] pBeg, uint dwLen)
        {
            // Set only overwrites bytes inside the current size; it never grows the buffer.
            if (dwPos >= m_dwSize) return false;
            if (dwPos + dwLen > m_dwSize) return false;
            Array.Copy(pBeg, 0, m_pData, dwPos, dwLen);
            return true;
        }
        
        /// <summary>
        /// 交换所有成员
        /// </summary>
        /// <param name="roOctets">输入的COctets对象</param>
        public void Swap(COctets roOctets)
        {
            // Swaps the array reference, capacity and size; no bytes are copied.
            byte[] T;
            uint dwTemp;
            T = m_pData;
            m_pData = roOctets.m_pData;
            roOctets.m_pData = T;
            dwTemp = m_dwCapacity;
            m_dwCapacity = roOctets.m_dwCapacity;
            roOctets.m_dwCapacity = dwTemp;
            dwTemp = m_dwSize;
            m_dwSize = roOctets.m_dwSize;
            roOctets.m_dwSize = dwTemp;
        }

        /// <summary>
        /// 获得数据数组(byte[])
        /// </summary>
        /// <returns>数据数组(byte[])</returns>
        public byte[] Begin()
        {
            // Returns null for an empty buffer even if an array is allocated, so callers must
            // check Size before indexing.
            if (m_pData == null || m_dwSize == 0)
                return null;
            return m_pData;
        }

        /// <summary>
        /// 获得数据空间大小
        /// </summary>
        /// <returns>数据空间大小</returns>
        public uint Size()
        {
            return m_dwSize;
        }

        /// <summary>
        /// 获得容量
        /// </summary>
        /// <returns>容量</returns>
        public uint Capacity()
        {
            return m_dwCapacity;
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            m_dwSize = 0;
        }

        /// <summary>
        /// 从尾部弹出Len长度的数据
        /// </summary>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；fale：失败</returns>
        public bool PopBack(uint dwLen)
        {
            if (Size() < dwLen)
                return false;
            // Removing the tail needs no move because the copy length below is zero.
            Erase(Size() - dwLen, dwLen);
            return true;
        }

        /// <summary>
        /// 擦除，从dwPos开始，dwLen长度的数据都会被擦除
        /// </summary>
        /// <param name="dwPos">开始位置</param>
        /// <param name="dwLen">长度</param>
        /// <returns>true：成功；false：失败(dwPos越界，或dwPos+dwLen越界)</returns>
        public bool Erase(uint dwPos, uint dwLen)
        {
            // A position equal to size fails even when dwLen is zero.
            if (dwPos >= m_dwSize)
                return false;
            if (dwPos + dwLen > m_dwSize)
                return false;
            if (dwLen == 0)
                return true;
            // Shifts the tail left over the erased range; capacity is unchanged.
            Array.Copy(m_pData, dwPos + dwLen, m_pData, dwPos, 
                m_dwSize - (dwPos + dwLen));
            m_dwSize -= dwLen;
            return true;
        }

        /// <summary>
        /// 往尾部推数据
        /// </summary>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <returns>true：成功；false：失败</returns>
        public bool PushBack(byte[] pBeg)
        {
            if(pBeg == null)
                return false;
            return Insert(Size(), pBeg, (uint)pBeg.Length);
        }

        /// <summary>
        /// 往尾部推数据
        /// </summary>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool PushBack(byte[] pBeg, uint dwLen)
        {
            return Insert(Size(), pBeg, dwLen);
        }

        /// <summary>
        /// 往尾部推数据
        /// </summary>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool PushBack(byte[] pBeg, uint dwBeginIndex, uint dwLen)
        {
            return Insert(Size(), pBeg, dwBeginIndex, dwLen);
        }

        /// <summary>
        /// 插入指定长度的数据
        /// </summary>
        /// <param name="dwPos">插入点位置</param>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <returns>true：成功；false：失败</returns>
        public bool Insert(uint dwPos, byte[] pBeg)
        {
            if (pBeg == null)
                return false;
            return Insert(dwPos, pBeg, (uint)pBeg.Length);
        }

        /// <summary>
        /// 插入指定长度的数据
        /// </summary>
        /// <param name="dwPos">插入点位置</param>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool Insert(uint dwPos, byte[] pBeg, int dwLen)
        {
            return Insert(dwPos, pBeg, (uint)dwLen);
        }

        /// <summary>
        /// 将输入的固定长度的数组插入到指定的位置
        /// 能自动扩大缓冲区
        /// </summary>
        /// <param name="dwPos">插入点位置</param>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <param name="dwBegIndex">插入区间起点</param>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool Insert(uint dwPos, byte[] pBeg, uint dwBegIndex, uint dwLen)
        {
            // dwPos may equal size, which appends.
            if (dwPos > m_dwSize)
                return false;
            // A null source counts as a successful empty insert.
            if (pBeg == null)
                return true;
            // Reads past the end of the source are refused rather than partly copied.
            if (dwBegIndex + dwLen > pBeg.Length)
                return false;
            if (dwLen == 0)
                return true;
            // Reserve comes before the shift because it may replace m_pData.
            Reserve(m_dwSize + dwLen);
            if (dwPos < m_dwSize)
                Array.Copy(m_pData, dwPos, m_pData, dwPos + dwLen, m_dwSize - dwPos);
            Array.Copy(pBeg, dwBegIndex, m_pData, dwPos, dwLen);
            m_dwSize += dwLen;
            return true;
        }

        /// <summary>
        /// 将输入的固定长度的数组插入到指定的位置
        /// 能自动扩大缓冲区
        /// </summary>
        /// <param name="dwPos">插入点位置</param>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool Insert(uint dwPos, byte[] pBeg, uint dwLen)
        {
            return Insert(dwPos, pBeg, 0, dwLen);
        }

        /// <summary>
        /// 修改大小
        /// </summary>
        /// <param name="dwSize">指定大小</param>
        public void Resize(uint dwSize)
        {
            // Growing exposes whatever bytes the array already held past the old size; shrinking
            // just lowers size.
            Reserve(dwSize);
            m_dwSize = dwSize;
        }

        /// <summary>
        /// 初始化，将所有成员赋值为对应的初始值
        /// </summary>
        private void _Init()
        {
            m_pData = null;
            m_dwCapacity = 0;
            m_dwSize = 0;
        }

        /// <summary>
        /// 获得容量，为2的指数级别
        /// </summary>
        /// <param name="dwSize">数据长度</param>
        /// <returns>容量</returns>
        private uint _FrobSize(uint dwSize)
        {
            // 16 is the smallest capacity ever allocated.
            uint dwFrobSize = 16;
            while (dwSize > dwFrobSize)
                dwFrobSize <<= 1;
            return dwFrobSize;
        } 
    }
}
