/*
 * Wraps the K4os LZ4 block codec behind ICompressor, writing into a caller-supplied output array
 * from an offset. The shorter overloads use the whole input array and output offset zero. Results
 * are the bytes written on success, 0 for an empty input range, and -1 for the failures checked
 * here.
 */
using System;
using K4os.Compression.LZ4;

namespace OBBENOR
{
    public class Lz4Compress : ICompressor
    {
        public Lz4Compress()
        {
        }

        public int Compress(byte[] input, byte[] output)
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

            // Capacity is output.Length - dwOutPutBegin, so with a 100-byte output and offset 10
            // the codec may write at most 90 bytes.
            int iDestLen = LZ4Codec.Encode(input, dwBegin, dwCount, output, dwOutPutBegin, output.Length - dwOutPutBegin);

            if(iDestLen == 0)
            {
                return -1;
            }

            return iDestLen;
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

            int iDestLen = 0;
            // Malformed input can surface as an exception or as a non-positive count, and both
            // become -1, so callers see one failure value.
            try{
                iDestLen = LZ4Codec.Decode(input, dwBegin, dwCount, output, dwOutputBegin, output.Length - dwOutputBegin);
            }catch(Exception)
            {
                return -1;
            }

            if (0 >= iDestLen)
            {
                return -1;
            }

            return iDestLen;
        }
    }
}
