/*
 * Plans movement on a grid over the ground. World X/Z positions become cell indices by subtracting
 * the ground origin and scaling by the coefficient, and cell indices map back to cell centres.
 * GetCrossRect lists the cells a segment passes through. CheckAbleCross tests those cells against
 * the static block data and, optionally, the dynamic block proxy. When the straight line is
 * blocked, FindPath runs an eight-way A* search and MakeRoute straightens its result. Init must
 * run first; the search arrays, queue and node pool are shared instance state that each search
 * leaves reset for the next.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

namespace GameCore
{
    public class CNavigate
    {
        /// <summary>
        /// Tolerance used by Sgn, to nudge boundary points back into the cell being left in
        /// GetCrossRect, and as the stopping width of the bisection in FindLongestWalkable.
        /// </summary>
        public static readonly double eps = 0.01;
        /// <summary>
        /// Neighbour offsets (dx, dy): entries 0 to 3 are the four orthogonal steps and 4 to 7 the
        /// diagonals; FindPath relies on the orthogonal ones coming first.
        /// </summary>
        public static readonly int[,] blockDir = new int[,]{{0,-1},{-1,0},{0,1},{1,0},{-1,-1},{-1,1},{1,1},{1,-1}};
        /// <summary>
        /// For each orthogonal direction 0 to 3, the two diagonal directions that share its offset,
        /// e.g. row 0 (0,-1) pairs with 7 (1,-1) and 4 (-1,-1); a blocked orthogonal cell therefore
        /// bars both diagonals beside it, so paths never cut a blocked corner.
        /// </summary>
        public static readonly int[,] blockIdx = new int[,]{{7,4},{4,5},{5,6},{6,7}};
        public float    m_fGroundStartX;                                    //存储的起始点X坐标
        public float    m_fGroundStartZ;                                    //存储的起始点Z坐标
        CBlockInfo           m_pBlockInfo;                                               //保存的动态链接库的指针
        CDynamicBlockProxy  m_pDynBlockProxy;
        float                m_fCoordXiShu;         //坐标的系数，乘以这个系数为相对的Index坐标
        public int Width 
        {
            get { return m_nWidth; } 
        }               //动态链接库查询的格子数
        public int Height 
        { 
            get { return m_nHeight; } 
        }              //动态链接库查询的格子数
        public float CoordXiShu
        {
            get { return m_fCoordXiShu; }
        }
        public float LenPerRect
        {
            get { return m_fLenPerRect; }
        }
        int                  m_nWidth;
        int                  m_nHeight;
        float                m_fLenPerRect;             //每一个格子的宽度
        /// <summary>
        /// Count of pooled nodes currently handed out; the next free node sits at this index.
        /// </summary>
        public int m_nTopBufferMapNode;                                   //Buffer的Top指针
        public List<CMapNode> m_oBufferMapNode = new List<CMapNode>();       //Buffer的缓存
        /// <summary>
        /// Open list of the A* search; FindPath clears it before each run.
        /// </summary>
        CPriorityQueue m_oQue = new CPriorityQueue();
        /// <summary>
        /// Closed set per cell, indexed x*Height+y like nMinCost; only the entries listed in
        /// usedIdx are reset after a search.
        /// </summary>
        bool[] bSearched;
        /// <summary>
        /// Cell indices whose nMinCost or bSearched entries were touched during the current search,
        /// so they can be zeroed without clearing the whole grid.
        /// </summary>
        List<int> usedIdx = new List<int>();
        /// <summary>
        /// Best known path cost per cell, 0 meaning not yet reached; a popped node whose cost
        /// differs is a stale duplicate and is skipped.
        /// </summary>
        int[] nMinCost;
        /// <summary>
        /// Per-expansion flags where true marks a diagonal direction as forbidden because an
        /// orthogonal neighbour beside it is blocked.
        /// </summary>
        bool[] diaWalkable = new bool[8];
        /// <summary>
        /// Returns 1, -1 or 0, treating values within eps of zero as zero, e.g. 0.005 gives 0.
        /// </summary>
        public static int Sgn(Double x)
        {
            return (x > eps) ? 1 : (x < -eps) ? -1 : 0;
        }

        /// <summary>
        /// Returns false only for null block info; the arrays sized Width*Height here are what
        /// FindPath indexes, so Init must run again if the grid size changes.
        /// </summary>
        public Boolean Init( CBlockInfo blockinfo, float groundStartX, float groundStartZ ,CDynamicBlockProxy poDyn )
        {
            if (blockinfo == null)
            {
                return false;
            }
            m_pDynBlockProxy = poDyn;
            m_fGroundStartX = groundStartX;
            m_fGroundStartZ = groundStartZ;
            m_pBlockInfo = blockinfo;
            m_fCoordXiShu = blockinfo.CoordXiShu;
            // Cell width is the inverse of the coefficient, e.g. a coefficient of 2 gives cells
            // 0.5 wide.
            m_fLenPerRect = 1.0f / m_fCoordXiShu;
            m_nWidth = blockinfo.Width;
            m_nHeight = blockinfo.Height;
            m_oQue.Init();
            bSearched = new bool[m_nWidth*m_nHeight];
            nMinCost = new int[m_nWidth * m_nHeight];
            m_oBufferMapNode.Clear();
            // The pool keeps one ready node, and a top index of 0 means none is in use.
            m_oBufferMapNode.Add(new CMapNode());
            m_nTopBufferMapNode = 0;
            
            return true;
        }



        /// <summary>
        /// Hands out pooled nodes in order, reusing ones from earlier searches before allocating;
        /// once more than 8000 are in use it returns null instead of growing, which FindPath treats
        /// as a neighbour it cannot expand.
        /// </summary>
        public CMapNode GetFreeMapNode()
        {
            if (m_nTopBufferMapNode < m_oBufferMapNode.Count)
            {
                m_nTopBufferMapNode++;
                return m_oBufferMapNode[m_nTopBufferMapNode - 1];
            }
            if (m_nTopBufferMapNode > 8000)
            {
                return null;
            }
            m_oBufferMapNode.Add(new CMapNode());
            m_nTopBufferMapNode++;

            return m_oBufferMapNode[m_nTopBufferMapNode - 1];
        }

        /// <summary>
        /// Marks every pooled node free again without clearing it, so each reused node must be
        /// overwritten, as FindPath does with SetData.
        /// </summary>
        public void ClearFreeMapNode()
        {
            m_nTopBufferMapNode = 0;
        }

        /// <summary>
        /// Returns the world X of the cell centre: with origin 0 and cell width 0.5, cell 3 maps to
        /// 1.5 + 0.25 = 1.75.
        /// </summary>
        public float GetRealCoordX( CIndex ct )
        {
            return ct.x * LenPerRect + LenPerRect*0.5f + m_fGroundStartX;
        }

        public float GetRealCoordX( int idx )
        {
            return idx * LenPerRect + LenPerRect * 0.5f + m_fGroundStartX;
        }

        /// <summary>
        /// Same as the X version but measured from the Z origin, which this class calls Y.
        /// </summary>
        public float GetRealCoordY( CIndex ct )
        {
            return ct.y * LenPerRect + LenPerRect*0.5f + m_fGroundStartZ;
        }

        public float GetRealCoordY(int idy)
        {
            return idy * LenPerRect + LenPerRect * 0.5f + m_fGroundStartZ;
        }

        /// <summary>
        /// Floors rather than truncates, so a point just left of the origin lands in cell -1, not
        /// 0; e.g. 1.75 with coefficient 2 gives floor(3.5) = 3.
        /// </summary>
        public int GetIndexX( float zb )
        {
            int nRet = (int)System.Math.Floor((   zb - m_fGroundStartX)*CoordXiShu );
            return nRet;
        }

        public int GetIndexY( float zb)
        {
            int nRet = (int)System.Math.Floor((   zb - m_fGroundStartZ)*CoordXiShu );
            return nRet;
        }

        /// <summary>
        /// The point's y is measured against the Z origin, matching GetIndexY.
        /// </summary>
        public CIndex GetIndex(CGeometry2D.CPoint pts)
        {
            int X = (int)System.Math.Floor(   (pts.x - m_fGroundStartX) * CoordXiShu );
            int Y = (int)System.Math.Floor(   (pts.y - m_fGroundStartZ) * CoordXiShu );

            return CBlockResMgr.Instance.NewCIndex(X, Y);
        }

        public CIndex GetIndex(double pox, double poy)
        {
            int X = (int)System.Math.Floor(   (pox - m_fGroundStartX) * CoordXiShu );
            int Y = (int)System.Math.Floor(   (poy - m_fGroundStartZ) * CoordXiShu );

            return CBlockResMgr.Instance.NewCIndex(X, Y);
        }

        /// <summary>
        /// Returns the point's own cell if it is statically crossable; otherwise it scans the
        /// square of side 2*radius+1 row by row from (-radius,-radius) and moves the index to the
        /// first crossable cell, ignoring dynamic blocks. With radius 0 only the cell itself is
        /// tested, and null means nothing free was found.
        /// </summary>
        CIndex GetNoBlockIndex(CGeometry2D.CPoint pts, int radius)
        {
            CIndex p = GetIndex(pts);
            if (m_pBlockInfo.GetCrossable(p))
            {
                return p;
            }
            for (int i = -radius; i <= radius; i++)
            {
                for (int j = -radius; j <= radius; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }
                    if (m_pBlockInfo.GetCrossable(p.x + i, p.y + j))
                    {
                        p.x += i;
                        p.y += j;
                        return p;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lists the cells a segment passes through in order from the start cell, clearing roIndex
        /// first and stopping after rectCnt cells. Points in one cell, column or row give a
        /// straight run. Otherwise it walks column by column, tracking the segment's Z where it
        /// leaves each column and adding every row crossed there. Example with origin 0 and cell
        /// width 1: from (0.2,0.2) to (1.3,1.4) it adds (0,0), (0,1), then (1,1). Returns false,
        /// with the list empty, if the first exit cell falls outside the start column.
        /// </summary>
        public bool GetCrossRect(CGeometry2D.CPoint start, CGeometry2D.CPoint end, ref List<CIndex> roIndex,int rectCnt = 99999)
        {
            int nCnt = 0;
            roIndex.Clear();
            CIndex csIdx = GetIndex(start);
            CIndex edIdx = GetIndex(end);
            
            if (csIdx.Equals(edIdx))
            {
                nCnt++;
                roIndex.Add(csIdx);
                return true;
            }
            int dx = 1;
            int dy = 1;
            if (end.x < start.x)
            {
                dx = -1;
            }
            if (end.y < start.y)
            {
                dy = -1;
            }
            // 特别注意那些恰好踩在边界上使得取整时有问题的点
            if (csIdx.x == edIdx.x)
            {
                // Walks rows toward the end row, inclusive, in whichever direction dy points.
                if (dy > 0)
                {
                    for (int y = csIdx.y; y <= edIdx.y; y++)
                    {
                        nCnt++;
                        roIndex.Add(CBlockResMgr.Instance.NewCIndex(csIdx.x, y));
                        if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                            break;
                    }
                }
                else
                {
                    for (int y = csIdx.y; y >= edIdx.y; y--)
                    {
                        nCnt++;
                        roIndex.Add(CBlockResMgr.Instance.NewCIndex(csIdx.x, y));
                        if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                            break;
                    }
                }
                return true;
            }
            if (csIdx.y == edIdx.y)
            {
                if (dx > 0)
                {
                    for (int x = csIdx.x; x <= edIdx.x; x++)
                    {
                        nCnt++;
                        roIndex.Add(CBlockResMgr.Instance.NewCIndex(x, csIdx.y));
                        if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                            break;
                    }
                }
                else
                {
                    for (int x = csIdx.x; x >= edIdx.x; x--)
                    {
                        nCnt++;
                        roIndex.Add(CBlockResMgr.Instance.NewCIndex(x, csIdx.y));
                        if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                            break;
                    }
                }
                return true;
            }
            int y1, x1;
            // Absolute slope; equal X values never reach here because they give the same column,
            // which was handled above.
            float k = System.Math.Abs((float)((end.y - start.y) / (end.x - start.x)));
            // X of the boundary crossed when leaving the start column: the cell centre plus half a
            // cell in the travel direction.
            float tx = GetRealCoordX(csIdx) + LenPerRect * 0.5f * dx;
            // Z at that boundary, from the start point and the slope.
            float ty = (float)(start.y + dy * k * System.Math.Abs(tx - start.x));
            // Stepping eps back across the boundary picks the cell still in the start column,
            // which is the last cell the segment occupies there.
            CIndex bigN = GetIndex(tx - eps * dx, ty);
            if (bigN.x != csIdx.x)
            {
                return false;
            }
            if (dy > 0)
            {
                for (int y = csIdx.y; y <= bigN.y; y++)
                {
                    nCnt++;
                    roIndex.Add(CBlockResMgr.Instance.NewCIndex(bigN.x, y));
                    if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                        return true;
                }
            }
            else
            {
                for (int y = csIdx.y; y >= bigN.y; y--)
                {
                    nCnt++;
                    roIndex.Add(CBlockResMgr.Instance.NewCIndex(bigN.x, y));
                    if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                        return true;
                }
            }
            // Each full middle column adds one column width of rise to ty; the rows from the
            // previous exit row to the new one are the cells crossed in that column, and bigN.y
            // carries over as the first row of the next column.
            if (dx > 0)
            {
                for (int x = csIdx.x + 1; x < edIdx.x; x++)
                {
                    y1 = bigN.y;
                    ty += k * LenPerRect * dy;
                    bigN.y = GetIndexY((float)(ty - eps * dy));
                    bigN.x += dx;
                    if (dy > 0)
                    {
                        for (int y = y1; y <= bigN.y; y++)
                        {
                            nCnt++;
                            roIndex.Add(CBlockResMgr.Instance.NewCIndex(bigN.x, y));
                            if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                                return true;
                        }
                    }
                    else
                    {
                        for (int y = y1; y >= bigN.y; y--)
                        {
                            nCnt++;
                            roIndex.Add(CBlockResMgr.Instance.NewCIndex(bigN.x, y));
                            if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                                return true;
                        }
                    }
                }
            }
            else
            {
                for (int x = csIdx.x - 1; x > edIdx.x; x--)
                {
                    y1 = bigN.y;
                    ty += k * LenPerRect * dy;
                    bigN.y = GetIndexY((float)(ty - eps * dy));
                    bigN.x += dx;
                    if (dy > 0)
                    {
                        for (int y = y1; y <= bigN.y; y++)
                        {
                            nCnt++;
                            roIndex.Add(CBlockResMgr.Instance.NewCIndex(bigN.x, y));
                            if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                                return true;
                        }
                    }
                    else
                    {
                        for (int y = y1; y >= bigN.y; y--)
                        {
                            nCnt++;
                            roIndex.Add(CBlockResMgr.Instance.NewCIndex(bigN.x, y));
                            if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                                return true;
                        }
                    }
                }
            }
            // The last column runs from the previous exit row to the end point's own row rather
            // than to a computed boundary.
            y1 = bigN.y;
            ty = (float)end.y;
            bigN.y = GetIndexY(ty);
            bigN.x += dx;
            if (dy > 0)
            {
                for (int y = y1; y <= bigN.y; y++)
                {
                    nCnt++;
                    roIndex.Add(CBlockResMgr.Instance.NewCIndex(bigN.x, y));
                    if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                        return true;
                }
            }
            else
            {
                for (int y = y1; y >= bigN.y; y--)
                {
                    nCnt++;
                    roIndex.Add(CBlockResMgr.Instance.NewCIndex(bigN.x, y));
                    if (nCnt == rectCnt)	// 如果算找到了那么多个结束
                        return true;
                }
            }
            return true;
        }

        /// <summary>
        /// True when every cell after the start cell is statically crossable and, if bDynamicBlock
        /// is set, free of dynamic blocks; the start cell is skipped, so a unit standing in a
        /// blocked cell can still move out.
        /// </summary>
        public bool CheckAbleCross(CGeometry2D.CPoint start, CGeometry2D.CPoint end, bool bDynamicBlock)
        {
            List<CIndex> roIndex = CBlockResMgr.Instance.NewCIndexList();
            GetCrossRect(start, end, ref roIndex);
            CIndex s = GetIndex(start);
            CIndex e = GetIndex(end);
            for (int i = 1; i < roIndex.Count; i++)
            {
                if (!m_pBlockInfo.GetCrossable(roIndex[i]))
                {
                    return false;
                }
                //操作动态inblock,用于寻路
                if (bDynamicBlock)
                {
                    bool b = m_pDynBlockProxy.IsOnDynamicBlock(roIndex[i]);
                    if (b)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the point's cell only if it is free of static blocks and, when requested, of
        /// dynamic blocks; otherwise null.
        /// </summary>
        public CIndex GetIndexIfNoBlock(CGeometry2D.CPoint pts, bool bDynamicBlock)
        {
            CIndex pos = GetIndex(pts);
            if (bDynamicBlock)
            {
                 //操作动态inblock,用于寻路
                bool bResult = m_pDynBlockProxy.IsOnDynamicBlock(pos);
                if (bResult)
                {
                    return null;
                }
            }
            if (!m_pBlockInfo.GetCrossable(pos))
            {
                return null;
            }
            return pos;
        }

        /// <summary>
        /// Heuristic: straight-line distance in cells, truncated, times 10 times the truncated
        /// coefficient; e.g. cells (0,0) and (3,4) with coefficient 2 give 5*10*2 = 100. A
        /// coefficient below 1 truncates to 0 and makes the heuristic 0.
        /// </summary>
        private int H(CIndex cur, CIndex ed)
        {
            int dis = (int)System.Math.Sqrt((ed.x - cur.x)*(ed.x - cur.x) + (ed.y - cur.y) * (ed.y - cur.y));
            return dis * 10 * (int)m_fCoordXiShu;
        }

        private int H(int curX, int curY, int edX, int edY)
        {
            int dis = (int)System.Math.Sqrt((edX - curX) * (edX - curX) + (edY - curY) * (edY - curY));
            return dis * 10 * (int)m_fCoordXiShu;
        }

        /// <summary>
        /// Turns the goal node's parent chain into world points and then shortens it. The start
        /// node, whose parent is null, adds no point, and the exact end point is appended only when
        /// its own cell is free. From the current position a binary search finds the furthest path
        /// point reachable in a straight line, and the points before it are removed; this repeats
        /// from that point until the last one. Finally, points within 0.1 of the start are dropped.
        /// </summary>
        public void MakeRoute(CMapNode cur, CGeometry2D.CPoint rStartPos, CGeometry2D.CPoint rEndPos, out List<CGeometry2D.CPoint> rReturnPath, bool bDynamicBlock = true)
        {
            rReturnPath = CBlockResMgr.Instance.NewCPointList();
            List<CGeometry2D.CPoint> pointList = CBlockResMgr.Instance.NewCPointList();
            while (cur.preNode != null)
            {
                pointList.Add(CBlockResMgr.Instance.NewCPoint(GetRealCoordX(cur.PosX), GetRealCoordY(cur.PosY)));
                cur = cur.preNode;
            }
            for (int i = pointList.Count - 1; i >= 0; i--)
            {
                rReturnPath.Add(pointList[i]);
            }
            CGeometry2D.CPoint endPos;
            if (GetIndexIfNoBlock(rEndPos, bDynamicBlock) != null)
            {
                endPos = rEndPos;
                rReturnPath.Add(endPos);
            }
            if (rReturnPath.Count == 0)
            {
                return;
            }
            CGeometry2D.CPoint startPos = rStartPos;
            int now = -1;
            while (true)
            {
                // The search treats reachability as falling off along the path; if no point is
                // reachable, nxt stays at now+1, so the next point is kept and progress is still
                // made.
                int left = now + 1, right = rReturnPath.Count - 1, nxt = left;
                while (left <= right)
                {
                    int mid = (left + right) >> 1;
                    if (CheckAbleCross(startPos,rReturnPath[mid] , bDynamicBlock))
                    {
                        nxt = mid;
                        left = mid + 1;
                    }
                    else
                    {
                        right = mid - 1;
                    }
                }
                // Removes indices now+1 to nxt-1 from the top down, leaving the chosen point at
                // now+1, so nxt ends equal to now+1. E.g. with now -1 and nxt 3, points 0 to 2 go
                // and the old point 3 becomes point 0.
                for (; nxt > now + 1; nxt--)
                    rReturnPath.RemoveAt(nxt - 1);
                now = nxt;
                startPos = rReturnPath[nxt];
                if (now == rReturnPath.Count - 1)
                {
                    break;
                }
            }
            // Drops leading points within 0.1 of the start, so the path does not begin where the
            // mover already stands.
            while (rReturnPath.Count > 0)
            {
                if (CGeometry2D.Distance(rStartPos, rReturnPath[0]) < 0.1f)
                {
                    rReturnPath.RemoveAt(0);
                }
                else
                {
                    break;
                }
            }
        }


        //朝着目标的最远的一个走走走
        public CGeometry2D.CPoint FindLongestWalkable(CGeometry2D.CPoint st, CGeometry2D.CPoint ed ,bool bDynamicBlock=true)
        {

            // Returns ed if the whole segment is clear. Otherwise it bisects the fraction t of the
            // segment in [0,1] until the bracket is under eps, about seven halvings, keeping the
            // largest t whose prefix segment is clear. If no prefix is clear, best stays 0 and the
            // result equals st.
            if (CheckAbleCross(st, ed, bDynamicBlock))
            {
                return ed;
            }
            CGeometry2D.CPoint vc = ed - st;
            double left = 0.0f, right = 1.0f, best = 0.0f;
            while (right - left > eps)
            {
                double mid = (left + right) * 0.5f;
                CGeometry2D.CPoint ppp = CBlockResMgr.Instance.NewCPoint(st.x + vc.x*mid, st.y + vc.y*mid);
                bool canCross = CheckAbleCross(st, ppp, bDynamicBlock);
                if (canCross)
                {
                    best = mid;
                    left = mid;
                }
                else
                {
                    right = mid;
                }
            }
            return CBlockResMgr.Instance.NewCPoint(st.x + vc.x * best, st.y + vc.y * best);
        }

        /// <summary>
        ///返回值 true: 可达 / false:不可达
        /// </summary>       
        public bool ReachAble(CGeometry2D.CPoint rStartPos, CGeometry2D.CPoint rEndPos, bool bDynamicBlock = true)
        {

            // Runs a full FindPath; any non-empty result counts as reachable, including the single
            // end point returned when the straight line is clear.
            List<CGeometry2D.CPoint> path = CBlockResMgr.Instance.NewCPointList();
            FindPath(rStartPos, rEndPos, out path, bDynamicBlock);
            if (path == null || path.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断是否被动态障碍物所阻挡,不耗性能
        /// </summary>
        public bool IsBlockByDynamicBlock(CGeometry2D.CPoint rStartPos, CGeometry2D.CPoint rEndPos)
        {
            // Runs the whole search twice, once ignoring and once honouring dynamic blocks, and
            // reports true only when the static map allows the trip but dynamic blocks prevent it.
            bool bAbleReachWithoutDynBlock = ReachAble(rStartPos, rEndPos, false);
            bool bAbleReachWithDynBlock = ReachAble(rStartPos, rEndPos,true);
            if (bAbleReachWithoutDynBlock == true && bAbleReachWithDynBlock == false) return true;
            else return false;
        }

        /// <summary>
        /// 寻路
        /// </summary>       
        public void FindPath(CGeometry2D.CPoint rStartPos, CGeometry2D.CPoint rEndPos, out List<CGeometry2D.CPoint> rReturnPath, bool bDynamicBlock = true)
        {
            // A clear straight line yields just the end point. Otherwise the start cell must
            // itself be statically free, while the end may move to the first free cell within 6
            // cells; if either fails, the path stays empty.
            rReturnPath = CBlockResMgr.Instance.NewCPointList();
            if (CheckAbleCross(rStartPos, rEndPos, bDynamicBlock))
            {
                rReturnPath.Add(rEndPos);
                return;
            }
            
            CIndex startPoint = GetNoBlockIndex(rStartPos, 0);
            CIndex endPoint = GetNoBlockIndex(rEndPos, 6);
            
            if (startPoint == null || endPoint == null)
            {
                return;
            }
            
            // A* over cells: nodes come from the pool, nMinCost holds each cell's best cost so
            // far, and bSearched marks closed cells, both indexed x*Height+y.
            this.ClearFreeMapNode();

            CMapNode pStart = GetFreeMapNode();
            pStart.SetData(startPoint.x, startPoint.y, 0, H(startPoint, endPoint), null);
            m_oQue.Clear();
            m_oQue.Insert(pStart);
            usedIdx.Clear();
            nMinCost[startPoint.x*Height + startPoint.y] = pStart.Cost;
            usedIdx.Add(startPoint.x * Height + startPoint.y);
            while (!m_oQue.Empty())
            {
                // Consistency check: the popped node should carry the queue's minimum total, and a
                // mismatch is only logged.
                int mnTotal = m_oQue.GetRealMin();
                CMapNode pCur = m_oQue.Pop(true);
                if (pCur.Total != mnTotal)
                {
                    CLogProcessor.Instance().LOG_CRI("CPriorityQueue wrong", new object[0]);
                }
                // Skips stale queue entries left behind when a cheaper route to the same cell was
                // inserted later.
                if (nMinCost[pCur.PosX * Height + pCur.PosY] != pCur.Cost)
                {
                    continue;
                }
                bSearched[pCur.PosX * Height + pCur.PosY] = true;
                if (pCur.PosX == endPoint.x && pCur.PosY == endPoint.y)
                {
                    MakeRoute(pCur, rStartPos, rEndPos, out rReturnPath, bDynamicBlock);
                    // Resets every touched entry so the arrays are all zero and false again for
                    // the next search.
                    for (int ii = 0; ii < usedIdx.Count; ii++)
                    {
                        nMinCost[usedIdx[ii]] = 0;
                        bSearched[usedIdx[ii]] = false;
                    }
                    return;
                }
                // The flags belong to the cell being expanded, so they are cleared before each
                // neighbour scan.
                for (int i = 0; i < 8; i++)
                {
                    diaWalkable[i] = false;
                }
                // Orthogonal directions 0 to 3 are examined first, so their blocked marks are in
                // diaWalkable before diagonals 4 to 7 consult it.
                for (int ii = 0; ii < 8; ii++)
                {
                    int idx = pCur.PosX + blockDir[ii, 0], idy = pCur.PosY + blockDir[ii, 1];
                    if (idx < 0 || idx >= Width || idy < 0 || idy >= Height)
                    {
                        continue;
                    }
                    bool pp = m_pBlockInfo.GetCrossable(idx, idy);
                    // Dynamic blocks are consulted only for statically crossable cells and only
                    // when requested.
                    if (pp && bDynamicBlock)
                    {
                        pp = !m_pDynBlockProxy.IsOnDynamicBlock(idx, idy);
                    }
                    if (ii < 4)
                    {
                        if (!pp)
                        {
                            diaWalkable[blockIdx[ii, 0]] = true;
                            diaWalkable[blockIdx[ii, 1]] = true;
                        }
                    }
                    else if (diaWalkable[ii])
                    {
                        pp = false;
                    }
                    if (!pp)
                    {
                        continue;
                    }
                    if (bSearched[idx * Height + idy])
                    {
                        continue;
                    }
                    CMapNode next = GetFreeMapNode();
                    // When the pool is exhausted the neighbour is dropped and the search continues
                    // without it, so a long search can miss a route.
                    if (next == null)
                    {
                        continue;
                    }
                    
                    next.SetData(idx, idy, 0, 0, pCur);
                    next.Cost = pCur.Cost;
                    // Orthogonal steps cost 10 and diagonal ones 14, about ten times the step
                    // length in cells.
                    if (blockDir[ii, 0] == 0 || blockDir[ii, 1] == 0)
                    {
                        next.Cost += 10;
                    }
                    else
                    {
                        next.Cost += 14;
                    }
                    next.Remain = H(idx, idy, endPoint.x, endPoint.y); 
                    // A 0 in nMinCost means unreached, which works because every step adds at
                    // least 10. Only an improvement is queued, and a cell may be listed in usedIdx
                    // more than once, which is harmless for the reset.
                    if (nMinCost[idx * Height + idy] == 0 || next.Cost < nMinCost[idx * Height + idy])
                    {
                        m_oQue.Insert(next);
                        nMinCost[idx * Height + idy] = next.Cost;
                        usedIdx.Add(idx * Height + idy);
                    }
                }
            }
            // The open list ran dry without reaching the end cell, so the path stays empty and the
            // touched entries are reset.
            m_oQue.Clear();
            for (int ii = 0; ii < usedIdx.Count; ii++)
            {
                nMinCost[usedIdx[ii]] = 0;
                bSearched[usedIdx[ii]] = false;
            }
        }

        /// <summary>
        /// 按方向移动
        /// </summary>
        public bool FindPathByDir(CGeometry2D.CPoint rStartPos, double dAngle, out List<CGeometry2D.CPoint> roVecPathRes, uint dwMaxMoveBlockNum, uint dwMaxMoveLineBlockNum, bool bDynamicBlock = true)
        {
            // Both block counts are capped at 5 before being passed on.
            if (dwMaxMoveBlockNum > 5)
                dwMaxMoveBlockNum = 5;
            if (dwMaxMoveLineBlockNum > 5)
                dwMaxMoveLineBlockNum = 5;

            double pi = CGeometry2D.PI;
            // Converts degrees to radians, reverses the sense of rotation and adds a quarter turn,
            // then wraps into [0, 2π); e.g. 0 degrees becomes π/2 and 90 degrees becomes 0.
            dAngle = -dAngle * pi / 180.0;
            dAngle += pi * 0.5;
            while (dAngle >= 2.0 * pi)
            {
                dAngle -= 2.0 * pi;
            }
            while (dAngle < 0.0)
            {
                dAngle += 2.0 * pi;
            }

            roVecPathRes = CBlockResMgr.Instance.NewCPointList();
            List<FloatVector3> targetList = CBlockResMgr.Instance.NewFloatVector3List();
            bool bRet = m_pBlockInfo.MoveByDirection(rStartPos.x, rStartPos.y, dAngle, out targetList, m_pDynBlockProxy, dwMaxMoveBlockNum, dwMaxMoveLineBlockNum );
            // The movement result's first entry is skipped, and the rest become points from their
            // X and Z.
            for (int effect = 1; effect < targetList.Count; effect++)
            {
                CGeometry2D.CPoint p = CBlockResMgr.Instance.NewCPoint(targetList[effect].m_fX, targetList[effect].m_fZ);
                roVecPathRes.Add(p);
            }
            return bRet;
        }

        public void FindDirectPath(GameCore.CGeometry2D.CPoint startPos, GameCore.CGeometry2D.CPoint endPos, out List<GameCore.CGeometry2D.CPoint> oReturnPath, float fLength, bool bDynamicBlock = true)
        {
            // Produces at most one point: a target fLength from the start toward endPos, shortened
            // to the furthest clear point if the straight line is blocked. The result is empty if
            // the start cell is blocked and no cell in the 3x3 square around it is statically
            // free. It is also empty if endPos is within 0.1 of the start, or if the clear part is
            // shorter than 0.1.
            GameCore.CGeometry2D.CPoint oResult = CBlockResMgr.Instance.NewCPoint(0, 0);
            oReturnPath = CBlockResMgr.Instance.NewCPointList();
            oReturnPath.Clear();

            float fLengthHalf = fLength;
            CIndex pos = GetIndexIfNoBlock(startPos, bDynamicBlock);
            if (pos == null)
            {
                pos = GetNoBlockIndex(startPos, 1);
                if (pos == null)
                    return;
            }
            //1. 如果是目标方向全是空地，则寻找一条直线直行返回
            oResult = endPos - startPos;

            if (oResult.Length() < 0.1f) return;
            // Rescales the direction to exactly fLength, e.g. start (0,0), endPos (3,4) and
            // fLength 2 give (1.2, 1.6).
            oResult = oResult * (fLengthHalf / oResult.Length());
            endPos = startPos + oResult;//一个向量证明另外一个
            float fRealDis = (float)GameCore.CGeometry2D.Distance(startPos, endPos);
            if (CheckAbleCross(startPos, endPos, bDynamicBlock))
            {
                oReturnPath.Add(endPos);
                return;
            }

            //2.计算目标向量的最接近它的最远可走向量
            endPos = FindLongestWalkable(startPos, endPos, bDynamicBlock);

            oResult = endPos - startPos;
            if (oResult.Length() < 0.1f) return ;
            // Keeps the walkable point within fLength of the start.
            if (oResult.Length() > fLengthHalf)
            {
                oResult = oResult * (fLengthHalf / oResult.Length());
            }

            endPos = startPos + oResult;//一个向量证明另外一个
            oReturnPath.Add(endPos);
        }
    }
}
