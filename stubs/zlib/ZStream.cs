// Stand-in for ComponentAce's zlib port (ComponentAce.Compression.Libs.zlib), which no registry here serves: the
// ZStream members and zlibConst values OBBENOR's ZlibCompress calls, handing on to System.IO.Compression.ZLibStream.
// Each deflate call writes all of its input and sync-flushes; each inflate call reads all that its input gives.
using System;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
    public static class zlibConst
    {
        public const int Z_DEFAULT_COMPRESSION = -1;
        public const int Z_SYNC_FLUSH = 2;
        public const int Z_OK = 0;
    }

    public class ZStream
    {
        // zlib's Z_DATA_ERROR, answered when the input is not a zlib stream
        private const int Z_DATA_ERROR = -3;

        public byte[] next_in;
        public int next_in_index;
        public int avail_in;
        public byte[] next_out;
        public int next_out_index;
        public int avail_out;

        private MemoryStream m_oDeflated;
        private ZLibStream m_oDeflater;
        private ZLibStream m_oInflater;

        public int deflateInit(int level)
        {
            m_oDeflated = new MemoryStream();
            m_oDeflater = new ZLibStream(m_oDeflated, new ZLibCompressionOptions { CompressionLevel = level }, true);
            return zlibConst.Z_OK;
        }

        public int inflateInit()
        {
            m_oInflater = new ZLibStream(new CInput(this), CompressionMode.Decompress);
            return zlibConst.Z_OK;
        }

        public int deflate(int flush)
        {
            m_oDeflater.Write(next_in, next_in_index, avail_in);
            next_in_index += avail_in;
            avail_in = 0;
            m_oDeflater.Flush();
            // What avail_out can't take waits for the next call, as zlib's pending output does.
            byte[] aDeflated = m_oDeflated.ToArray();
            int nLen = Math.Min(avail_out, aDeflated.Length);
            Array.Copy(aDeflated, 0, next_out, next_out_index, nLen);
            next_out_index += nLen;
            avail_out -= nLen;
            m_oDeflated.SetLength(0);
            m_oDeflated.Write(aDeflated, nLen, aDeflated.Length - nLen);
            return zlibConst.Z_OK;
        }

        public int inflate(int flush)
        {
            try
            {
                int nLen;
                while (avail_out > 0 && (nLen = m_oInflater.Read(next_out, next_out_index, avail_out)) > 0)
                {
                    next_out_index += nLen;
                    avail_out -= nLen;
                }
            }
            catch (InvalidDataException)
            {
                return Z_DATA_ERROR;
            }
            return zlibConst.Z_OK;
        }

        // The inflater's source: the bytes next_in holds, ending (for now) where avail_in runs out.
        private class CInput : Stream
        {
            private ZStream m_oOwner;
            public CInput(ZStream oOwner)
            {
                m_oOwner = oOwner;
            }
            public override int Read(byte[] buffer, int offset, int count)
            {
                int nLen = Math.Min(count, m_oOwner.avail_in);
                Array.Copy(m_oOwner.next_in, m_oOwner.next_in_index, buffer, offset, nLen);
                m_oOwner.next_in_index += nLen;
                m_oOwner.avail_in -= nLen;
                return nLen;
            }
            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
            public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        }
    }
}
