using System;
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// The send buffer of a TCP link: the main thread writes, the socket thread reads the head and
    /// discards what was sent. Data lives in blocks; a block is never moved or rewritten once
    /// written, so a head segment handed to SendAsync stays valid while later writes append.
    /// </summary>
    public class CSafeMemPipe
    {
        private class CBlock
        {
            public byte[] m_pData;
            public int m_nBegin;    // first unread byte
            public int m_nEnd;      // one past the last written byte
        }

        private LinkedList<CBlock> m_oBlocks = new LinkedList<CBlock>();
        private int m_nSize = 0;
        private uint m_dwMinBlockSize = 4096;
        private uint m_dwMaxSize = uint.MaxValue;
        private CThreadLock m_pLock = null;

        /// <summary>
        /// dwMinSize is the size of a block, dwMaxSize the most bytes the pipe holds; with
        /// bMultiThreading every call takes the pipe's lock.
        /// </summary>
        public bool Init(uint dwMinSize, uint dwMaxSize, bool bMultiThreading)
        {
            if (dwMinSize == 0 || dwMaxSize < dwMinSize)
            {
                return false;
            }

            m_oBlocks.Clear();
            m_nSize = 0;
            m_dwMinBlockSize = dwMinSize;
            m_dwMaxSize = dwMaxSize;
            m_pLock = bMultiThreading ? new CThreadLock() : null;
            return true;
        }

        /// <summary>
        /// Copies the first nLen bytes of pData in; false (nothing written) when they would pass
        /// the maximum size.
        /// </summary>
        public bool Write(byte[] pData, int nLen)
        {
            if (pData == null || nLen < 0 || nLen > pData.Length)
            {
                return false;
            }

            _Lock();
            try
            {
                if ((ulong)m_nSize + (ulong)nLen > m_dwMaxSize)
                {
                    return false;
                }

                int nDone = 0;
                CBlock pLast = m_oBlocks.Last != null ? m_oBlocks.Last.Value : null;
                while (nDone < nLen)
                {
                    if (pLast == null || pLast.m_nEnd == pLast.m_pData.Length)
                    {
                        pLast = new CBlock();
                        pLast.m_pData = new byte[Math.Max((int)m_dwMinBlockSize, nLen - nDone)];
                        m_oBlocks.AddLast(pLast);
                    }

                    int nCopy = Math.Min(nLen - nDone, pLast.m_pData.Length - pLast.m_nEnd);
                    Array.Copy(pData, nDone, pLast.m_pData, pLast.m_nEnd, nCopy);
                    pLast.m_nEnd += nCopy;
                    nDone += nCopy;
                }

                m_nSize += nLen;
                return true;
            }
            finally
            {
                _UnLock();
            }
        }

        /// <summary>
        /// The unread bytes of the head block, in place (not copied); empty when nothing is queued.
        /// </summary>
        public ArraySegment<byte> TryFirstSerialRead()
        {
            _Lock();
            try
            {
                if (m_oBlocks.First == null)
                {
                    return new ArraySegment<byte>();
                }

                CBlock pFirst = m_oBlocks.First.Value;
                return new ArraySegment<byte>(pFirst.m_pData, pFirst.m_nBegin, pFirst.m_nEnd - pFirst.m_nBegin);
            }
            finally
            {
                _UnLock();
            }
        }

        /// <summary>
        /// Drops the first nLen bytes; false (nothing dropped) when fewer are queued.
        /// </summary>
        public bool Discard(int nLen)
        {
            _Lock();
            try
            {
                if (nLen < 0 || nLen > m_nSize)
                {
                    return false;
                }

                m_nSize -= nLen;
                while (nLen > 0)
                {
                    CBlock pFirst = m_oBlocks.First.Value;
                    int nDrop = Math.Min(nLen, pFirst.m_nEnd - pFirst.m_nBegin);
                    pFirst.m_nBegin += nDrop;
                    nLen -= nDrop;

                    // A block is released only once it is full and fully read; the last block
                    // stays to take further writes.
                    if (pFirst.m_nBegin == pFirst.m_nEnd && (pFirst.m_nEnd == pFirst.m_pData.Length || m_oBlocks.Count > 1))
                    {
                        m_oBlocks.RemoveFirst();
                    }
                }
                return true;
            }
            finally
            {
                _UnLock();
            }
        }

        public int Size()
        {
            _Lock();
            try
            {
                return m_nSize;
            }
            finally
            {
                _UnLock();
            }
        }

        private void _Lock()
        {
            if (m_pLock != null)
            {
                m_pLock.Lock();
            }
        }

        private void _UnLock()
        {
            if (m_pLock != null)
            {
                m_pLock.UnLock();
            }
        }
    }
}
