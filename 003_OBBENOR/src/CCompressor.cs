using System;

namespace OBBENOR
{
    /// <summary>
    /// 压缩器生成工厂
    /// </summary>
    public class CCompressor
    {
        /// <summary>
        /// 生成压缩器
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static ICompressor CreateCompressor(string strName)
        {
            // Names are lowercased and trimmed before matching, so " ZlibStream " also selects
            // zlib. A null or unknown name returns null rather than throwing, so callers must
            // check the result.
            if (strName == null)
            {
                return null;
            }
            if (strName.ToLower().Trim() == "zlibstream")
            {
                return new ZlibCompress();
            }
            if (strName.ToLower().Trim() == "lz4")
            {
                return new Lz4Compress();
            }
            return null;
        }
    }
    
    /// <summary>
    /// zlib 无graph format的数据压缩
    /// </summary>
    public class ZlibCompress : ICompressor
    {
        /// <summary>
        /// Each instance keeps one running deflate state and one inflate state across calls.
        /// Successive compressed blocks continue a single stream, so the receiver must inflate them
        /// in the order they were produced. Calls on one instance must not overlap.
        /// </summary>
        private System.IO.MemoryStream m_oZipOutput = new System.IO.MemoryStream();
        private System.IO.Compression.ZLibStream m_oZipStream;
        private CInputStream m_oUnZipInput = new CInputStream();
        private System.IO.Compression.ZLibStream m_oUnZipStream;

        /// <summary>
        /// Hands the inflate stream the bytes of the current UnCompress call, and reports the end
        /// of them as "no more input yet".
        /// </summary>
        private class CInputStream : System.IO.Stream
        {
            private byte[] m_aInput;
            private int m_nPos;
            private int m_nEnd;
            public void SetInput(byte[] aInput, int nBegin, int nCount)
            {
                m_aInput = aInput;
                m_nPos = nBegin;
                m_nEnd = nBegin + nCount;
            }
            public override int Read(byte[] buffer, int offset, int count)
            {
                int nLen = Math.Min(count, m_nEnd - m_nPos);
                if (nLen <= 0)
                {
                    return 0;
                }
                Array.Copy(m_aInput, m_nPos, buffer, offset, nLen);
                m_nPos += nLen;
                return nLen;
            }
            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, System.IO.SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
            public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ZlibCompress()
        {
            m_oZipStream = new System.IO.Compression.ZLibStream(m_oZipOutput, System.IO.Compression.CompressionLevel.Optimal, true);
            m_oUnZipStream = new System.IO.Compression.ZLibStream(m_oUnZipInput, System.IO.Compression.CompressionMode.Decompress, true);
        }
        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public int Compress(byte[] input, byte[] output)
        {
            // Null is rejected here because input.Length is read to build the full-buffer call.
            if (input == null)
            {
                return -1;
            }
            return Compress(input, 0, input.Length, output);
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="input"></param>
        /// <param name="dwBegin"></param>
        /// <param name="dwCount"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public int Compress(byte[] input, int dwBegin, int dwCount, byte[] output)
        {
            return Compress(input, dwBegin, dwCount, output, 0);
        }
        
        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="input"></param>
        /// <param name="dwBegin"></param>
        /// <param name="dwCount"></param>
        /// <param name="output"></param>
        /// <param name="dwOutPutBegin"></param>
        /// <returns></returns>
        public int Compress(byte[] input, int dwBegin, int dwCount, byte[] output, int dwOutPutBegin)
        {
            // A zero count returns 0 before any other check, even when input or output is null.
            // Every other rejection, including a zlib error, returns -1. On success the result is
            // the number of bytes written.
            if (dwCount == 0)
            {
                return 0;
            }
            if (input == null)
            {
                return -1;
            }
            // 检查数据的有效性
            if (dwBegin >= input.Length)
            {
                return -1;
            }
            if (dwCount == 0)
            {
                return -1;
            }
            if (output == null)
            {
                return -1;
            }
            if (dwOutPutBegin >= output.Length)
            {
                return -1;
            }

            m_oZipOutput.SetLength(0);
            try
            {
                m_oZipStream.Write(input, dwBegin, dwCount);
                // Flush is a sync flush: each call emits all pending output, ending on a byte
                // boundary, so the peer can inflate this block without waiting for more data.
                m_oZipStream.Flush();
            }
            catch (Exception)
            {
                return -1;
            }
            // A completely filled output buffer counts as failure. Leave headroom: with a
            // 1024-byte buffer and 200 bytes written, the call returns 200.
            int nOutCount = (int)m_oZipOutput.Length;
            if (nOutCount >= output.Length - dwOutPutBegin)
            {
                return -1;
            }
            Array.Copy(m_oZipOutput.GetBuffer(), 0, output, dwOutPutBegin, nOutCount);
            return nOutCount;
        }
        
        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public int UnCompress(byte[] input, byte[] output)
        {
            if (input == null)
            {
                return -1;
            }
            return UnCompress(input, 0, input.Length, output);
        }

        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="input"></param>
        /// <param name="dwBegin"></param>
        /// <param name="dwCount"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public int UnCompress(byte[] input, int dwBegin, int dwCount, byte[] output)
        {
            return UnCompress(input, dwBegin, dwCount, output, 0);
        }
        
        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="input"></param>
        /// <param name="dwBegin"></param>
        /// <param name="dwCount"></param>
        /// <param name="output"></param>
        /// <param name="dwOutputBegin"></param>
        /// <returns></returns>
        public int UnCompress(byte[] input, int dwBegin, int dwCount, byte[] output, int dwOutputBegin)
        {
            if (dwCount == 0)
            {
                return 0;
            }
            if (input == null)
            {
                return -1;
            }
            // 检查数据的有效性
            if (dwBegin >= input.Length)
            {
                return -1;
            }
            if (dwCount == 0)
            {
                return -1;
            }
            if (output == null)
            {
                return -1;
            }
            if (dwOutputBegin >= output.Length)
            {
                return -1;
            }
            
            m_oUnZipInput.SetInput(input, dwBegin, dwCount);
            int nOutCount = 0;
            int nRoom = output.Length - dwOutputBegin;
            try
            {
                while (nOutCount < nRoom)
                {
                    int nLen = m_oUnZipStream.Read(output, dwOutputBegin + nOutCount, nRoom - nOutCount);
                    if (nLen <= 0)
                    {
                        break;
                    }
                    nOutCount += nLen;
                }
            }
            catch (Exception)
            {
                return -1;
            }
            // As with compression, a full output buffer means the data may not all fit, so the
            // call reports -1.
            if (nOutCount >= nRoom)
            {
                return -1;
            }
            return nOutCount;
        }
    }

    
}
