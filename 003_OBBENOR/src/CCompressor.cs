/*
 * Picks a compressor by name and implements the zlib one, which wraps two long-lived ComponentAce
 * zlib streams, one for deflate and one for inflate. Every Compress and UnCompress overload
 * funnels into its five-argument form, which checks bounds, points the stream at the caller's
 * array slices and runs one sync-flushed pass. Because the streams persist, successive calls form
 * one continuous compressed stream, so chunks must be inflated in the same order they were
 * deflated.
 */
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
            // Null yields null rather than throwing; names are compared after ToLower and Trim, so
            // " LZ4 " selects the same compressor as "lz4".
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
            // Any other name also returns null, so callers must null-check the result.
            return null;
        }
    }
    
    /// <summary>
    /// zlib 无graph format的数据压缩
    /// </summary>
    public class ZlibCompress : ICompressor
    {
        /// <summary>
        /// Deflate state kept for the object's lifetime; the dictionary built by earlier Compress
        /// calls carries into later ones, so output of a later call may refer back to data from
        /// earlier calls.
        /// </summary>
        private ComponentAce.Compression.Libs.zlib.ZStream m_oZipStream = new ComponentAce.Compression.Libs.zlib.ZStream();
        /// <summary>
        /// Separate inflate state, so one instance can compress and decompress without the two
        /// directions disturbing each other.
        /// </summary>
        private ComponentAce.Compression.Libs.zlib.ZStream m_oUnZipStream = new ComponentAce.Compression.Libs.zlib.ZStream();
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public ZlibCompress()
        {
            // Initialization happens once here; no method in this class resets either stream
            // afterwards.
            m_oZipStream.deflateInit(ComponentAce.Compression.Libs.zlib.zlibConst.Z_DEFAULT_COMPRESSION);
            m_oUnZipStream.inflateInit();
        }
        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public int Compress(byte[] input, byte[] output)
        {
            if (input == null)
            {
                return -1;
            }
            // Whole array: offset 0, count input.Length; an empty array reaches the zero-count
            // early return below and yields 0.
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
            // A zero count returns 0 before any null check, so a null input with count 0 still
            // reports 0 bytes rather than -1.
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

            // Point the stream at the caller's buffers; the library reads dwCount bytes from input
            // starting at dwBegin and writes into output from dwOutPutBegin up to the end of the
            // array.
            m_oZipStream.avail_in = dwCount;
            m_oZipStream.next_in_index = dwBegin;
            m_oZipStream.next_in = input;
            m_oZipStream.avail_out = output.Length - dwOutPutBegin;
            m_oZipStream.next_out = output;
            m_oZipStream.next_out_index = dwOutPutBegin;
            // Z_SYNC_FLUSH pushes all pending output out to a byte boundary so the receiver can
            // inflate this chunk at once, while keeping the stream open for the next call.
            int iResult = m_oZipStream.deflate(ComponentAce.Compression.Libs.zlib.zlibConst.Z_SYNC_FLUSH);
            if (iResult != ComponentAce.Compression.Libs.zlib.zlibConst.Z_OK)
            {
                return -1;
            }
            // A completely filled output buffer is treated as failure, because zlib may still hold
            // output that did not fit; callers need spare room at the end.
            if (m_oZipStream.avail_out == 0)
            {
                return -1;
            }
            // Bytes written = space offered minus space left; e.g. an output of 100 bytes, offset
            // 10 and avail_out 60 after deflate gives 100 - 10 - 60 = 30.
            return output.Length - dwOutPutBegin - m_oZipStream.avail_out;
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
            // Same zero-count shortcut as Compress: returns 0 before validating anything.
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
            
            m_oUnZipStream.avail_in = dwCount;
            m_oUnZipStream.next_in_index = dwBegin;
            m_oUnZipStream.next_in = input;
            m_oUnZipStream.avail_out = output.Length - dwOutputBegin;
            m_oUnZipStream.next_out = output;
            m_oUnZipStream.next_out_index = dwOutputBegin;
            // A chunk only decodes correctly if every earlier chunk from the matching compressor
            // has already gone through this same instance.
            int iResult = m_oUnZipStream.inflate(ComponentAce.Compression.Libs.zlib.zlibConst.Z_SYNC_FLUSH);
            if (iResult != ComponentAce.Compression.Libs.zlib.zlibConst.Z_OK)
            {
                return -1;
            }
            // As in Compress, a full output buffer is reported as -1, so the output array must be
            // larger than the expected decompressed size.
            if (m_oUnZipStream.avail_out == 0)
            {
                return -1;
            }
            // Same count formula as Compress: the number of decompressed bytes written starting at
            // dwOutputBegin.
            return output.Length - dwOutputBegin - m_oUnZipStream.avail_out;
        }
    }

    
}
