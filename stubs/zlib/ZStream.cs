// Stands in for ComponentAce's zlib port (ComponentAce.Compression.Libs.zlib: ZStream, zlibConst),
// handing on to System.IO.Compression.ZLibStream. A ZStream keeps one deflate or inflate stream for
// its whole life, fed through zlib's fields (next_in/next_in_index/avail_in,
// next_out/next_out_index/avail_out, total_in/total_out). Z_SYNC_FLUSH hands out everything written
// so far without ending the stream; output that does not fit in avail_out waits for the next call,
// like zlib's pending output.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
    public sealed class zlibConst
    {
        public const int Z_NO_COMPRESSION = 0;
        public const int Z_BEST_SPEED = 1;
        public const int Z_BEST_COMPRESSION = 9;
        public const int Z_DEFAULT_COMPRESSION = -1;

        public const int Z_NO_FLUSH = 0;
        public const int Z_PARTIAL_FLUSH = 1;
        public const int Z_SYNC_FLUSH = 2;
        public const int Z_FULL_FLUSH = 3;
        public const int Z_FINISH = 4;

        public const int Z_OK = 0;
        public const int Z_STREAM_END = 1;
        public const int Z_NEED_DICT = 2;
        public const int Z_ERRNO = -1;
        public const int Z_STREAM_ERROR = -2;
        public const int Z_DATA_ERROR = -3;
        public const int Z_MEM_ERROR = -4;
        public const int Z_BUF_ERROR = -5;
        public const int Z_VERSION_ERROR = -6;

        public static string version()
        {
            return "1.0.2";
        }
    }

    public sealed class ZStream
    {
        public byte[] next_in;
        public int next_in_index;
        public int avail_in;
        public long total_in;

        public byte[] next_out;
        public int next_out_index;
        public int avail_out;
        public long total_out;

        public string msg;

        // deflate side
        private MemoryStream m_deflated;
        private ZLibStream m_deflater;
        private bool m_deflateFinished;

        // inflate side
        private FeedStream m_feed;
        private ZLibStream m_inflater;

        // output made but not yet handed out
        private readonly Queue<byte> m_pending = new Queue<byte>();

        public int deflateInit(int level)
        {
            m_deflated = new MemoryStream();
            m_deflater = new ZLibStream(m_deflated, ToLevel(level), true);
            m_deflateFinished = false;
            m_pending.Clear();
            return zlibConst.Z_OK;
        }

        public int deflateInit(int level, int bits)
        {
            return deflateInit(level);
        }

        public int deflate(int flush)
        {
            if (m_deflater == null && !m_deflateFinished)
                return zlibConst.Z_STREAM_ERROR;
            if (next_out == null || avail_out <= 0)
                return zlibConst.Z_BUF_ERROR;
            if (avail_in > 0 && !m_deflateFinished)
            {
                m_deflater.Write(next_in, next_in_index, avail_in);
                next_in_index += avail_in;
                total_in += avail_in;
                avail_in = 0;
            }
            if (flush == zlibConst.Z_FINISH && !m_deflateFinished)
            {
                m_deflater.Dispose();
                m_deflater = null;
                m_deflateFinished = true;
            }
            else if (flush != zlibConst.Z_NO_FLUSH && m_deflater != null)
            {
                m_deflater.Flush();
            }
            TakeDeflated();
            Deliver();
            if (m_deflateFinished && m_pending.Count == 0)
                return zlibConst.Z_STREAM_END;
            return zlibConst.Z_OK;
        }

        public int deflateEnd()
        {
            if (m_deflater != null)
                m_deflater.Dispose();
            m_deflater = null;
            m_deflated = null;
            m_pending.Clear();
            return zlibConst.Z_OK;
        }

        public int inflateInit()
        {
            m_feed = new FeedStream();
            m_inflater = new ZLibStream(m_feed, CompressionMode.Decompress, true);
            m_pending.Clear();
            return zlibConst.Z_OK;
        }

        public int inflateInit(int w)
        {
            return inflateInit();
        }

        public int inflate(int flush)
        {
            if (m_inflater == null)
                return zlibConst.Z_STREAM_ERROR;
            if (next_out == null || avail_out <= 0)
                return zlibConst.Z_BUF_ERROR;
            long before = total_out;
            if (avail_in > 0)
            {
                m_feed.Add(next_in, next_in_index, avail_in);
                next_in_index += avail_in;
                total_in += avail_in;
                avail_in = 0;
            }
            try
            {
                byte[] buf = new byte[4096];
                while (true)
                {
                    int n = m_inflater.Read(buf, 0, buf.Length);
                    if (n <= 0)
                        break;
                    for (int i = 0; i < n; i++)
                        m_pending.Enqueue(buf[i]);
                }
            }
            catch (InvalidDataException e)
            {
                msg = e.Message;
                return zlibConst.Z_DATA_ERROR;
            }
            Deliver();
            return total_out > before || m_pending.Count > 0 ? zlibConst.Z_OK : zlibConst.Z_BUF_ERROR;
        }

        public int inflateEnd()
        {
            if (m_inflater != null)
                m_inflater.Dispose();
            m_inflater = null;
            m_feed = null;
            m_pending.Clear();
            return zlibConst.Z_OK;
        }

        public void free()
        {
            deflateEnd();
            inflateEnd();
        }

        private void TakeDeflated()
        {
            if (m_deflated == null || m_deflated.Length == 0)
                return;
            foreach (byte b in m_deflated.ToArray())
                m_pending.Enqueue(b);
            m_deflated.SetLength(0);
        }

        private void Deliver()
        {
            while (avail_out > 0 && m_pending.Count > 0)
            {
                next_out[next_out_index++] = m_pending.Dequeue();
                avail_out--;
                total_out++;
            }
        }

        private static CompressionLevel ToLevel(int level)
        {
            if (level == 0)
                return CompressionLevel.NoCompression;
            if (level >= 1 && level <= 3)
                return CompressionLevel.Fastest;
            if (level == 9)
                return CompressionLevel.SmallestSize;
            return CompressionLevel.Optimal;
        }

        /// <summary>The inflater's source: the bytes given so far; reading past them finds nothing (yet).</summary>
        private sealed class FeedStream : Stream
        {
            private readonly Queue<byte> m_data = new Queue<byte>();


            public void Add(byte[] data, int offset, int count)
            {
                for (int i = 0; i < count; i++)
                    m_data.Enqueue(data[offset + i]);
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int n = 0;
                while (n < count && m_data.Count > 0)
                    buffer[offset + n++] = m_data.Dequeue();
                return n;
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
