using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// A block shape: the cells it covers, as offsets from the cell its centre lies in.
    /// </summary>
    public class CMouldBlock
    {
        public List<CIndex> m_oVecCellOffset = new List<CIndex>();
    }

    /// <summary>
    /// Blocks laid over the static grid at run time (closed doors). Each placed mould takes one
    /// dynamic block per covered cell in CMapdynamicinfo; the proxy hands out one ID for the whole
    /// mould, starting at 1, so 0 means failure.
    /// </summary>
    public class CDynamicBlockProxy
    {
        private class CMouldBlockRecord
        {
            public List<ulong> m_oVecDynamicBlockID = new List<ulong>();
            public int m_nReason;
            public int m_nLayer;
        }

        private CMapdynamicinfo m_oMapDynamicInfo = new CMapdynamicinfo();
        private CBlockInfo m_poBlockInfo;
        private Dictionary<uint, CMouldBlockRecord> m_oMapMouldBlock = new Dictionary<uint, CMouldBlockRecord>();
        private uint m_dwMouldBlockIDGen = 1;

        public bool Init(CBlockInfo poBlockInfo)
        {
            m_poBlockInfo = poBlockInfo;
            m_oMapMouldBlock.Clear();
            m_dwMouldBlockIDGen = 1;
            return m_oMapDynamicInfo.Init(poBlockInfo);
        }

        /// <summary>
        /// A rectangle dWidth by dHeight centred on (dPosX, dPosY), both relative to the ground
        /// start, turned by dAngle radians. Every cell whose centre lies inside the rectangle is
        /// covered; a rectangle too small to hold a cell centre covers its centre cell.
        /// </summary>
        public CMouldBlock CreateBoundBoxMouldBlock(double dPosX, double dPosY, double dWidth, double dHeight, double dAngle)
        {
            CMouldBlock oMould = new CMouldBlock();
            float fXiShu = m_poBlockInfo.CoordXiShu;
            // Same rounding as the caller's anchor cell, so the offsets line up with it.
            int nCenterX = (short)(dPosX * fXiShu);
            int nCenterY = (short)(dPosY * fXiShu);
            double dCos = Math.Cos(dAngle);
            double dSin = Math.Sin(dAngle);
            double dHalfW = dWidth * 0.5;
            double dHalfH = dHeight * 0.5;
            int nRange = (int)Math.Ceiling(Math.Sqrt(dHalfW * dHalfW + dHalfH * dHalfH) * fXiShu) + 1;

            for (int i = -nRange; i <= nRange; i++)
            {
                for (int j = -nRange; j <= nRange; j++)
                {
                    double dCellX = (nCenterX + i + 0.5) / fXiShu - dPosX;
                    double dCellY = (nCenterY + j + 0.5) / fXiShu - dPosY;
                    double dU = dCellX * dCos + dCellY * dSin;
                    double dV = -dCellX * dSin + dCellY * dCos;
                    if (Math.Abs(dU) <= dHalfW && Math.Abs(dV) <= dHalfH)
                    {
                        oMould.m_oVecCellOffset.Add(new CIndex(i, j));
                    }
                }
            }
            if (oMould.m_oVecCellOffset.Count == 0)
            {
                oMould.m_oVecCellOffset.Add(new CIndex(0, 0));
            }
            return oMould;
        }

        /// <summary>
        /// Places the mould with its centre cell on roCenter. Cells off the grid are skipped. Returns
        /// the mould block ID, or 0 when no cell could be blocked.
        /// </summary>
        public uint AddMouldBlock(CMouldBlock poMould, int nReason, int nLayer, CIndex roCenter)
        {
            if (poMould == null || roCenter == null)
            {
                return 0;
            }
            CMouldBlockRecord oRecord = new CMouldBlockRecord();
            oRecord.m_nReason = nReason;
            oRecord.m_nLayer = nLayer;
            for (int i = 0; i < poMould.m_oVecCellOffset.Count; i++)
            {
                CIndex oCell = new CIndex(roCenter.x + poMould.m_oVecCellOffset[i].x, roCenter.y + poMould.m_oVecCellOffset[i].y);
                if (oCell.x < 0 || oCell.y < 0 || oCell.x >= m_poBlockInfo.Width || oCell.y >= m_poBlockInfo.Height)
                {
                    continue;
                }
                ulong qwID = m_oMapDynamicInfo.AddDynamicBlock(oCell);
                if (qwID != 0)
                {
                    oRecord.m_oVecDynamicBlockID.Add(qwID);
                }
            }
            if (oRecord.m_oVecDynamicBlockID.Count == 0)
            {
                CLogProcessor.Instance().LOG_WRN("AddMouldBlock: no cell blocked at {0} reason {1} layer {2}", roCenter.ToString(), nReason, nLayer);
                return 0;
            }
            uint dwID = m_dwMouldBlockIDGen++;
            m_oMapMouldBlock[dwID] = oRecord;
            return dwID;
        }

        /// <summary>
        /// Frees every cell of the mould. An unknown ID returns false.
        /// </summary>
        public bool ReleaseDynamicMouldBlock(uint dwID)
        {
            CMouldBlockRecord oRecord;
            if (!m_oMapMouldBlock.TryGetValue(dwID, out oRecord))
            {
                return false;
            }
            for (int i = 0; i < oRecord.m_oVecDynamicBlockID.Count; i++)
            {
                m_oMapDynamicInfo.RemoveDynamicBlock(oRecord.m_oVecDynamicBlockID[i]);
            }
            m_oMapMouldBlock.Remove(dwID);
            return true;
        }

        public bool IsOnDynamicBlock(int x, int y)
        {
            return m_oMapDynamicInfo.IsBlocked(x, y);
        }

        public bool IsOnDynamicBlock(CIndex roIndex)
        {
            if (roIndex == null)
            {
                return false;
            }
            return m_oMapDynamicInfo.IsBlocked(roIndex);
        }
    }
}
