/*
 * Appends copies of byte arrays into a backing array that grows to exactly the needed length, with
 * the used byte count kept separately.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// A growable byte string; Begin() is the backing array, whose first Size() bytes are the content.
    /// </summary>
    public class COctets
    {
        private byte[] m_pData = new byte[0];
        private uint m_dwSize = 0;

        public COctets()
        {
        }

        public COctets(COctets other)
        {
            // Only the other object's used bytes are copied, so the new backing array is exactly
            // that long.
            PushBack(other.m_pData, other.m_dwSize);
        }

        public void PushBack(byte[] pData)
        {
            PushBack(pData, (uint)pData.Length);
        }

        public void PushBack(byte[] pData, uint dwLen)
        {
            if (m_dwSize + dwLen > m_pData.Length)
            {
                // Growth is to the exact new total, not doubled: 3 stored plus 2 appended gives
                // length 5.
                Array.Resize(ref m_pData, (int)(m_dwSize + dwLen));
            }
            Array.Copy(pData, 0, m_pData, m_dwSize, dwLen);
            m_dwSize += dwLen;
        }

        public byte[] Begin()
        {
            return m_pData;
        }

        public uint Size()
        {
            return m_dwSize;
        }
    }
}
