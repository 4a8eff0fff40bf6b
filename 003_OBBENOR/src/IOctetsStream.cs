/*
 * Serializes values into a growable COctets byte buffer and reads them back through a separate
 * read cursor. Marshal and PushBack append at the end. UnMarshal and PopFront copy bytes starting
 * at m_dwCurReadPos and advance it without removing anything, so one buffer serves both directions
 * and reads only see bytes already appended. Fixed-size integers go out low byte first through a
 * shared scratch array, while unsigned 32-bit counts such as string lengths use a 1-, 2-, 4- or
 * 5-byte compact form. Typed readers throw when data runs out, while raw PopFront and the buffer
 * edits return false.
 */
using System;
using System.Text;

namespace OBBENOR
{
    /// <summary>
    /// IOctetsStream interface
    /// 支持向二进制数据流中添加不同类型数据、取出数据
    /// </summary>
    public abstract class IOctetsStream
    {
        /// <summary>
        /// 缓冲区
        /// </summary>
        private COctets m_oOctets = new COctets();
        /// <summary>
        /// 当前取出点位置
        /// </summary>
        private UInt32 m_dwCurReadPos;
        /// <summary>
        /// 若本机为小端机器，则为true；大端则为false
        /// </summary>
        private bool m_bLitterEndianMachine;

        /// <summary>
        /// 创建同类型的流对象
        /// </summary>
        public abstract IOctetsStream Create();

        /// <summary>
        /// BitConverter.GetBytes()数据缓存
        /// </summary>
        private byte[] sm_Buf = new byte[10];
        /// <summary>
        /// pop_front数据缓存
        /// </summary>
        private byte[] sm_PopFrontBuf = new byte[10];
        /// <summary>
        /// 构造函数，初始化成员变量
        /// </summary>
        public IOctetsStream()
        {
            // The cursor starts at the buffer's beginning; afterwards only Clear and SetCurReadPos
            // can move it back.
            m_dwCurReadPos = 0;
            // Cached once per instance; it decides whether the 2- and 4-byte compact integer forms
            // are byte-swapped on write and on read.
            m_bLitterEndianMachine = _IsLitterEndian();
        }

        /// <summary>
        /// 获得数据(byte[])
        /// </summary>
        /// <returns>数据(byte[])</returns>
        public byte[] Data()
        {
            // Comes from COctets.Begin, so it is null while the stream holds zero bytes, even if
            // capacity was reserved; otherwise it is the whole backing array, whose length is the
            // capacity rather than Size().
            return m_oOctets.Data();
        }

        /// <summary>
        /// 改变容量
        /// </summary>
        /// <param name="dwSize">要改为的容量</param>
        public void Reserve(uint dwSize)
        {
            // Only grows: a request at or below the current capacity does nothing, and a larger
            // one is rounded up to a power of two of at least 16 (e.g. 100 becomes 128), copying
            // the stored bytes over.
            m_oOctets.Reserve(dwSize);
        }

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="pBeg">输入数据数组(byte[])</param>
        /// <param name="dwLen">数据长度</param>
        public void Assign(byte[] pBeg, uint dwLen)
        {
            // Replaces the content with the first dwLen bytes of pBeg but leaves m_dwCurReadPos
            // untouched, so later reads continue from that offset into the new data.
            m_oOctets.Assign(pBeg, dwLen);
        }

        /// <summary>
        /// 拷贝数据
        /// </summary>
        /// <param name="dwPos">拷入缓冲区的位置</param>
        /// <param name="pBeg">输入数据数组(byte[])</param>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool Copy(uint dwPos, byte[] pBeg, uint dwLen)
        {
            // Fails only when dwPos is past the current size; on success the content ends at dwPos
            // + dwLen, so with size 10, Copy(4, src, 2) keeps bytes 0–3, writes 4–5 and drops 6–9.
            return m_oOctets.Copy(dwPos, pBeg, dwLen);
        }

        /// <summary>
        /// 设置其中dwPos后的值，如果越界返回失败。
        /// </summary>
        public bool Set(uint dwPos, sbyte Val)
        {
            // The Set overloads overwrite bytes in place and never grow the buffer. COctets.Set
            // rejects a dwPos at or beyond Size() and any write that would run past it; e.g. with
            // size 4, a uint at position 1 fails because 1 + 4 > 4.
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 1);
        }
        /// <summary>
        /// A bool is stored as a single byte, 1 for true and 0 for false.
        /// </summary>
        public bool Set(uint dwPos, bool Val)
        {
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 1);
        }
        public bool Set(uint dwPos, byte Val)
        {
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 1);
        }
        /// <summary>
        /// Integer overloads write low byte first through the shared sm_Buf, giving the same bytes
        /// that Marshal appends for that type.
        /// </summary>
        public bool Set(uint dwPos, ushort Val)
        {
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 2);
        }
        public bool Set(uint dwPos, short Val)
        {
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 2);
        }
        public bool Set(uint dwPos, uint Val)
        {
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 4);
        }
        public bool Set(uint dwPos, int Val)
        {
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 4);
        }
        public bool Set(uint dwPos, ulong Val)
        {
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 8);
        }
        public bool Set(uint dwPos, long Val)
        {
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 8);
        }
        /// <summary>
        /// Floating-point values go through System.BitConverter, so their byte order is the
        /// machine's, unlike the integer overloads.
        /// </summary>
        public bool Set(uint dwPos, float Val)
        {
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 4);
        }
        public bool Set(uint dwPos, double Val)
        {
            return m_oOctets.Set(dwPos, BitConverter_GetBytes(Val), 8);
        }

        /// <summary>
        /// 获得数据空间大小
        /// </summary>
        /// <returns>数据空间大小</returns>
        public uint Size()
        {
            // Counts every stored byte, including ones already read; subtract GetCurReadPos() to
            // get the unread remainder.
            return m_oOctets.Size();
        }

        /// <summary>
        /// 获得容量
        /// </summary>
        /// <returns>容量</returns>
        public uint Capacity()
        {
            // Zero until the first allocation, then a power of two of at least 16.
            return m_oOctets.Capacity();
        }

        /// <summary>
        /// 清空缓冲区
        /// </summary>
        public void Clear()
        {
            // Resets the cursor as well as the size so the stream can be reused; the capacity and
            // the old array are kept, so refilling needs no reallocation.
            m_dwCurReadPos = 0;
            m_oOctets.Clear();
        }

        /// <summary>
        /// 擦除，从dwPos开始，dwLen长度的数据都会被擦除
        /// </summary>
        /// <param name="dwPos">开始位置</param>
        /// <param name="dwLen">长度</param>
        /// <returns>true：成功；false：失败(dwPos越界，或dwPos+dwLen越界)</returns>
        public bool Erase(uint dwPos, uint dwLen)
        {
            // Shifts the following bytes left but does not adjust m_dwCurReadPos, so erasing bytes
            // before the cursor makes the next read skip data. A zero dwLen still fails when dwPos
            // is not below Size().
            return m_oOctets.Erase(dwPos, dwLen);
        }

        /// <summary>
        /// 往尾部推数据
        /// </summary>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <returns>true：成功；false：失败</returns>
        public bool PushBack(byte[] pBeg)
        {
            // pBeg.Length is read before any check, so a null array throws NullReferenceException
            // here instead of being ignored.
            return PushBack(pBeg, (uint)pBeg.Length);
        }

        /// <summary>
        /// 往尾部推数据
        /// </summary>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool PushBack(byte[] pBeg, int dwLen)
        {
            // For a non-null array, a negative dwLen becomes a large uint that fails the range
            // check in COctets.Insert, so the call returns false.
            return PushBack(pBeg, (uint)dwLen);
        }

        /// <summary>
        /// 往尾部推数据
        /// </summary>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool PushBack(byte[] pBeg, uint dwLen)
        {
            return PushBack(pBeg, (uint)0, dwLen);
        }

        /// <summary>
        /// 往尾部推数据
        /// </summary>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool PushBack(byte[] pBeg, uint nIndex, uint dwLen)
        {
            // Appends pBeg[nIndex .. nIndex + dwLen) at the end, growing capacity as needed. A
            // null pBeg adds nothing and still reports true; a range past pBeg's length reports
            // false.
            return m_oOctets.PushBack(pBeg, nIndex, dwLen);
        }

        /// <summary>
        /// 插入指定长度的数据
        /// </summary>
        /// <param name="dwPos">插入点位置</param>
        /// <param name="pBeg">数据数组(byte[])</param>
        /// <param name="dwLen">数据长度</param>
        /// <returns>true：成功；false：失败</returns>
        public bool Insert(uint dwPos, byte[] pBeg, uint dwLen)
        {
            // Bytes at and after dwPos move right by dwLen, and dwPos may equal Size() to append.
            // The cursor is not shifted: with [A B C] and the cursor at 2, inserting X at 0 makes
            // the next read return B again.
            return m_oOctets.Insert(dwPos, pBeg, dwLen);
        }

        /// <summary>
        /// 修改大小
        /// </summary>
        /// <param name="dwSize">指定大小</param>
        public void Resize(uint dwSize)
        {
            // Sets the size directly. Growing exposes whatever the array holds past the old size,
            // which is zero only where the array was freshly allocated. The cursor is not clamped
            // when shrinking.
            m_oOctets.Resize(dwSize);
        }

        /// <summary>
        /// 弹出指定长度的数据
        /// </summary>
        /// <param name="pDest">存放取出数据的数组</param>
        /// <param name="dwLen">指定长度(可相同)</param>
        /// <returns>true：成功；false：失败(长度不合法)</returns>
        public bool PopFront(byte[] pDest, int dwLen)
        {
            return PopFront(pDest, (uint)dwLen);
        }

        /// <summary>
        /// 弹出指定长度的数据
        /// </summary>
        /// <param name="pDest">存放取出数据的数组</param>
        /// <param name="dwLen">指定长度(可相同)</param>
        /// <returns>true：成功；false：失败(长度不合法)</returns>
        public bool PopFront(byte[] pDest, uint dwLen)
        {
            // Reading removes nothing: it only advances the cursor, so Size() and Data() are
            // unchanged. When fewer than dwLen unread bytes remain, the call fails and leaves both
            // pDest and the cursor untouched.
            if (m_dwCurReadPos + dwLen > m_oOctets.Size())
                return false;
            // Copies into pDest from index 0, so pDest needs room for dwLen bytes.
            Array.Copy(m_oOctets.Data(), m_dwCurReadPos, pDest, 0, dwLen);
            m_dwCurReadPos += dwLen;
            return true;
        }

        /// <summary>
        /// 指定当前要弹出的位置，若dwPos大于或等于二进制空间的大小，则什么都不做
        /// </summary>
        /// <param name="dwPos">指定当前要弹出的位置</param>
        public bool SetCurReadPos(uint dwPos)
        {
            // Only positions that hold a byte are accepted, so the cursor cannot be set to Size(),
            // the end state that eos reports, and SetCurReadPos(0) fails on an empty stream; Clear
            // resets the cursor to 0 instead.
            if (dwPos >= m_oOctets.Size())
                return false;
            m_dwCurReadPos = dwPos;
            return true;
        }

        /// <summary>
        /// 获得当前要弹出的(取数据)位置
        /// </summary>
        /// <returns>当前取数据的位置</returns>
        public uint GetCurReadPos()
        {
            return m_dwCurReadPos;
        }

        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(SByte val)
        {
            // Each Marshal overload appends the value's bytes and returns this so calls can be
            // chained, e.g. s.Marshal(a).Marshal(b); the MarshalXXX variants do the same without
            // returning the stream.
            return _PushBack(val);
        }
        public void MarshalINT8(SByte val)
        {
            _PushBack(val);
        }
        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(Byte val)
        {
            return _PushBack(val);
        }
        public void MarshalUINT8(Byte val)
        {
            _PushBack(val);
        }
        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(Int16 val)
        {
            // Multi-byte integers are appended low byte first regardless of the machine, e.g.
            // (Int16)0x1234 becomes 0x34 0x12.
            return _PushBack(val);
        }
        public void MarshalINT16(Int16 val)
        {
            _PushBack(val);
        }
        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(UInt16 val)
        {
            return _PushBack(val);
        }
        public void MarshalUINT16(UInt16 val)
        {
            _PushBack(val);
        }
        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(Int32 val)
        {
            return _PushBack(val);
        }
        public void MarshalINT32(Int32 val)
        {
            _PushBack(val);
        }
        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(UInt32 val)
        {
            return _PushBack(val);
        }
        public void MarshalUINT32(UInt32 val)
        {
            _PushBack(val);
        }
        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(Int64 val)
        {
            return _PushBack(val);
        }
        public void MarshalINT64(Int64 val)
        {
            _PushBack(val);
        }
        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(UInt64 val)
        {
            return _PushBack(val);
        }
        public void MarshalUINT64(UInt64 val)
        {
            _PushBack(val);
        }
        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(bool val)
        {
            // A bool takes one byte, 1 or 0; on reading, any nonzero byte counts as true.
            return _PushBack(val);
        }
        public void Marshalbool(bool val)
        {
            _PushBack(val);
        }
        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(float val)
        {
            // float and double come from System.BitConverter and so follow the machine's byte
            // order, taking 4 and 8 bytes.
            return _PushBack(val);
        }
        public void Marshalfloat(float val)
        {
            _PushBack(val);
        }
        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(double val)
        {
            return _PushBack(val);
        }
        public void Marshaldouble(double val)
        {
            _PushBack(val);
        }
        public IOctetsStream Marshal(string str)
        {
            // A string is written as its UTF-8 byte count (not its char count) in compact form,
            // followed by the bytes: "ab" becomes 0x02 0x61 0x62 and an empty string just 0x00. A
            // null str throws from GetBytes.
            byte[] Buf = System.Text.Encoding.UTF8.GetBytes(str);
            PushBackCompactUint32((uint)Buf.Length);
            // Appends directly to the buffer; for an empty string the zero-length append does
            // nothing and still succeeds.
            m_oOctets.PushBack(Buf);
            return this;
        }
        public void Marshalstring(string str)
        {
            this.Marshal(str);
        }

        //pop
        public bool eos()
        {
            // True once every stored byte has been read, which includes a new empty stream.
            return m_dwCurReadPos == m_oOctets.Size();
        }

        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref SByte val)
        {
            // Each UnMarshal overload reads at the cursor and advances it; if too few bytes
            // remain, _PopFront throws and neither val nor the cursor changes.
            return _PopFront(ref val);
        }
        public SByte UnMarshalINT8()
        {
            // The initial 0 is never returned for missing data, because a short read throws out of
            // _PopFront instead of returning.
            SByte ret = 0;
            _PopFront(ref ret);
            return ret;
        }
        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref Byte val)
        {
            return _PopFront(ref val);
        }
        public Byte UnMarshalUINT8()
        {
            Byte ret = 0;
            _PopFront(ref ret);
            return ret;
        }
        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref bool val)
        {
            return _PopFront(ref val);
        }
        public bool UnMarshalbool()
        {
            bool ret = false;
            _PopFront(ref ret);
            return ret;
        }
        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref Int16 val)
        {
            // Multi-byte values are decoded with System.BitConverter in the machine's byte order;
            // this mirrors the low-byte-first encoding from Marshal when
            // BitConverter.IsLittleEndian is true.
            return _PopFront(ref val);
        }
        public Int16 UnMarshalINT16()
        {
            Int16 ret = 0;
            _PopFront(ref ret);
            return ret;
        }
        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref UInt16 val)
        {
            return _PopFront(ref val);
        }
        public UInt16 UnMarshalUINT16()
        {
            UInt16 ret = 0;
            _PopFront(ref ret);
            return ret;
        }
        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref Int32 val)
        {
            return _PopFront(ref val);
        }
        public Int32 UnMarshalINT32()
        {
            Int32 ret = 0;
            _PopFront(ref ret);
            return ret;
        }
        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref UInt32 val)
        {
            return _PopFront(ref val);
        }
        public UInt32 UnMarshalUINT32()
        {
            UInt32 ret = 0;
            _PopFront(ref ret);
            return ret;
        }
        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref Int64 val)
        {
            return _PopFront(ref val);
        }
        public Int64 UnMarshalINT64()
        {
            Int64 ret = 0;
            _PopFront(ref ret);
            return ret;
        }
        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref UInt64 val)
        {
            return _PopFront(ref val);
        }
        public UInt64 UnMarshalUINT64()
        {
            UInt64 ret = 0;
            _PopFront(ref ret);
            return ret;
        }
        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref float val)
        {
            return _PopFront(ref val);
        }
        public float UnMarshalfloat()
        {
            float ret = 0;
            _PopFront(ref ret);
            return ret;
        }
        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(ref double val)
        {
            return _PopFront(ref val);
        }
        public double UnMarshaldouble()
        {
            double ret = 0;
            _PopFront(ref ret);
            return ret;
        }
        public IOctetsStream UnMarshal(ref string str)
        {
            uint Len = 0;
            // The length prefix is read first, and PopFrontCompactUint32 throws if no byte is
            // left.
            PopFrontCompactUint32(ref Len);
            // A zero length yields an empty string and consumes only the prefix.
            if (Len == 0)
            {
                str = "";
                return this;
            }
            // The check subtracts instead of adding m_dwCurReadPos + Len, so a huge decoded length
            // cannot wrap around uint and slip past it; the first test keeps the subtraction
            // itself from wrapping.
            if (m_dwCurReadPos > m_oOctets.Size() || Len > m_oOctets.Size() - m_dwCurReadPos)
                throw (new Exception("OctetsStream::UnMarshal, can't pop any more string data\n"));
            // Decodes exactly Len bytes at the cursor as UTF-8, then moves past them; for 0x02
            // 0x61 0x62 this yields "ab" and advances 3 bytes counting the prefix.
            str = System.Text.Encoding.UTF8.GetString(m_oOctets.Data(), (int)m_dwCurReadPos, (int)Len);
            m_dwCurReadPos += Len;
            return this;
        }
        public string UnMarshalstring()
        {
            // The empty initial value is not a failure result: missing data throws out of
            // UnMarshal.
            string ret = "";
            UnMarshal(ref ret);
            return ret;
        }

        /// <summary>
        /// 编组数据类型，添加到末尾
        /// </summary>
        public IOctetsStream Marshal(CData pData)
        {
            // Serializing a CData is handed to the object itself, which receives this stream;
            // whatever it returns is passed back.
            return pData.Marshal(this);
        }

        /// <summary>
        /// 编组数据类型，从当前读取位置取出数据
        /// </summary>
        public IOctetsStream UnMarshal(CData pData)
        {
            // Reading a CData is likewise delegated to the object, which pulls its fields from
            // this stream at the current cursor.
            return pData.UnMarshal(this);
        }

        /// <summary>
        /// 类型为Uint32时，判断dwCount个Uint32时候可以取出
        /// </summary>
        /// <param name="dwCount">逻辑上为Uint32类型的个数</param>
        /// <returns>true：可以取出；flase：不可以取出</returns>
        public bool CanPopFrontCompactUint32(uint dwCount = 1)
        {
            // Checks without consuming anything: it walks dwCount compact values from a copy of
            // the cursor, using the same head-byte tags as PopFrontCompactUint32, and reports
            // whether all of them are complete.
            if (dwCount == 0)
                return true;
            // 假设取出完下一个数据
            uint tmpCurReadPos = m_dwCurReadPos;
            for (uint i = 0; i < dwCount; ++i) // 检查是否还可以弹出dwCount个Uint32
            {
                // 没有数据可弹出了
                if (tmpCurReadPos == m_oOctets.Size())
                    return false;
                // Only the top three bits of the first byte choose the form; the remaining bits
                // belong to the value, except in the 0xE0 marker.
                byte byHead = Data()[tmpCurReadPos];
                switch (byHead & 0xE0)
                {
                    // Head 0xE0: a marker byte followed by 4 value bytes, 5 in all.
                    case 0xE0:
                        if (m_oOctets.Size() - tmpCurReadPos < 4u + 1)
                            return false;
                        tmpCurReadPos += 4u + 1;
                        break;
                    // Top bits 110: a 4-byte big-endian value.
                    case 0xC0:
                        if (m_oOctets.Size() - tmpCurReadPos < 3u + 1)
                            return false;
                        tmpCurReadPos += 3u + 1;
                        break;
                    // Top bits 100 and 101 both mean the 2-byte form, because the value's bit 13
                    // may be set; e.g. 0x2000 is sent as 0xA0 0x00.
                    case 0x80:
                    case 0xA0:
                        if (m_oOctets.Size() - tmpCurReadPos < 1u + 1)
                            return false;
                        tmpCurReadPos += 1u + 1;
                        break;
                    // Top bit 0: a single byte, which is known to exist because the cursor is
                    // below Size().
                    default:
                        tmpCurReadPos++;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// 从数据头弹出一个CompactUint32类型的数据
        /// </summary>
        /// <returns>弹出的CompactUint32类型的数据</returns>
        public uint PopFrontCompactUint32()
        {
            uint dwVal = 0;
            PopFrontCompactUint32(ref dwVal);
            return dwVal;
        }

        /// <summary>
        /// 从数据头弹出一个CompactUint32类型的数据
        /// </summary>
        /// <param name="val">用于存放弹出数据的数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        public IOctetsStream PopFrontCompactUint32(ref uint val)
        {
            val = 0;
            // An empty remainder throws instead of returning 0; callers unsure of the data can ask
            // CanPopFrontCompactUint32 first.
            if (m_dwCurReadPos == m_oOctets.Size())
                throw (new Exception("Uncompact_unit32, no more data\n"));
            uint tmpVal = 0;
            // Peeks at the head byte without moving the cursor; the chosen branch then pops the
            // whole encoding, including that byte.
            byte byHead = Data()[m_dwCurReadPos];
            switch (byHead & 0xE0)
            {
                // The 5-byte form skips the 0xE0 marker and reads the remaining 4 bytes as a plain
                // UInt32 without swapping, matching the low-byte-first write in
                // PushBackCompactUint32.
                case 0xE0:
                    byte tmpNULL = 0;
                    _PopFront(ref tmpNULL);
                    _PopFront(ref tmpVal);
                    val = tmpVal;
                    break;
                case 0xC0:
                    // The 4 bytes are swapped back from big-endian and the two top bits are masked
                    // off; bit 29 is 0 for values the encoder puts in this form, so 0x3fffffff
                    // loses nothing.
                    _PopFront(ref tmpVal);
                    if (m_bLitterEndianMachine)
                        tmpVal = _InvertByte(tmpVal);
                    tmpVal &= 0x3fffffff;
                    val = tmpVal;
                    break;
                case 0x80:
                case 0xA0:
                    ushort Val16 = 0;
                    // Example: bytes 0x81 0x2C read as 0x2C81 on a little-endian machine, the swap
                    // gives 0x812C, and masking the tag bit leaves 300.
                    _PopFront(ref Val16);
                    if (m_bLitterEndianMachine)
                        Val16 = _InvertByte(Val16);
                    Val16 = (ushort)(Val16 & 0x7fff); // 注意不要错写成0xff7f
                    tmpVal = Val16;
                    val = tmpVal;
                    break;
                default:
                    // For values 0–127 the value is the byte itself.
                    byte Val8 = 0;
                    _PopFront(ref Val8);
                    tmpVal = Val8;
                    val = tmpVal;
                    break;
            }
            return this;
        }
        /// <summary>
        /// 添加CompactUint32类型的数据到末尾
        /// </summary>
        /// <param name="dwVal">要添加的数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        public IOctetsStream PushBackCompactUint32(uint dwVal)
        {
            // Picks the shortest form by range; below 0x80 the value is a single byte, e.g. 5 is
            // 0x05.
            if (dwVal < 0x80)
                return _PushBack((byte)dwVal);
            if (dwVal < 0x4000)
            {
                // Sets the top bit as the tag; values below 0x4000 leave bit 14 clear, so the head
                // reads as 100 or 101. 300 (0x012C) becomes 0x812C and, after the swap, is
                // appended as 0x81 0x2C.
                ushort wVal = (ushort)(dwVal | 0x8000);
                // 如果是小端机器
                if (m_bLitterEndianMachine)
                    wVal = _InvertByte(wVal);
                return _PushBack(wVal);
            }
            // Below 0x20000000 the value takes 4 bytes tagged 110 in the top bits, sent big-endian
            // after the swap.
            if (dwVal < 0x20000000)
            {
                uint val = dwVal | 0xC0000000;
                if (m_bLitterEndianMachine)
                    val = _InvertByte(val);
                return _PushBack(val);
            }
            // Larger values have no bits to spare for a tag, so they get the 0xE0 marker plus the
            // full value low byte first, 5 bytes in all; e.g. 0x20000000 becomes 0xE0 0x00 0x00
            // 0x00 0x20.
            _PushBack((byte)0xE0); // 高1个0
            return _PushBack(dwVal);
        }
        #region Private function
        private IOctetsStream _PushBack(bool Value)
        {
            // Appends one byte, 1 or 0; the length argument decides how many bytes of the shared
            // sm_Buf are used.
            PushBack(BitConverter_GetBytes(Value), 1);
            return this;
        }
        /// <summary>
        /// 根据sbyte类型数据创建大小为1的1个byte[]，并把本OctetsStream添加到末尾
        /// </summary>
        /// <param name="Value">用于生成byte[]的输入数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(SByte Value)
        {
            // Every integral _PushBack relies on BitConverter_GetBytes returning sm_Buf, which the
            // next conversion overwrites, so the bytes must be appended before any other
            // conversion; PushBack copies them at once.
            PushBack(BitConverter_GetBytes(Value), sizeof (SByte));
            return this;
        }
        /// <summary>
        /// 根据byte类型数据创建大小为1的1个byte[]，并把本OctetsStream添加到末尾
        /// </summary>
        /// <param name="Value">用于生成byte[]的输入数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(Byte Value)
        {
            PushBack(BitConverter_GetBytes(Value), sizeof (Byte));
            return this;
        }
        /// <summary>
        /// 根据UInt16类型数据创建大小为2的1个byte[]，并把本OctetsStream添加到末尾
        /// </summary>
        /// <param name="Value">用于生成byte[]的输入数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(UInt16 Value)
        {
            PushBack(BitConverter_GetBytes(Value), sizeof (UInt16));
            return this;
        }
        /// <summary>
        /// 根据Int16类型数据创建大小为2的1个byte[]，并把本OctetsStream添加到末尾
        /// </summary>
        /// <param name="Value">用于生成byte[]的输入数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(Int16 Value)
        {
            PushBack(BitConverter_GetBytes(Value), sizeof (Int16));
            return this;
        }
        /// <summary>
        /// 根据UInt32类型数据创建大小为4的1个byte[]，并把本OctetsStream添加到末尾
        /// </summary>
        /// <param name="Value">用于生成byte[]的输入数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(UInt32 Value)
        {
            PushBack(BitConverter_GetBytes(Value), sizeof (UInt32));
            return this;
        }
        /// <summary>
        /// 根据Int32类型数据创建大小为4的1个byte[]，并把本OctetsStream添加到末尾
        /// </summary>
        /// <param name="Value">用于生成byte[]的输入数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(Int32 Value)
        {
            PushBack(BitConverter_GetBytes(Value), sizeof (Int32));
            return this;
        }
        /// <summary>
        /// 根据UInt64类型数据创建大小为8的1个byte[]，并把本OctetsStream添加到末尾
        /// </summary>
        /// <param name="Value">用于生成byte[]的输入数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(UInt64 Value)
        {
            PushBack(BitConverter_GetBytes(Value), sizeof (UInt64));
            return this;
        }
        /// <summary>
        /// 根据Int64类型数据创建大小为8的1个byte[]，并把本OctetsStream添加到末尾
        /// </summary>
        /// <param name="Value">用于生成byte[]的输入数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(Int64 Value)
        {
            PushBack(BitConverter_GetBytes(Value), sizeof (Int64));
            return this;
        }
        /// <summary>
        /// 根据double类型数据创建大小为8的1个byte[]，并把本OctetsStream添加到末尾
        /// </summary>
        /// <param name="dValue">用于生成byte[]的输入数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(double dValue)
        {
            // Here System.BitConverter returns a fresh 8-byte array rather than sm_Buf.
            PushBack(BitConverter_GetBytes(dValue), sizeof (double));
            return this;
        }
        /// <summary>
        /// 根据float类型数据创建大小为4的1个byte[]，并把本OctetsStream添加到末尾
        /// </summary>
        /// <param name="dValue">用于生成byte[]的输入数据</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(float dValue)
        {
            PushBack(BitConverter_GetBytes(dValue), sizeof (float));
            return this;
        }

        /// <summary>
        /// 从二进制数据头取出1个bool类型数据
        /// </summary>
        /// <param name="val">用于存储取出数据的bool类型变量</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PopFront(ref bool val)
        {
            // Pops into the shared sm_PopFrontBuf and converts it before returning; a short stream
            // throws and leaves the cursor where it was.
            if (!PopFront(sm_PopFrontBuf, 1))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more bool data\n"));
            val = System.BitConverter.ToBoolean(sm_PopFrontBuf, 0);
            return this;
        }
        /// <summary>
        /// 从二进制数据头取出1个SByte类型数据
        /// </summary>
        /// <param name="val">用于存储取出数据的SByte类型变量</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PopFront(ref SByte val)
        {
            if (!PopFront(sm_PopFrontBuf, sizeof (SByte)))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more sbyte data\n"));
            val = (SByte)sm_PopFrontBuf[0];
            return this;
        }
        /// <summary>
        /// 从二进制数据头取出1个byte类型数据
        /// </summary>
        /// <param name="val">用于存储取出数据的byte类型变量</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PopFront(ref byte val)
        {
            if (!PopFront(sm_PopFrontBuf, sizeof (Byte)))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more byte data\n"));
            val = sm_PopFrontBuf[0];
            return this;
        }
        /// <summary>
        /// 将bool类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的bool类型变量</param>
        /// <returns>长为1的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(bool var)
        {
            // Writes only index 0 of sm_Buf; later bytes keep whatever the last conversion left,
            // which does not matter because callers pass the exact length.
            if (var)
                sm_Buf[0] = 1;
            else
                sm_Buf[0] = 0;
            return sm_Buf;
        }
        /// <summary>
        /// 将sbyte类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的sbyte类型变量</param>
        /// <returns>长为1的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(SByte var)
        {
            sm_Buf[0] = (byte)var;
            return sm_Buf;
        }
        /// <summary>
        /// 将byte类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的byte类型变量</param>
        /// <returns>长为1的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(Byte var)
        {
            sm_Buf[0] = var;
            return sm_Buf;
        }
        /// <summary>
        /// 将UInt16类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的UInt16类型变量</param>
        /// <returns>长为2的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(UInt16 var)
        {
            // Low byte first, independent of the machine: 0x0102 becomes 0x02 0x01.
            sm_Buf[0] = (byte)(var & 0xff);
            sm_Buf[1] = (byte)(var >> 8);
            return sm_Buf;
        }
        /// <summary>
        /// 将Int16类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的Int16类型变量</param>
        /// <returns>长为2的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(Int16 var)
        {
            // The signed overloads reuse the unsigned ones through a cast that keeps the bits in
            // the default unchecked context, so Int16 -2 is written as 0xFE 0xFF.
            return BitConverter_GetBytes((UInt16)var);
        }
        /// <summary>
        /// 将UInt32类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的UInt32类型变量</param>
        /// <returns>长为4的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(UInt32 var)
        {
            // Shifting and masking pick out each byte in turn: 0x12345678 is written as 0x78 0x56
            // 0x34 0x12.
            sm_Buf[0] = (byte)(var & 0xff);
            sm_Buf[1] = (byte)((var >> 8) & 0xff);
            sm_Buf[2] = (byte)((var >> 16) & 0xff);
            sm_Buf[3] = (byte)((var >> 24) & 0xff);
            return sm_Buf;
        }
        /// <summary>
        /// 将Int32类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的Int32类型变量</param>
        /// <returns>长为4的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(Int32 var)
        {
            return BitConverter_GetBytes((UInt32)var);
        }
        /// <summary>
        /// 将UInt64类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的UInt64类型变量</param>
        /// <returns>长为8的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(UInt64 var)
        {
            // Same pattern over 8 bytes, lowest first.
            sm_Buf[0] = (byte)(var & 0xff);
            sm_Buf[1] = (byte)((var >> 8) & 0xff);
            sm_Buf[2] = (byte)((var >> 16) & 0xff);
            sm_Buf[3] = (byte)((var >> 24) & 0xff);
            sm_Buf[4] = (byte)((var >> 32) & 0xff);
            sm_Buf[5] = (byte)((var >> 40) & 0xff);
            sm_Buf[6] = (byte)((var >> 48) & 0xff);
            sm_Buf[7] = (byte)((var >> 56) & 0xff);
            return sm_Buf;
        }
        /// <summary>
        /// 将Int64类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的Int64类型变量</param>
        /// <returns>长为8的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(Int64 var)
        {
            return BitConverter_GetBytes((UInt64)var);
        }
        /// <summary>
        /// 将float类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的float类型变量</param>
        /// <returns>长为4的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(float var)
        {
            // Unlike the integer overloads, this allocates a new array in the machine's byte order
            // and leaves sm_Buf untouched.
            byte[] Buf = System.BitConverter.GetBytes(var);
            return Buf;
        }
        /// <summary>
        /// 将double类型变量输入转化为byte[]
        /// </summary>
        /// <param name="var">输入的double类型变量</param>
        /// <returns>长为8的输入数据变量的byte[]</returns>
        private byte[] BitConverter_GetBytes(double var)
        {
            byte[] Buf = System.BitConverter.GetBytes(var);
            return Buf;
        }

        //pop from front
        private IOctetsStream _PopFront(ref UInt16 val)
        {
            if (!PopFront(sm_PopFrontBuf, sizeof (UInt16)))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more UInt16 data\n"));
            // Decodes the two bytes just copied, in the machine's byte order.
            val = System.BitConverter.ToUInt16(sm_PopFrontBuf, 0);
            return this;
        }
        private IOctetsStream _PopFront(ref Int16 val)
        {
            // Int16 reads the same 2 bytes as UInt16 and differs only in the signed conversion.
            if (!PopFront(sm_PopFrontBuf, sizeof (UInt16)))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more Int16 data\n"));
            val = System.BitConverter.ToInt16(sm_PopFrontBuf, 0);
            return this;
        }
        private IOctetsStream _PopFront(ref UInt32 val)
        {
            if (!PopFront(sm_PopFrontBuf, sizeof (UInt32)))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more UInt32 data\n"));
            val = System.BitConverter.ToUInt32(sm_PopFrontBuf, 0);
            return this;
        }
        private IOctetsStream _PopFront(ref Int32 val)
        {
            if (!PopFront(sm_PopFrontBuf, sizeof (UInt32)))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more Int32 data\n"));
            val = System.BitConverter.ToInt32(sm_PopFrontBuf, 0);
            return this;
        }
        private IOctetsStream _PopFront(ref UInt64 val)
        {
            if (!PopFront(sm_PopFrontBuf, sizeof (UInt64)))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more UInt64 data\n"));
            val = System.BitConverter.ToUInt64(sm_PopFrontBuf, 0);
            return this;
        }
        private IOctetsStream _PopFront(ref Int64 val)
        {
            if (!PopFront(sm_PopFrontBuf, sizeof (UInt64)))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more Int64 data\n"));
            val = System.BitConverter.ToInt64(sm_PopFrontBuf, 0);
            return this;
        }
        private IOctetsStream _PopFront(ref float val)
        {
            // float pops 4 bytes and double pops 8, matching the sizes System.BitConverter
            // produced when writing.
            if (!PopFront(sm_PopFrontBuf, sizeof (UInt32)))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more float data\n"));
            val = System.BitConverter.ToSingle(sm_PopFrontBuf, 0);
            return this;
        }
        private IOctetsStream _PopFront(ref double val)
        {
            if (!PopFront(sm_PopFrontBuf, sizeof (UInt64)))
                throw (new Exception("OctetsStream::_popfront1, can't pop any more double data\n"));
            val = System.BitConverter.ToDouble(sm_PopFrontBuf, 0);
            return this;
        }

        /// <summary>
        /// 若本机是小端机器，则返回true；否则返回false
        /// </summary>
        /// <returns>true：小端机器；false：大端机器</returns>
        private bool _IsLitterEndian()
        {
            UInt16 a = 0x0102;
            byte[] c = BitConverter_GetBytes(a);
            if (c[0] == 0x02 && c[1] == 0x01)
                return true;
            return false;
        }
        /// <summary>
        /// 添加固定大小的数据到末尾，若dwLen大于实际的pDest大小，则不添加
        /// </summary>
        /// <param name="pDest">输入的数据:byte[]</param>
        /// <param name="dwLen">长度:uint</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PushBack(byte[] pDest, uint dwLen)
        {
            // The same chaining wrapper as the typed _PushBack overloads, but for a
            // caller-supplied array.
            PushBack(pDest, dwLen);
            return this;
        }
        /// <summary>
        /// 从数据头弹出dwLen长度的数据到用于存放数据的pDest数组
        /// </summary>
        /// <param name="pDest">用于存储数据的数组</param>
        /// <param name="dwLen">指定长度(可相同)</param>
        /// <returns>OctetsStream类变量的引用，相当于返回对象本身</returns>
        private IOctetsStream _PopFront(byte[] pDest, uint dwLen)
        {
            // Throwing form of PopFront for raw byte runs; on failure the cursor does not move.
            if (!PopFront(pDest, dwLen))
                throw (new Exception("OctetsStream::_popfront2, can't pop any more data\n"));
            return this;
        }
        /// <summary>
        /// 短整形数据类型的大小端转换
        /// </summary>
        /// <param name="wVal">输入的数据</param>
        /// <returns>输出的大小端转化后的数据</returns>
        private UInt16 _InvertByte(UInt16 wVal)
        {
            // Swaps the two bytes: on a little-endian machine 0x812C becomes 0x2C81, so appending
            // it low byte first puts 0x81 first in the stream.
            byte[] Buf = BitConverter_GetBytes(wVal);
            byte bTemp;
            bTemp = Buf[0];
            Buf[0] = Buf[1];
            Buf[1] = bTemp;
            wVal = System.BitConverter.ToUInt16(Buf, 0);
            return wVal;
        }
        /// <summary>
        /// 整形数据类型的大小端转换
        /// </summary>
        /// <param name="dwVal">输入的数据</param>
        /// <returns>输出的大小端转化后的数据</returns>
        private UInt32 _InvertByte(UInt32 dwVal)
        {
            // Reverses all four bytes, e.g. 0xC0001234 becomes 0x341200C0, so appending it low
            // byte first writes 0xC0 0x00 0x12 0x34 with the tagged head byte first.
            byte[] Buf = BitConverter_GetBytes(dwVal);
            byte bTemp;
            bTemp = Buf[0];
            Buf[0] = Buf[3];
            Buf[3] = bTemp;
            bTemp = Buf[1];
            Buf[1] = Buf[2];
            Buf[2] = bTemp;
            dwVal = System.BitConverter.ToUInt32(Buf, 0);
            return dwVal;
        }
        #endregion
    }
}
