// Part of the game-server stand-in (stubs/GameServer): the client's frame format seen from the
// server side, built on the client's own COctetsStream, Lz4Compress and ARCFourSecurity.
// A frame is u32 word0 | u32 len | body[len]; word0 = id | 0x80000000 (u64 session leads the body)
// | 0x20000000 (u32 seq follows); the body is LZ4-compressed, then the whole frame is RC4'd with
// one continuous keystream per direction and connection (OBBENOR/CProtocolFormatProcessor.cs).
using System;
using OBBENOR;

namespace GameServer
{
    public class CFrame
    {
        public uint m_dwProtocolID;
        public uint m_dwPtcSeq;
        public COctetsStream m_oBody;
    }

    /// <summary>Encodes the frames of one direction of one connection.</summary>
    public class CFrameWriter
    {
        private readonly CSecurity m_pEncryptor;
        private readonly Lz4Compress m_oCompressor = new Lz4Compress();

        public CFrameWriter(COctets oKey)
        {
            if (oKey != null && oKey.Size() > 0)
            {
                m_pEncryptor = new ARCFourSecurity();
                m_pEncryptor.SetParameter(oKey);
            }
        }

        /// <summary>A frame with no session and no seq flag (a server reply; seq 0 is always accepted).</summary>
        public byte[] Encode(uint dwProtocolID, byte[] pBody, int nLen)
        {
            byte[] pCompressed = new byte[2 * nLen + 500];
            int nCompressLen = m_oCompressor.Compress(pBody, 0, nLen, pCompressed, 0);
            if (nCompressLen < 0)
            {
                throw new InvalidOperationException("LZ4 compress failed");
            }

            COctetsStream oFrame = new COctetsStream();
            oFrame.Marshal(dwProtocolID);
            oFrame.Marshal((uint)nCompressLen);
            oFrame.PushBack(pCompressed, (uint)nCompressLen);

            byte[] pOut = new byte[oFrame.Size()];
            Array.Copy(oFrame.Data(), pOut, pOut.Length);
            if (m_pEncryptor != null)
            {
                m_pEncryptor.Update(pOut, 0, (uint)pOut.Length);
            }
            return pOut;
        }
    }

    /// <summary>Decodes the frames of one direction of one connection, fed with the bytes as they arrive.</summary>
    public class CFrameReader
    {
        private const uint MAX_PROTOCOL_LEN = 100 * 1024 * 1024;

        private readonly CSecurity m_pDecryptor;
        private readonly Lz4Compress m_oCompressor = new Lz4Compress();
        private byte[] m_pBuf = new byte[4096];
        private int m_nLen = 0;

        public CFrameReader(COctets oKey)
        {
            if (oKey != null && oKey.Size() > 0)
            {
                m_pDecryptor = new ARCFourSecurity();
                m_pDecryptor.SetParameter(oKey);
            }
        }

        public void Feed(byte[] pData, int nLen)
        {
            if (m_pDecryptor != null)
            {
                m_pDecryptor.Update(pData, 0, (uint)nLen);
            }
            if (m_nLen + nLen > m_pBuf.Length)
            {
                Array.Resize(ref m_pBuf, Math.Max(m_pBuf.Length * 2, m_nLen + nLen));
            }
            Array.Copy(pData, 0, m_pBuf, m_nLen, nLen);
            m_nLen += nLen;
        }

        /// <summary>The next whole frame, or null while one is still incomplete. Throws on a bad frame.</summary>
        public CFrame Next()
        {
            if (m_nLen < 8)
            {
                return null;
            }

            COctetsStream oHead = new COctetsStream();
            oHead.PushBack(m_pBuf, 8);
            uint dwWord0 = 0;
            uint dwLen = 0;
            oHead.UnMarshal(ref dwWord0);
            oHead.UnMarshal(ref dwLen);
            if (dwLen > MAX_PROTOCOL_LEN)
            {
                throw new InvalidOperationException("frame too long: " + dwLen);
            }
            if (m_nLen < 8 + dwLen)
            {
                return null;
            }

            byte[] pPlain = new byte[Math.Max(64, 4 * (int)dwLen)];
            int nPlainLen = 0;
            if (dwLen > 0)
            {
                while ((nPlainLen = m_oCompressor.UnCompress(m_pBuf, 8, (int)dwLen, pPlain, 0)) < 0)
                {
                    if (pPlain.Length >= MAX_PROTOCOL_LEN)
                    {
                        throw new InvalidOperationException("LZ4 inflate failed");
                    }
                    pPlain = new byte[Math.Min(2 * pPlain.Length, (int)MAX_PROTOCOL_LEN)];
                }
            }

            int nFrameLen = 8 + (int)dwLen;
            Array.Copy(m_pBuf, nFrameLen, m_pBuf, 0, m_nLen - nFrameLen);
            m_nLen -= nFrameLen;

            CFrame oFrame = new CFrame();
            oFrame.m_oBody = new COctetsStream();
            oFrame.m_oBody.PushBack(pPlain, (uint)nPlainLen);
            if ((dwWord0 & 0x80000000) != 0)
            {
                ulong qwSessionID = 0;
                oFrame.m_oBody.UnMarshal(ref qwSessionID);
            }
            if ((dwWord0 & 0x20000000) != 0)
            {
                oFrame.m_oBody.UnMarshal(ref oFrame.m_dwPtcSeq);
            }
            oFrame.m_dwProtocolID = dwWord0 & 0x1FFFFFFF;
            return oFrame;
        }
    }
}
