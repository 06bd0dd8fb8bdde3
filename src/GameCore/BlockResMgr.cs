/*
 * Hands out reusable index, rectangle, vector, point, line, list and move-event objects from one
 * shared instance, so callers can avoid allocating new ones. Each object type has its own list,
 * used as a pool, and an integer cursor. A New call either appends a new object when the cursor
 * has reached the end of the pool, or advances the cursor and overwrites the next existing object
 * with the new values. Once a cursor passes its limit it wraps back to zero, so objects handed out
 * earlier are reused without warning. ClearTop rewinds every cursor but keeps the objects, while
 * ClearAll also drops every pooled object.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;


namespace GameCore
{

    public class CBlockResMgr
    {
        /// <summary>
        /// Each m_nTop cursor counts the objects of its pool handed out since the last wrap or
        /// rewind, and the next reused slot is at this index. It stays between zero and its list's
        /// Count, because it only grows past a slot that already exists or is set to Count right
        /// after an append.
        /// </summary>
        int m_nTopCIndex;
        int m_nTopCRectAngle;
        int m_nTopFloatVector3;
        int m_nTopCPoint;
        int m_nTopCPointList;
        int m_nTopFloatVector3List;
        int m_nTopCIndexList;
        int m_nTopCPoint3;
        int m_nTopCLine;
        int m_nTopCMoveToEvent;
        int m_nTopCEventList;
        /// <summary>
        /// Counts every New call across all pools; neither ClearTop nor ClearAll resets it.
        /// </summary>
        int totoalObject;

        /// <summary>
        /// Pools grow only through the New methods and shrink only in ClearAll. A slot keeps the
        /// same instance for as long as it is in the pool, and reuse only rewrites its fields, or
        /// empties it if it is a list.
        /// </summary>
        List<CIndex> m_oCIndex = new List<CIndex>();
        List<CRectAngle> m_oCRectAngle = new List<CRectAngle>();
        List<FloatVector3> m_oFloatVector3 = new List<FloatVector3>();
        List<CGeometry2D.CPoint> m_oCPoint = new List<CGeometry2D.CPoint>();
        List<List<CGeometry2D.CPoint>> m_oCPointList = new List<List<CGeometry2D.CPoint>>();
        List<List<FloatVector3>> m_oFloatVector3List = new List<List<FloatVector3>>();
        List<List<CIndex>> m_oCIndexList = new List<List<CIndex>>();
        List<CGeometry3D.CPoint3> m_oCPoint3 = new List<CGeometry3D.CPoint3>();
        List<CGeometry2D.CLine> m_oCLine = new List<CGeometry2D.CLine>();
        List<CMoveToEvent> m_oCMoveToEvent = new List<CMoveToEvent>();
        List<List<CEvent>> m_oCEventList = new List<List<CEvent>>();
        
        /// <summary>
        /// The constructor is private, so this is the only instance and every caller draws from the
        /// same pools.
        /// </summary>
        public static CBlockResMgr Instance = new CBlockResMgr();
        private CBlockResMgr()
        {
            totoalObject = 0;
            // The lists are still empty here, so this only sets every cursor to zero.
            Init();
        }

        public void Init()
        {
            ClearTop();
        }
        /// <summary>
        /// For each pool, logs the cursor beside the pool size, showing how far the current pass
        /// has reached compared with how many objects exist.
        /// </summary>
        public void PrintAllSize()
        {
            CLogProcessor.Instance().LOG_INF("CIndex top : {0} total : {1}" , m_nTopCIndex, m_oCIndex.Count);
            CLogProcessor.Instance().LOG_INF("CRectAngle top : {0} total : {1}", m_nTopCRectAngle, m_oCRectAngle.Count);
            CLogProcessor.Instance().LOG_INF("FloatVector3 top : {0} total : {1}", m_nTopFloatVector3, m_oFloatVector3.Count);
            CLogProcessor.Instance().LOG_INF("CPoint top : {0} total : {1}", m_nTopCPoint, m_oCPoint.Count);
            CLogProcessor.Instance().LOG_INF("CPointList top : {0} total : {1}", m_nTopCPointList, m_oCPointList.Count);
            CLogProcessor.Instance().LOG_INF("FloatVector3List top : {0} total : {1}", m_nTopFloatVector3List, m_oFloatVector3List.Count);
            CLogProcessor.Instance().LOG_INF("CIndexList top : {0} total : {1}", m_nTopCIndexList, m_oCIndexList.Count);
            CLogProcessor.Instance().LOG_INF("CPoint3 top : {0} total : {1}", m_nTopCPoint3, m_oCPoint3.Count);
            CLogProcessor.Instance().LOG_INF("CLine top : {0} total : {1}", m_nTopCLine, m_oCLine.Count);
            CLogProcessor.Instance().LOG_INF("CMoveToEvent top : {0} total : {1}", m_nTopCMoveToEvent, m_oCMoveToEvent.Count);
            CLogProcessor.Instance().LOG_INF("CEventList top : {0} total : {1}", m_nTopCEventList, m_oCEventList.Count);
        }

        /// <summary>
        /// Rewinds the cursors without touching the objects. After this, the next New call of each
        /// type returns slot 0 again, so an object a caller still holds from before will be
        /// overwritten by later calls.
        /// </summary>
        public void ClearTop()
        {
            m_nTopCIndex = 0;
            m_nTopCRectAngle = 0;
            m_nTopFloatVector3 = 0;
            m_nTopCPoint = 0;
            m_nTopCPointList = 0;
            m_nTopFloatVector3List = 0;
            m_nTopCIndexList = 0;
            m_nTopCPoint3 = 0;
            m_nTopCLine = 0;
            m_nTopCMoveToEvent = 0;
            m_nTopCEventList = 0;
        }

        public void ClearAll()
        {
            int i = 0;
            for (; i < m_oCIndex.Count; ++i)
            {
                // Each slot is set to null before the list is cleared, and the same two steps
                // repeat for every pool below.
                m_oCIndex[i] = null;
            }
            m_oCIndex.Clear();

            for (i = 0; i < m_oCRectAngle.Count; ++i)
            {
                m_oCRectAngle[i] = null;
            }
            m_oCRectAngle.Clear();

            for (i = 0; i < m_oFloatVector3.Count; ++i)
            {
                m_oFloatVector3[i] = null;
            }
            m_oFloatVector3.Clear();

            for (i = 0; i < m_oCPoint.Count; ++i)
            {
                m_oCPoint[i] = null;
            }
            m_oCPoint.Clear();

            for (i = 0; i < m_oCPointList.Count; ++i)
            {
                m_oCPointList[i] = null;
            }
            m_oCPointList.Clear();

            for (i = 0; i < m_oFloatVector3List.Count; ++i)
            {
                m_oFloatVector3List[i] = null;
            }
            m_oFloatVector3List.Clear();

            for (i = 0; i < m_oCIndexList.Count; ++i)
            {
                m_oCIndexList[i] = null;
            }
            m_oCIndexList.Clear();

            for (i = 0; i < m_oCPoint3.Count; ++i)
            {
                m_oCPoint3[i] = null;
            }
            m_oCPoint3.Clear();

            for (i = 0; i < m_oCLine.Count; ++i)
            {
                m_oCLine[i] = null;
            }
            m_oCLine.Clear();

            for (i = 0; i < m_oCMoveToEvent.Count; ++i)
            {
                m_oCMoveToEvent[i] = null;
            }
            m_oCMoveToEvent.Clear();

            for (i = 0; i < m_oCEventList.Count; ++i)
            {
                m_oCEventList[i] = null;
            }
            m_oCEventList.Clear();

            // Cursors go back to zero to match the emptied pools, so PrintAllSize reports zero for
            // both.
            ClearTop();
        }

	    public CIndex NewCIndex(int a = 0, int b = 0)
        {
            // The limit check comes before the pool grows. Example: the first 2001 calls each
            // append, leaving 2001 objects and cursor 2001. On call 2002 the cursor exceeds 2000
            // and is reset to 0, so that call advances it to 1 and returns slot 0, the same object
            // the first call returned.
            if(m_nTopCIndex > 2000)
            {
                m_nTopCIndex = 0;
            }
            totoalObject++;
            // With the cursor at the end there is no spare object, so a new one is built from the
            // arguments and the cursor moves to the new Count.
            if(m_nTopCIndex >= m_oCIndex.Count)
            {
                m_oCIndex.Add(new CIndex(a, b));
                m_nTopCIndex = m_oCIndex.Count;
                return m_oCIndex[m_nTopCIndex - 1];
            }
            // Otherwise the cursor steps past the next slot and SetValue overwrites it, so the
            // returned object carries only this call's values.
            m_nTopCIndex++;
            m_oCIndex[m_nTopCIndex - 1].SetValue(a, b);
            return m_oCIndex[m_nTopCIndex - 1];
        }

        public CRectAngle NewCRectAngle(float a = 0, float b = 0, float c = 0, float d = 0)
        {
            if (m_nTopCRectAngle > 2000)
            {
                m_nTopCRectAngle = 0;
            }
            totoalObject++;
            if (m_nTopCRectAngle >= m_oCRectAngle.Count)
            {
                m_oCRectAngle.Add(new CRectAngle(a, b, c, d));
                m_nTopCRectAngle = m_oCRectAngle.Count;
                return m_oCRectAngle[m_nTopCRectAngle - 1];
            }
            m_nTopCRectAngle++;
            m_oCRectAngle[m_nTopCRectAngle - 1].SetValue(a, b, c, d);
            return m_oCRectAngle[m_nTopCRectAngle - 1];
        }

        public FloatVector3 NewFloatVector3(float a = 0, float b = 0, float c = 0)
        {
            if (m_nTopFloatVector3 > 2000)
            {
                m_nTopFloatVector3 = 0;
            }
            totoalObject++;
            if (m_nTopFloatVector3 >= m_oFloatVector3.Count)
            {
                // The new vector is built with its default constructor, and its components are
                // then set in the same way as on the reuse path below.
                m_oFloatVector3.Add(new FloatVector3());
                m_nTopFloatVector3 = m_oFloatVector3.Count;

                m_oFloatVector3[m_nTopFloatVector3 - 1].m_fX = a;
                m_oFloatVector3[m_nTopFloatVector3 - 1].m_fY = b;
                m_oFloatVector3[m_nTopFloatVector3 - 1].m_fZ = c;

                return m_oFloatVector3[m_nTopFloatVector3 - 1];
            }
            m_nTopFloatVector3++;
            m_oFloatVector3[m_nTopFloatVector3 - 1].m_fX = a;
            m_oFloatVector3[m_nTopFloatVector3 - 1].m_fY = b;
            m_oFloatVector3[m_nTopFloatVector3 - 1].m_fZ = c;
            return m_oFloatVector3[m_nTopFloatVector3 - 1];
        }
        /// <summary>
        /// Same scheme with a limit of 2000; both paths end at the shared return of the slot just
        /// before the cursor.
        /// </summary>
        public CGeometry2D.CPoint NewCPoint(double x = 0, double y = 0)
        {
            if (m_nTopCPoint > 2000)
            {
                m_nTopCPoint = 0;
            }
            totoalObject++;
            if (m_nTopCPoint >= m_oCPoint.Count)
            {
                m_oCPoint.Add(new CGeometry2D.CPoint(x , y));
                m_nTopCPoint = m_oCPoint.Count;
            }
            else
            {
                m_nTopCPoint++;
                m_oCPoint[m_nTopCPoint - 1].x = x;
                m_oCPoint[m_nTopCPoint - 1].y = y;
            }
            return m_oCPoint[m_nTopCPoint - 1];
        }

        public List<CGeometry2D.CPoint> NewCPointList()
        {
            // List pools use a smaller limit of 200, so at most 201 lists exist before the 202nd
            // call reuses the first one.
            if (m_nTopCPointList > 200)
            {
                m_nTopCPointList = 0;
            }
            totoalObject++;
            if (m_nTopCPointList >= m_oCPointList.Count)
            {
                m_oCPointList.Add(new List<CGeometry2D.CPoint>());
                m_nTopCPointList = m_oCPointList.Count;
            }
            else
            {
                m_nTopCPointList++;
                // The reused list is emptied, so a caller still holding it from an earlier pass
                // sees its contents vanish.
                m_oCPointList[m_nTopCPointList - 1].Clear();
            }
            return m_oCPointList[m_nTopCPointList - 1];
        }

        public List<FloatVector3> NewFloatVector3List()
        {
            if (m_nTopFloatVector3List > 200)
            {
                m_nTopFloatVector3List = 0;
            }
            totoalObject++;
            if (m_nTopFloatVector3List >= m_oFloatVector3List.Count)
            {
                m_oFloatVector3List.Add(new List<FloatVector3>());
                m_nTopFloatVector3List = m_oFloatVector3List.Count;
                return m_oFloatVector3List[m_nTopFloatVector3List - 1];
            }
            m_nTopFloatVector3List++;
            // The reused list is emptied before it is returned, as in NewCPointList.
            m_oFloatVector3List[m_nTopFloatVector3List - 1].Clear();
            return m_oFloatVector3List[m_nTopFloatVector3List - 1];
        }
        public List<CIndex> NewCIndexList()
        {
            if (m_nTopCIndexList > 200)
            {
                m_nTopCIndexList = 0;
            }
            totoalObject++;
            if (m_nTopCIndexList >= m_oCIndexList.Count)
            {
                m_oCIndexList.Add(new List<CIndex>());
                m_nTopCIndexList = m_oCIndexList.Count;
                return m_oCIndexList[m_nTopCIndexList - 1];
            }
            m_nTopCIndexList++;
            // Emptied on reuse, as in the other list pools.
            m_oCIndexList[m_nTopCIndexList - 1].Clear();
            return m_oCIndexList[m_nTopCIndexList - 1];
        }

        public CGeometry3D.CPoint3 NewCPoint3(double x = 0 , double y = 0 , double z = 0)
        {
            if (m_nTopCPoint3 > 2000)
            {
                m_nTopCPoint3 = 0;
            }
            totoalObject++;
            if (m_nTopCPoint3 >= m_oCPoint3.Count)
            {
                m_oCPoint3.Add(new CGeometry3D.CPoint3(x , y , z));
                m_nTopCPoint3 = m_oCPoint3.Count;
                return m_oCPoint3[m_nTopCPoint3 - 1];
            }
            m_nTopCPoint3++;
            // On reuse, all three coordinates of the existing point are overwritten in place.
            m_oCPoint3[m_nTopCPoint3 - 1].x = x;
            m_oCPoint3[m_nTopCPoint3 - 1].y = y;
            m_oCPoint3[m_nTopCPoint3 - 1].z = z;
            return m_oCPoint3[m_nTopCPoint3 - 1];
        }
        public CGeometry2D.CLine NewCLine(double x1 = 0, double y1 = 0, double x2 = 0, double y2 = 0)
        {
            if (m_nTopCLine > 2000)
            {
                m_nTopCLine = 0;
            }
            totoalObject++;
            if (m_nTopCLine >= m_oCLine.Count)
            {
                m_oCLine.Add(new CGeometry2D.CLine(x1, y1, x2 , y2));
                m_nTopCLine = m_oCLine.Count;
                return m_oCLine[m_nTopCLine - 1];
            }
            m_nTopCLine++;
            // On reuse, the coordinates are written into the line's existing endpoint objects a
            // and b rather than into new points.
            m_oCLine[m_nTopCLine - 1].a.x = x1;
            m_oCLine[m_nTopCLine - 1].a.y = y1;
            m_oCLine[m_nTopCLine - 1].b.x = x2;
            m_oCLine[m_nTopCLine - 1].b.y = y2;
            return m_oCLine[m_nTopCLine - 1];
        }

        public CMoveToEvent NewCMoveToEvent(uint dwDuelTime , CUnit poEntity)
        {
            // Both event pools use a limit of 500, so at most 501 objects exist before slot 0 is
            // reused.
            if (m_nTopCMoveToEvent > 500 )
            {
                m_nTopCMoveToEvent = 0;
            }
            totoalObject++;
            if (m_nTopCMoveToEvent >= m_oCMoveToEvent.Count)
            {
                m_oCMoveToEvent.Add(new CMoveToEvent(dwDuelTime , poEntity));
                m_nTopCMoveToEvent = m_oCMoveToEvent.Count;
                return m_oCMoveToEvent[m_nTopCMoveToEvent - 1];
            }
            m_nTopCMoveToEvent++;
            m_oCMoveToEvent[m_nTopCMoveToEvent - 1].DuelTime = dwDuelTime;
            m_oCMoveToEvent[m_nTopCMoveToEvent - 1].Entity = poEntity;
            // On reuse, ChangeAngle and NoCrash are reset to false, so flags set by an earlier
            // user of this slot do not carry over. The append path relies on the CMoveToEvent
            // constructor instead.
            m_oCMoveToEvent[m_nTopCMoveToEvent - 1].ChangeAngle = false;
            m_oCMoveToEvent[m_nTopCMoveToEvent - 1].NoCrash = false;
            return m_oCMoveToEvent[m_nTopCMoveToEvent - 1];
        }
        public List<CEvent> NewCEventList()
        {
            if (m_nTopCEventList > 500)
            {
                m_nTopCEventList = 0;
            }
            totoalObject++;
            if (m_nTopCEventList >= m_oCEventList.Count)
            {
                m_oCEventList.Add(new List<CEvent>());
                m_nTopCEventList = m_oCEventList.Count;
                return m_oCEventList[m_nTopCEventList - 1];
            }
            m_nTopCEventList++;
            // The reused event list is emptied, so events added to it by its previous user are
            // dropped.
            m_oCEventList[m_nTopCEventList - 1].Clear();
            return m_oCEventList[m_nTopCEventList - 1];
        }
    }


    /// <summary>
    /// A plain data holder with the four edge coordinates of a rectangle and a block flag; it is
    /// not pooled by CBlockResMgr.
    /// </summary>
    public class CBlockRect
    {
        public float m_fLeftX;
        public float m_fRightX;
        public float m_fTopY;
        public float m_fBottomY;
        public bool m_bIsBlock;
    }
    
    // 矩形类
    public class CRectAngle
    {
        /// <summary>
        /// Edges are stored as given; nothing here checks that left is less than right or that top
        /// and bottom are ordered.
        /// </summary>
        public float m_fLeft;
        public float m_fTop;
        public float m_fRight;
        public float m_fBottom;

        public CRectAngle(float fLeft, float fTop, float fRight, float fBottom)
        {
            m_fLeft = fLeft;
            m_fTop = fTop;
            m_fRight = fRight;
            m_fBottom = fBottom;
        }

        public CRectAngle()
        {
            m_fLeft = 0f;
            m_fTop = 0f;
            m_fRight = 0f;
            m_fBottom = 0f;
        }

        /// <summary>
        /// Writes the same four fields as the four-argument constructor, so a rectangle reused by
        /// NewCRectAngle ends up in the same state as a new one.
        /// </summary>
        public void SetValue(float fLeft, float fTop, float fRight, float fBottom)
        {
            m_fLeft = fLeft;
            m_fTop = fTop;
            m_fRight = fRight;
            m_fBottom = fBottom;
        }
    }
}
