/*
 * Maps a compressor name to a new ICompressor. The name is trimmed and compared
 * case-insensitively: "zlibstream" gives ZlibCompress and "lz4" gives Lz4Compress, while null or
 * any other name gives null.
 */
using System;

namespace OBBENOR
{
    public class CCompressor
    {
        public CCompressor()
        {
        }

        public static ICompressor CreateCompressor(string strName)
        {
            if (strName == null)
            {
                return null;
            }

            if (strName.ToLower().Trim() == "zlibstream")
            {
                return new ZlibCompress();
            }
            else if (strName.ToLower().Trim() == "lz4")
            {
                return new Lz4Compress();
            }

            return null;
        }
    }
}
