/*
 * Hands out distinct positions around a unit so several attackers can surround it without sharing
 * a spot. Init must run first: it stores the unit and lays out MAX_POLL_SIZE offsets. Each offset
 * is the previous direction rotated and randomly shortened. GetFreePoint picks a random unused
 * offset, places it around the unit's current position at a given distance, checks the navigation
 * grid and marks the slot used. Callers pass the returned index to ReleasePoint to free the slot.
 */
using System;

namespace GameCore
{

    public class CBeAttackPointPoll
    {
        // 目标点总数
        private static int MAX_POLL_SIZE = 30;

        // 选思路目标点的最大次数
        private static int MAX_RAND_TIMES = 30;

        // 已经被使用的数目
        private int m_nUsedCount;

        // 主角
        private CUnit m_pUnit;

        // CNavigate
        private CNavigate m_pNavi;

        // 目标点
        private CGeometry2D.CPoint[] m_oPoll = new CGeometry2D.CPoint[MAX_POLL_SIZE];

        // 目标点是否被攻击目标选择
        private bool[] m_bUsed = new bool[MAX_POLL_SIZE];

        // 随机数生成
        private Random randSeed = new Random();

        public CBeAttackPointPoll()
        {
        }

        // 初始化目标点
        public void Init(CUnit pUnit)
        {
            // 存储下主角
            m_pUnit = pUnit;

            // 初始化目标点
            m_oPoll[0] = new CGeometry2D.CPoint(1, 0);
            int i = 0;
            for (i = 1; i < MAX_POLL_SIZE; i++)
            {
                // The previous point is normalized before rotating by 360 / MAX_POLL_SIZE (12 for
                // 30 slots), so the random shortening does not compound. Each offset ends with
                // length between 0.5 and 1, except slot 0, which stays (1, 0).
                m_oPoll[i] = m_oPoll[i - 1].Normalized().RotateByPoint(CGeometry2D.ZERO, 360 / MAX_POLL_SIZE);
                m_oPoll[i] = m_oPoll[i] * (randSeed.NextDouble() * 0.5 + 0.5);
            }

            //标记初始化
            for (i = 0; i < MAX_POLL_SIZE; i++)
            {
                m_bUsed[i] = false;
            }

            m_nUsedCount = 0;
        }

        // 一个目标点
        public int GetFreePoint(CGeometry2D.CPoint sc, CGeometry2D.CPoint ed, float aiDis, out CGeometry2D.CPoint tg, out CGeometry2D.CPoint dir)
        {
            tg = new CGeometry2D.CPoint();
            dir = new CGeometry2D.CPoint();

            // When every slot is taken, -1 is returned at once and tg and dir are left at their
            // defaults.
            if (m_nUsedCount >= MAX_POLL_SIZE)
            {
                return -1;
            }

            // 随机挑选MAX_RAND_TIMES次
            for (int i = 0; i < MAX_RAND_TIMES; i++)
            {
                // NextDouble is below 1, so Floor yields 0 to 29. The clamp only guards against
                // rounding at the top edge.
                int randValue = (int)Math.Floor(randSeed.NextDouble() * MAX_POLL_SIZE);
                if (randValue >= MAX_POLL_SIZE)
                {
                    randValue = MAX_POLL_SIZE - 1;
                }

                // 该目标点被使用
                if (m_bUsed[randValue] == true)
                {
                    continue;
                }

                // 如果前五次试图再选择目标点，那么选择周围的人小于4
                if (i < MAX_POLL_SIZE / 6)
                {
                    if ((randValue - 1 >= 0 && m_bUsed[randValue - 1]) ||
                        (randValue - 2 >= 0 && m_bUsed[randValue - 2]) ||
                        (randValue + 1 < MAX_POLL_SIZE && m_bUsed[randValue + 1]) ||
                        (randValue + 2 < MAX_POLL_SIZE && m_bUsed[randValue + 2]))
                    {
                        continue;
                    }
                }

                // 目标点距离
                tg = m_oPoll[randValue] * aiDis + CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
                dir = m_oPoll[randValue];

                // 检查目标点是否可行
                m_pNavi = m_pUnit.Core.Scene.GetNavigate();
                // A null index means the point is blocked, so another slot is tried.
                CIndex idx = m_pNavi.GetIndexIfNoBlock(tg, true);
                if (idx == null)
                {
                    continue;
                }

                // 攻击者到敌人的向量与攻击者与攻击者到目标点的向量的夹角
                float nAngle = CGeometry2D.GetAngle(new CGeometry2D.CLine(ed, sc), tg);

                // 标记该点已用
                m_bUsed[randValue] = true;
                m_nUsedCount++;

                return randValue;
            }

            // Returns -1 after 30 failed attempts even if free slots remain. tg and dir may then
            // hold a rejected candidate, so callers should check the index rather than tg.
            return -1;
        }

        public void ReleasePoint(int idx)
        {
            if (idx < 0 || idx >= MAX_POLL_SIZE)
            {
                return;
            }

            m_bUsed[idx] = false;
            // The count drops without checking the flag, so each index from GetFreePoint must be
            // released exactly once.
            m_nUsedCount--;
        }
    }
}
