/*
 * Tracks dynamic obstacles on a grid of rectangles by counting how many blocks occupy each cell.
 * Cells are grouped into 10 by 10 chunks held in a flat table that Init sizes from the CBlockInfo
 * rectangle counts, so Init must run first. A chunk is created when the first block lands in it
 * and dropped once its total returns to zero. AddDynamicBlock stores a block's coordinate under a
 * numeric ID and increments the cell count. RemoveDynamicBlock takes that ID, decrements the count
 * and recycles the ID. IsBlocked reports whether a cell's count is non-zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    /// <summary>
    /// Remembers where one placed block sits, so that its cell can be found again when it is
    /// removed.
    /// </summary>
    public class CGridDynamicBlock : IDeepCopy
    {
        public object DeepCopy()
        {
            CGridDynamicBlock pBlock = new CGridDynamicBlock();
            pBlock.m_pBlockIndex = (CIndex) m_pBlockIndex.DeepCopy();
            return pBlock;
        }
        public CIndex m_pBlockIndex;
    }

    public class CChunkDynamicInfo
    {
        /// <summary>
        /// Shares the map's chunk size so both classes agree on the 10 by 10 cell layout.
        /// </summary>
        public static readonly uint CHUNK_SIZE1 = CMapdynamicinfo.CHUNK_SIZE1;
        public CChunkDynamicInfo()
        {

        }
        public void Clear()
        {
            // Replaces the counts with a fresh all-zero array and resets the total, so the total
            // again equals the sum of the cells.
            m_dwCellValue = new uint[CHUNK_SIZE1, CHUNK_SIZE1];
            m_qwTotalCount = 0;
        }
        public long GetTotal()
        {
            return m_qwTotalCount;
        }
        public uint GetValue(int x, int y)
        {
            return m_dwCellValue[x, y];
        }
        public bool SetValue(int x, int y, uint rValue)
        {
            // The difference is taken in long so that lowering a count works: setting a cell from
            // 3 to 1 adds -2 to the total.
            long offset = (long)rValue - m_dwCellValue[x, y];
            m_qwTotalCount += offset;
            m_dwCellValue[x, y] = rValue;
            return true;
        }
        private long m_qwTotalCount;

        private uint[,] m_dwCellValue = new uint[CHUNK_SIZE1, CHUNK_SIZE1];
    }

    // 动态信息内存块
    public class CMapdynamicinfo
    {
        public static readonly uint CHUNK_SIZE1 = 10;
        public CMapdynamicinfo()
        {

        }
        public bool Init(CBlockInfo poBlockinfo)
        {
            if (poBlockinfo == null)
            {
                return false;
            }

            m_poBlockinfo = poBlockinfo;

            // calculate chunk x,y number
            m_dwChunkNumX = (uint)poBlockinfo.GetRectNumX() / CHUNK_SIZE1;
            // Rounds up so that a partial chunk at the edge still gets a slot: 25 rectangles
            // across give 2 full chunks, then 3 chunk columns.
            if (poBlockinfo.GetRectNumX() % CHUNK_SIZE1 != 0)
            {
                m_dwChunkNumX++;
            }

            m_dwChunkNumY = (uint)poBlockinfo.GetRectNumY() / CHUNK_SIZE1;
            if (poBlockinfo.GetRectNumY() % CHUNK_SIZE1 != 0)
            {
                m_dwChunkNumY++;
            }

            // grid dynamic block index
            m_oVecGridDynamicBlock = new List<CGridDynamicBlock>();
            m_oVecGridDynamicBlockMagic = new List<ulong>();
            // Freed IDs are taken from the front of this list by CreateGridDynamicBlock.
            m_oVecFreeGridDynamicBlockID = new List<int>();
            // see to unnormal
            m_oVecGridDynamicBlock.Add(null);

            // create chunk dynamic control table
            m_pChunkDynamicInfoTable = new CChunkDynamicInfo[m_dwChunkNumX * m_dwChunkNumY];

            // Slot 0 of the block list holds null from the start, so no valid block ID is 0 and
            // AddDynamicBlock can use 0 to signal failure.
            return true;
        }

        // need lock
        private bool GetChunkIndex(int x, int y, ref uint rChunkIndex)
        {
            // The ushort cast wraps a negative coordinate to a large value: -1 becomes 65535,
            // chunk 6553, which fails the range check unless the grid has that many chunks.
            uint xChunk = (ushort)x / CHUNK_SIZE1;
            uint yChunk = (ushort)y / CHUNK_SIZE1;
            if (xChunk < m_dwChunkNumX
                && yChunk < m_dwChunkNumY)
            {
                // The table is laid out column-major: with 3 chunk rows, cell (23, 7) falls in
                // chunk column 2, row 0, giving index 2 * 3 + 0 = 6.
                rChunkIndex = xChunk * m_dwChunkNumY + yChunk;
                return true;
            }
            return false;
        }

        // need lock
        private CChunkDynamicInfo GetChunkDynamicInfo(uint dwChunkIndex)
        {
            // Returns null both for an out-of-range index and for a chunk that has not been
            // created yet.
            if (dwChunkIndex < m_dwChunkNumX * m_dwChunkNumY)
            {
                return m_pChunkDynamicInfoTable[dwChunkIndex];
            }
            return null;
        }

        // need lock
        private bool CreateChunkDynamicInfo(uint dwChunkIndex)
        {
            if (dwChunkIndex >= m_dwChunkNumX * m_dwChunkNumY)
            {
                return false;
            }
            // Refuses to replace an existing chunk, which would throw away its counts.
            if (m_pChunkDynamicInfoTable[dwChunkIndex] != null)
            {
                return false;
            }

            m_pChunkDynamicInfoTable[dwChunkIndex] = new CChunkDynamicInfo();
            m_pChunkDynamicInfoTable[dwChunkIndex].Clear();
            return true;
        }

        // need lock
        private bool ReleaseChunkDynamicInfo(uint dwChunkIndex)
        {
            if (dwChunkIndex >= m_dwChunkNumX * m_dwChunkNumY)
            {
                return false;
            }

            // The chunk and its counts are dropped, and a later add recreates it from zeros.
            m_pChunkDynamicInfoTable[dwChunkIndex] = null;

            return true;
        }

        // need lock
        private ulong CreateGridDynamicBlock(out CGridDynamicBlock pGridDynamicBlock)
        {
            // IDs freed by ReleaseGridDynamicBlock are reused before the list grows, the earliest
            // freed ID first.
            if (m_oVecFreeGridDynamicBlockID.Count() != 0)
            {
                int dwFreeBlock = m_oVecFreeGridDynamicBlockID[0];
                m_oVecFreeGridDynamicBlockID.RemoveAt(0);

                // get grid dynamic block
                pGridDynamicBlock = new CGridDynamicBlock();
                m_oVecGridDynamicBlock[dwFreeBlock] = pGridDynamicBlock;

                // calculate dynamic block id
                return (ulong)(dwFreeBlock);
            }

            // Because slot 0 holds null from Init, the first newly appended ID is 1.
            int dwBlock = m_oVecGridDynamicBlock.Count();
            // allocate a new one
            pGridDynamicBlock = new CGridDynamicBlock();
            m_oVecGridDynamicBlock.Add(pGridDynamicBlock);

            // calculate dynamic block id
            return (ulong)dwBlock;
        }

        // need lock
        private void ReleaseGridDynamicBlock(ulong qwDynamicBlockID)
        {
            if (m_oVecGridDynamicBlock.Count() <= (int)qwDynamicBlockID)
            {
                return;
            }

            // The ID goes on the free list and its slot is cleared, so GetGridDynamicBlock returns
            // null for it until the ID is handed out again.
            m_oVecFreeGridDynamicBlockID.Add((int)qwDynamicBlockID);

            m_oVecGridDynamicBlock[(int)qwDynamicBlockID] = null;
        }

        // need lock
        private CGridDynamicBlock GetGridDynamicBlock(ulong qwDynamicBlockID)
        {
            if (m_oVecGridDynamicBlock.Count() <= (int)qwDynamicBlockID)
            {
                return null;
            }

            // get block
            return m_oVecGridDynamicBlock[(int)qwDynamicBlockID];
        }

        /// <summary>
        /// Returns the new block ID. It returns 0 if Init has not run, if the coordinate lies
        /// outside the chunk grid, or if a step fails.
        /// </summary>
        public ulong AddDynamicBlock(CIndex roIndex)
        {
            if (m_poBlockinfo == null)
            {
                return 0;
            }
            // caculate chunk index
            uint dwChunkIndex = 0;
            bool bok = GetChunkIndex(roIndex.x, roIndex.y, ref dwChunkIndex);

            if (!bok)
            {
                return 0;
            }

            // get chunk info
            CChunkDynamicInfo pChunkDynamicInfo = GetChunkDynamicInfo(dwChunkIndex);

            // need new chunk
            if (pChunkDynamicInfo == null)
            {
                // This is the first block in the chunk, so the chunk is created with all-zero
                // counts before the increment.
                if (!CreateChunkDynamicInfo(dwChunkIndex))
                {
                    return 0;
                }

                pChunkDynamicInfo = GetChunkDynamicInfo(dwChunkIndex);
                if (pChunkDynamicInfo == null)
                {
                    return 0;
                }


            }

            // allocate grid dynamic block
            CGridDynamicBlock pGridDynamicBlock = null;
            ulong qwDynamicBlockID = CreateGridDynamicBlock(out pGridDynamicBlock);
            if (pGridDynamicBlock == null)
            {
                return 0;
            }

            // fill info
            pGridDynamicBlock.m_pBlockIndex = (CIndex)roIndex.DeepCopy();
            // add dynamic cell info
            uint dwValue = 0;
            // The cell offset within the chunk is the remainder by 10, so (23, 7) uses cell (3, 7)
            // of its chunk.
            dwValue = pChunkDynamicInfo.GetValue((int)(roIndex.x % CHUNK_SIZE1),
                                                 (int)(roIndex.y % CHUNK_SIZE1));
            // A count rather than a flag lets several blocks share one cell, and the cell stays
            // blocked until every one of them is removed.
            uint dwNewValue = (uint)(dwValue + 1);

            if (!pChunkDynamicInfo.SetValue((int)(roIndex.x % CHUNK_SIZE1),
                                            (int)(roIndex.y % CHUNK_SIZE1),
                                            dwNewValue))
            {
                // release dynamic block
                ReleaseGridDynamicBlock(qwDynamicBlockID);

                return 0;
            }

            return qwDynamicBlockID;
        }

        // need lock
        public bool RemoveDynamicBlock(ulong qwDynamicBlockID)
        {
            // get dynamic block

            CGridDynamicBlock pDynamicBlock = GetGridDynamicBlock(qwDynamicBlockID);
            // An unknown or already released ID gives null here, so the call returns false without
            // changing any count.
            if (pDynamicBlock == null)
            {
                return false;
            }

            if (m_poBlockinfo == null)
            {
                return false;
            }

            // get block index
            CIndex roIndex = pDynamicBlock.m_pBlockIndex;

            // caculate chunk index
            uint dwChunkIndex = 0;
            if (!GetChunkIndex(roIndex.x, roIndex.y, ref dwChunkIndex))
            {
                return false;
            }

            // get chunk info
            CChunkDynamicInfo pChunkDynamicInfo = GetChunkDynamicInfo(dwChunkIndex);
            if (pChunkDynamicInfo == null)
            {
                return false;
            }


            uint dwValue = 0;
            dwValue = pChunkDynamicInfo.GetValue((int)(roIndex.x % CHUNK_SIZE1),
                                                 (int)(roIndex.y % CHUNK_SIZE1));
            uint dwNewValue = (uint)(dwValue - 1);

            if (!pChunkDynamicInfo.SetValue((int)(roIndex.x % CHUNK_SIZE1),
                                            (int)(roIndex.y % CHUNK_SIZE1),
                                            dwNewValue))
            {
                // relase dynamic block
                ReleaseGridDynamicBlock(qwDynamicBlockID);

                return false;
            }

            // The ID is recycled after a successful decrement, and the same number may later name
            // a different block.
            ReleaseGridDynamicBlock(qwDynamicBlockID);

            // remove chunk if no emlement

            if (pChunkDynamicInfo.GetTotal() == 0)
            {
                // Releasing the emptied chunk keeps only chunks that hold blocks allocated.
                // IsBlocked already reads a missing chunk as unblocked.
                ReleaseChunkDynamicInfo(dwChunkIndex);
            }

            return true;
        }

        /// <summary>
        /// Coordinates outside the grid, or inside a chunk that has no blocks, read as not blocked.
        /// </summary>
        public bool IsBlocked(CIndex roIndex)
        {
            if (m_poBlockinfo == null)
            {
                return false;
            }
            // caculate chunk index
            uint dwChunkIndex = 0;
            bool bok = GetChunkIndex(roIndex.x, roIndex.y, ref dwChunkIndex);

            if (!bok)
            {
                return false;
            }

            // get chunk info
            CChunkDynamicInfo pChunkDynamicInfo = GetChunkDynamicInfo(dwChunkIndex);

            if (pChunkDynamicInfo == null)
            {
                return false;
            }
            uint dwValue = 0;
            dwValue = pChunkDynamicInfo.GetValue((int)(roIndex.x % CHUNK_SIZE1),
                                                 (int)(roIndex.y % CHUNK_SIZE1));
            if (dwValue == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Performs the same lookup as the CIndex overload, but takes the coordinates directly.
        /// </summary>
        public bool IsBlocked(int idx, int idy)
        {
            if (m_poBlockinfo == null)
            {
                return false;
            }
            uint dwChunkIndex = 0;
            bool bok = GetChunkIndex(idx, idy, ref dwChunkIndex);

            if (!bok)
            {
                return false;
            }

            // get chunk info
            CChunkDynamicInfo pChunkDynamicInfo = GetChunkDynamicInfo(dwChunkIndex);

            if (pChunkDynamicInfo == null)
            {
                return false;
            }
            uint dwValue = 0;
            dwValue = pChunkDynamicInfo.GetValue((int)(idx % CHUNK_SIZE1),
                                                 (int)(idy % CHUNK_SIZE1));
            if (dwValue == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// The number of chunk columns and rows, fixed by Init. Their product is the length of the
        /// chunk table.
        /// </summary>
        private uint m_dwChunkNumX;
        private uint m_dwChunkNumY;
        private CBlockInfo m_poBlockinfo;
        /// <summary>
        /// Indexed by block ID. A null entry is either slot 0 or a released ID waiting to be
        /// reused.
        /// </summary>
        private List<CGridDynamicBlock> m_oVecGridDynamicBlock;
        private List<ulong> m_oVecGridDynamicBlockMagic;
        private List<int> m_oVecFreeGridDynamicBlockID;

        /// <summary>
        /// Holds one entry per chunk, which stays null until a block is added there.
        /// </summary>
        private CChunkDynamicInfo[] m_pChunkDynamicInfoTable;
    }
}
