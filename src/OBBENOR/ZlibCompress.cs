/*
 * Compresses and decompresses with zlib, keeping one deflate and one inflate stream for the
 * object's life. Each Compress call continues the same deflate stream and ends with a sync flush.
 * The pieces it returns form one stream, to be inflated in the same order by one decompressor
 * whose state carries between UnCompress calls. Calls on one instance share this state and must
 * not overlap. Results are -1 on failure, 0 for an empty input range, else output's length minus
 * its unused part.
 */
using ComponentAce.Compression.Libs.zlib;

namespace OBBENOR
{
    public class ZlibCompress : ICompressor
    {
        private ZStream m_oZipStream = new ZStream();
        private ZStream m_oUnZipStream = new ZStream();

        public ZlibCompress()
        {
            // -1 selects zlib's default compression level.
            m_oZipStream.deflateInit(-1);
            m_oUnZipStream.inflateInit();
        }

        public int Compress(byte[] input, byte[]output)
        {
            if (input == null)
            {
                return -1;
            }

            return Compress(input, 0, input.Length, output);
        }

        public int Compress(byte[] input, int dwBegin, int dwCount, byte[] output)
        {
            return Compress(input, dwBegin, dwCount, output, 0);
        }

        public int Compress(byte[] input, int dwBegin, int dwCount, byte[] output, int dwOutPutBegin)
        {
            if (dwCount == 0)
            {
                return 0;
            }

            if (input == null)
            {
                return -1;
            }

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

            // Points the stream at the input range and at the free part of output; the stream
            // advances these fields as it works.
            m_oZipStream.avail_in = dwCount;
            m_oZipStream.next_in_index = dwBegin;
            m_oZipStream.next_in = input;

            m_oZipStream.avail_out = output.Length - dwOutPutBegin;
            m_oZipStream.next_out = output;
            m_oZipStream.next_out_index = dwOutPutBegin;

            // Any return code other than 0, zlib's success code, gives -1.
            int ret = m_oZipStream.deflate(zlibConst.Z_SYNC_FLUSH);
            if (ret != 0)
            {
                return -1;
            }

            // A completely filled output buffer counts as failure, since flushed data may not all
            // have fit.
            if (m_oZipStream.avail_out == 0)
            {
                return -1;
            }

            // avail_out counts unused bytes, so a 1024-byte output with 1000 left free gives 24.
            return output.Length-m_oZipStream.avail_out;
        }

        public int UnCompress(byte[] input, byte[] output)
        {
            if (input == null)
            {
                return -1;
            }

            return UnCompress(input, 0, input.Length, output);
        }

        public int UnCompress(byte[] input, int dwBegin, int dwCount, byte[] output)
        {
            return UnCompress(input, dwBegin, dwCount, output, 0);
        }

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

            // Inflation also flushes after the given input and treats any non-zero code or a full
            // output buffer as failure.
            int ret = m_oUnZipStream.inflate(zlibConst.Z_SYNC_FLUSH);
            if (ret != 0)
            {
                return -1;
            }

            if (m_oUnZipStream.avail_out == 0)
            {
                return -1;
            }

            return output.Length - m_oUnZipStream.avail_out;
        }
    }
}
