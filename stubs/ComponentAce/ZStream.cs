// Stands in for ComponentAce zlib (ZLIB.NET)'s ZStream and zlibConst, as OBBENOR/ZlibCompress uses
// them: one persistent deflate or inflate stream fed through next_in/avail_in and drained into
// next_out/avail_out, flushed with Z_SYNC_FLUSH. The work is handed on to
// System.IO.Compression.ZLibStream (zlib format, as deflateInit/inflateInit give).
using System;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
    public sealed class zlibConst
    {
        public const int Z_NO_FLUSH = 0;
        public const int Z_SYNC_FLUSH = 2;
        public const int Z_FINISH = 4;

        public const int Z_OK = 0;
        public const int Z_STREAM_END = 1;
        public const int Z_STREAM_ERROR = -2;
        public const int Z_DATA_ERROR = -3;
    }

    public sealed class ZStream
    {
        public byte[] next_in;
        public int next_in_index;
        public int avail_in;
        public byte[] next_out;
        public int next_out_index;
        public int avail_out;

        // Compressed bytes produced but not yet handed out (deflate), or fed but not yet read
        // by the inflater (inflate).
        private readonly PendingStream m_oPending = new PendingStream();
        private ZLibStream m_oDeflater;
        private ZLibStream m_oInflater;

        public int deflateInit(int level)
        {
            // Zlib's levels 0 to 9 are folded onto four CompressionLevel values here, so the bytes
            // made at a given level can differ from what real zlib makes at that level, though any
            // zlib inflater still reads them.
            CompressionLevel eLevel = level == 0 ? CompressionLevel.NoCompression
                : (level > 0 && level < 6) ? CompressionLevel.Fastest
                : (level == 9 ? CompressionLevel.SmallestSize : CompressionLevel.Optimal);
            m_oDeflater = new ZLibStream(m_oPending, eLevel, true);
            return zlibConst.Z_OK;
        }

        public int inflateInit()
        {
            m_oInflater = new ZLibStream(m_oPending, CompressionMode.Decompress, true);
            return zlibConst.Z_OK;
        }

        public int deflate(int flush)
        {
            if (m_oDeflater == null)
            {
                return zlibConst.Z_STREAM_ERROR;
            }

            m_oDeflater.Write(next_in, next_in_index, avail_in);
            _Consumed(avail_in);
            if (flush == zlibConst.Z_FINISH)
            {
                m_oDeflater.Dispose();
            }
            else if (flush != zlibConst.Z_NO_FLUSH)
            {
                m_oDeflater.Flush();
            }

            int nOut = m_oPending.Read(next_out, next_out_index, avail_out);
            _Produced(nOut);
            if (flush == zlibConst.Z_FINISH && m_oPending.Length == 0)
            {
                return zlibConst.Z_STREAM_END;
            }
            return zlibConst.Z_OK;
        }

        /// <summary>
        /// This stub ignores the flush argument and returns Z_OK even after the end of the
        /// compressed data has been read, where zlib's inflate returns Z_STREAM_END.
        /// </summary>
        public int inflate(int flush)
        {
            if (m_oInflater == null)
            {
                return zlibConst.Z_STREAM_ERROR;
            }

            m_oPending.Append(next_in, next_in_index, avail_in);
            _Consumed(avail_in);
            try
            {
                int nOut = 0;
                int nRead;
                while (nOut < avail_out && (nRead = m_oInflater.Read(next_out, next_out_index + nOut, avail_out - nOut)) > 0)
                {
                    nOut += nRead;
                }
                _Produced(nOut);
            }
            catch (InvalidDataException)
            {
                return zlibConst.Z_DATA_ERROR;
            }
            return zlibConst.Z_OK;
        }

        private void _Consumed(int n)
        {
            next_in_index += n;
            avail_in -= n;
        }

        private void _Produced(int n)
        {
            next_out_index += n;
            avail_out -= n;
        }

        /// <summary>A byte queue: written at the end, read from the front; a read of an empty queue returns 0.</summary>
        private sealed class PendingStream : Stream
        {
            private byte[] m_pData = new byte[4096];
            private int m_nBegin;
            private int m_nEnd;

            public void Append(byte[] pData, int nOffset, int nCount)
            {
                if (m_nEnd + nCount > m_pData.Length)
                {
                    int nLen = m_nEnd - m_nBegin;
                    byte[] pNew = m_pData;
                    if (nLen + nCount > m_pData.Length)
                    {
                        pNew = new byte[Math.Max(2 * m_pData.Length, nLen + nCount)];
                    }
                    Array.Copy(m_pData, m_nBegin, pNew, 0, nLen);
                    m_pData = pNew;
                    m_nBegin = 0;
                    m_nEnd = nLen;
                }
                Array.Copy(pData, nOffset, m_pData, m_nEnd, nCount);
                m_nEnd += nCount;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int n = Math.Min(count, m_nEnd - m_nBegin);
                Array.Copy(m_pData, m_nBegin, buffer, offset, n);
                m_nBegin += n;
                return n;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                Append(buffer, offset, count);
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { return m_nEnd - m_nBegin; } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
