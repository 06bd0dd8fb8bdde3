using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// The static walk grid of a scene, as the client hands it over in SetMapData: mapData[x, y] is
    /// true where the cell can be crossed. A cell is 1 / gridNumPerMeter world units wide, and cell
    /// (0, 0) starts at the ground start point.
    /// </summary>
    public class CBlockInfo
    {
        private bool[,] m_oMapData;
        private int m_nWidth;
        private int m_nHeight;
        private float m_fCoordXiShu;                    //坐标的系数，乘以这个系数为格子坐标

        public float m_fGroundStartX;
        public float m_fGroundLevelY;
        public float m_fGroundStartZ;

        public int Width { get { return m_nWidth; } }
        public int Height { get { return m_nHeight; } }
        public float CoordXiShu { get { return m_fCoordXiShu; } }

        /// <summary>
        /// Keeps the grid and builds the dynamic block proxy (doors) and the navigator over it.
        /// </summary>
        public void Init(CCore pCore, out CDynamicBlockProxy poDynamicBlockProxy, out CNavigate poNavigate,
                         bool[,] mapData, int gridNumPerMeter, float groundStartX, float groundLevelY, float groundStartZ)
        {
            m_oMapData = mapData;
            m_nWidth = mapData.GetLength(0);
            m_nHeight = mapData.GetLength(1);
            m_fCoordXiShu = gridNumPerMeter;
            m_fGroundStartX = groundStartX;
            m_fGroundLevelY = groundLevelY;
            m_fGroundStartZ = groundStartZ;

            poDynamicBlockProxy = new CDynamicBlockProxy();
            if (!poDynamicBlockProxy.Init(this))
            {
                CLogProcessor.Instance().LOG_CRI("CBlockInfo::Init, dynamic block proxy init fail");
            }

            poNavigate = new CNavigate();
            if (!poNavigate.Init(this, groundStartX, groundStartZ, poDynamicBlockProxy))
            {
                CLogProcessor.Instance().LOG_CRI("CBlockInfo::Init, navigate init fail");
            }
        }

        public uint GetRectNumX()
        {
            return (uint)m_nWidth;
        }

        public uint GetRectNumY()
        {
            return (uint)m_nHeight;
        }

        /// <summary>
        /// Cells outside the grid cannot be crossed.
        /// </summary>
        public bool GetCrossable(int x, int y)
        {
            if (m_oMapData == null)
            {
                return false;
            }
            if (x < 0 || x >= m_nWidth || y < 0 || y >= m_nHeight)
            {
                return false;
            }
            return m_oMapData[x, y];
        }

        public bool GetCrossable(CIndex roIndex)
        {
            if (roIndex == null)
            {
                return false;
            }
            return GetCrossable(roIndex.x, roIndex.y);
        }

        private bool _CanStand(int x, int y, CDynamicBlockProxy poDyn)
        {
            if (!GetCrossable(x, y))
            {
                return false;
            }
            if (poDyn != null && poDyn.IsOnDynamicBlock(x, y))
            {
                return false;
            }
            return true;
        }

        private int _IndexX(double dX)
        {
            return (int)Math.Floor((dX - m_fGroundStartX) * m_fCoordXiShu);
        }

        private int _IndexY(double dY)
        {
            return (int)Math.Floor((dY - m_fGroundStartZ) * m_fCoordXiShu);
        }

        private FloatVector3 _NewPoint(double dX, double dY)
        {
            FloatVector3 oPoint = new FloatVector3();
            oPoint.m_fX = (float)dX;
            oPoint.m_fY = m_fGroundLevelY;
            oPoint.m_fZ = (float)dY;
            return oPoint;
        }

        /// <summary>
        /// Walks from (dX, dY) one cell length at a time along dAngle (radians, counter-clockwise
        /// from the x axis). It goes straight for at most dwMaxMoveLineBlockNum steps; a step into a
        /// blocked cell is replaced by a slide along the one axis still free, and at most
        /// dwMaxMoveBlockNum steps are taken in all. The list starts with the start point, then one
        /// point per step. Returns false when not a single step could be taken.
        /// </summary>
        public bool MoveByDirection(double dX, double dY, double dAngle, out List<FloatVector3> roVecTarget,
                                    CDynamicBlockProxy poDyn, uint dwMaxMoveBlockNum, uint dwMaxMoveLineBlockNum)
        {
            roVecTarget = new List<FloatVector3>();
            roVecTarget.Add(_NewPoint(dX, dY));
            if (m_oMapData == null || m_fCoordXiShu <= 0)
            {
                return false;
            }

            double dLen = 1.0 / m_fCoordXiShu;
            double dStepX = Math.Cos(dAngle) * dLen;
            double dStepY = Math.Sin(dAngle) * dLen;
            double dCurX = dX;
            double dCurY = dY;
            uint dwLineSteps = 0;

            for (uint i = 0; i < dwMaxMoveBlockNum; i++)
            {
                double dNextX = dCurX + dStepX;
                double dNextY = dCurY + dStepY;
                if (dwLineSteps < dwMaxMoveLineBlockNum && _CanStand(_IndexX(dNextX), _IndexY(dNextY), poDyn))
                {
                    dwLineSteps++;
                }
                else if (Math.Abs(dStepX) > CNavigate.eps && _CanStand(_IndexX(dCurX + dStepX), _IndexY(dCurY), poDyn))
                {
                    dNextX = dCurX + dStepX;
                    dNextY = dCurY;
                }
                else if (Math.Abs(dStepY) > CNavigate.eps && _CanStand(_IndexX(dCurX), _IndexY(dCurY + dStepY), poDyn))
                {
                    dNextX = dCurX;
                    dNextY = dCurY + dStepY;
                }
                else
                {
                    break;
                }
                dCurX = dNextX;
                dCurY = dNextY;
                roVecTarget.Add(_NewPoint(dCurX, dCurY));
            }

            return roVecTarget.Count > 1;
        }
    }
}
