/*
 * Schedules CTimer callbacks on a two-level wheel measured in milliseconds. Delays that end within
 * the current 60000 ms cycle go into an array of slots, one per millisecond; later ones go into a
 * circular queue of 4320 per-cycle lists, each timer with a millisecond offset. Update advances
 * the position one millisecond at a time and fires every timer in each slot it reaches; when the
 * position wraps, the queue's front list is spread into the msec slots and an empty entry is
 * pushed. Each slot list is doubly linked through the timers' stubs.
 */
using System;
using System.Linq;
using System.Text;

namespace OBBENOR
{
    /// <summary>
    /// 定时器管理
    /// </summary>
    public class CTimerMgr
	{
		// 最大的定时器槽队列			
		const uint			MAX_MSEC_TIMER_ARRAY_COUNT = 60000;			// 倒数MAX_MSEC_TIMER_ARRAY_COUNT - 1 msec定时器队列	
		/// <summary>
		/// 4320 cycles of 60000 ms is 259,200,000 ms; with the legal maximum one less, the farthest
		/// insertion, 259,199,999 + 59,999 from slot 0, lands in minute index 4319, the last of the
		/// 4320 entries.
		/// </summary>
		const ulong			MAX_TIMER_INTERVAL =  4320 * 6000 * 10;		// 定时器的最大时间间隔
		const ulong			LEGAL_MAX_TIMER_INTERVAL = 4320 * 6000 * 10 - 1; // 定时器合法的最大时间间隔

		// 1 msec 的双向链表个数
		CTimer[]			m_aMsecTimer = new CTimer[MAX_MSEC_TIMER_ARRAY_COUNT];				

		// 已经经历过了的msec经历			
		uint				m_dwMsecTimerStartPos;		

		// 最后一次执行的时间
		ulong				m_qwLastUpdateTime;		

		// minute定时器队列
		CCircularQueue<CTimer>		m_oQueMinuteTimer = new CCircularQueue<CTimer>();		
					
		// 获取下一个定时器，该指针分发出去用的，注意别修改，只能查看，否则会出错，该变量可以被其它函数modify
		CTimer				m_pNextTimer;				

		public CTimerMgr()
		{
			m_dwMsecTimerStartPos = 0;
			m_qwLastUpdateTime = 0;
			m_pNextTimer = null;
		}		

		// 初始化
		public bool Init()
		{
			// The tick count is read as unsigned so Update's unsigned difference stays correct
			// when Environment.TickCount wraps.
			return Init((ulong)(uint)(Environment.TickCount));
		}

		// 初始化
		public bool Init(ulong qwCurTickCount)
		{
			for(int i = 0; i < m_aMsecTimer.Length; i++)
			{
				m_aMsecTimer[i] = null;
			}

			m_dwMsecTimerStartPos = 0;
			

			// Fills the minute queue with 4320 empty lists, one per future cycle, which minute
			// indexes 0..4319 address.
			m_oQueMinuteTimer.Init(4320);				
			for(int i=0; i < 4320; i++)
			{
				m_oQueMinuteTimer.Push(null);			
			}

			m_qwLastUpdateTime = qwCurTickCount;		

			return true;
		}			

		// 设定定时器
        public bool SetTimer(CTimer pTimer, 
                        string strTimerName, 
                        uint dwIntervalMsec, 
                        uint dwCount, 
                        uint dwOffsetMsec = 0)
		{
			// 不合法的定时器
			if(pTimer == null)
			{
				return false;
			}

			// A zero interval is treated as 1 ms, so the timer fires on the next millisecond step.
			if (dwIntervalMsec == 0)
			{
				dwIntervalMsec = 1;
			}

			// 超过定时器范围
			if (dwIntervalMsec == 0 || dwIntervalMsec > LEGAL_MAX_TIMER_INTERVAL)
			{
				return false;
			}

			// 次数小于等于0
			if (dwCount <= 0)
			{
				return false;
			}

			// A waiting timer is unhooked first, because Reset clears its links without removing
			// it from its list.
			if (pTimer.m_pTimerStub.HasWait() == true)
			{
				// 定时器为开启状态
				_EraseTimer(pTimer);
			}

			// 设置参数
			pTimer.m_pTimerStub.Reset(strTimerName, dwIntervalMsec, dwCount);

			// Positions count from slot 0 of the current cycle; e.g. at position 59000 an interval
			// of 5000 gives 64000, which _InsertTimer files under minute index 0 with offset 4000.
			uint dwPutPos = dwIntervalMsec + m_dwMsecTimerStartPos;
			if (dwOffsetMsec > 0)
			{
				// A non-zero offset replaces the interval for the first firing only; later firings
				// use the interval.
				dwPutPos = dwOffsetMsec + m_dwMsecTimerStartPos;
			}

			// 放入定时器管理队列中
			_InsertTimer(pTimer, dwPutPos);

			return true;
		}

		// 关闭定时器
		public bool KillTimer(CTimer pTimer)
		{
			// 不合法的定时器
			if (pTimer == null)
			{
				return false;
			}

			// A timer in no list, such as a one-shot that has already fired, is reported as not
			// killed.
			if (pTimer.m_pTimerStub.HasWait() == false)
			{
				return false;
			}

			// 移除定时器
			_EraseTimer(pTimer);

			return true;
		}

		// 执行定时器函数
		public void Update()
		{
			// Unsigned subtraction gives the true elapsed time across a TickCount wraparound, and
			// adding it to the 64-bit last time keeps the current time increasing.
			uint dwElapsed = (uint)Environment.TickCount - (uint)m_qwLastUpdateTime;
			ulong qwCurrentTime = m_qwLastUpdateTime + dwElapsed;
			Update(qwCurrentTime);
		}

        // 取得定时器调试信息
        public override string ToString()
        {
            StringBuilder oSB = new StringBuilder();

            // Lists the name of every waiting timer, one per line, msec slots first and then the
            // minute lists in queue order.
            for (uint j = 0; j < MAX_MSEC_TIMER_ARRAY_COUNT; j++)
            {
                CTimer pTimerList = m_aMsecTimer[j];
                while (pTimerList != null)
                {
                    if (oSB.Length > 0)
                    {
                        oSB.Append("\n");
                    }

                    oSB.Append(pTimerList.m_pTimerStub.m_strName);
                    pTimerList = pTimerList.m_pTimerStub.m_poNext;
                }
            }

            for (int j = 0; j < m_oQueMinuteTimer.Size(); j++)
            {
                CTimer pTimerList = m_oQueMinuteTimer[j];
                while (pTimerList != null)
                {
                    if (oSB.Length > 0)
                    {
                        oSB.Append("\n");
                    }

                    oSB.Append(pTimerList.m_pTimerStub.m_strName);
                    pTimerList = pTimerList.m_pTimerStub.m_poNext;
                }
            }

            return oSB.ToString();
        }

		// 执行定时器函数
		public void Update(ulong qwCurrentTime)
		{
			if (qwCurrentTime <= m_qwLastUpdateTime)
			{ 
				// 执行时间还没到
				return;
			}

			// Every elapsed millisecond is stepped through so no slot is skipped, so the work
			// grows with the time since the last Update.
			ulong qwTimeInterval = qwCurrentTime - m_qwLastUpdateTime;

			// 循环到目前时间
			for (uint i = 1; i <= qwTimeInterval; ++i)
			{
				// 开始位置后移
				++m_dwMsecTimerStartPos;	

				// Reaching 60000 ends the cycle: the queue's front list is moved into msec slots
				// before the position resets to 0, and slot 0 is then processed in this same step.
				if (m_dwMsecTimerStartPos == MAX_MSEC_TIMER_ARRAY_COUNT)
				{
					// 在这里执行分钟级的定时器
                    CTimer pTimerList = m_oQueMinuteTimer.Front;
					CTimer pNextTimerList = null;
					while (pTimerList != null)
					{
						pNextTimerList = pTimerList.m_pTimerStub.m_poNext;

						// Read before erasing, because erasing clears the position this time is
						// computed from; for minute index 0 with offset 4000 at position 60000 it
						// gives 4000, which becomes msec slot 4000 once the position is 0.
						uint dwTriggerTime = GetNextTriggerTime(pTimerList);

						// 必须先移除，再插入，再操作
						_EraseTimer(pTimerList);
						_InsertTimer(pTimerList, dwTriggerTime);


						pTimerList = pNextTimerList;							
					}

					// 如果分钟级的定时器队列不为空，则要将拿出的元素入队
					m_oQueMinuteTimer.Pop();
					m_oQueMinuteTimer.Push(null);					// 补充为一个新的元素					
					
					// 从0开始
					m_dwMsecTimerStartPos = 0;
				}

				CTimer pHead = m_aMsecTimer[m_dwMsecTimerStartPos];
				// m_pNextTimer, not iter's own link, steps the loop, because _EraseTimer moves it
				// on if a callback erases the timer that was next.
				for (CTimer iter = pHead; iter != null; iter = m_pNextTimer)
				{
					m_pNextTimer = iter.m_pTimerStub.m_poNext;

					// 必须先移除，再插入，再操作
					_EraseTimer(iter);

					// 修改定时器参数
					if (iter.m_pTimerStub.m_dwRemainCount != uint.MaxValue)
					{ // 无限运行
						--iter.m_pTimerStub.m_dwRemainCount;
					}

					// A timer whose count reached 0 is not reinserted, so this is its last firing
					// and HasWait is false inside OnTimer. Reinsertion comes before OnTimer so the
					// callback can KillTimer or SetTimer itself. If the next firing would fall
					// inside this catch-up window, it goes one millisecond past the window
					// instead: interval 10 in a 100 ms Update, firing at step 5, moves to the
					// first millisecond of the next Update rather than firing about ten times now.
					if (iter.m_pTimerStub.m_dwRemainCount > 0)
					{
						// 如果超时时间当前时间，则重新插入
						if ((ulong)i + iter.m_pTimerStub.m_dwIntervalMsec <= qwTimeInterval)
						{
							// 必须先移除，再插入
							_InsertTimer(iter, m_dwMsecTimerStartPos + (uint)(qwTimeInterval - i + 1));
						}
						else
						{
							// 必须先移除，再插入
							_InsertTimer(iter, m_dwMsecTimerStartPos + iter.m_pTimerStub.m_dwIntervalMsec);
						}		
					}

					// 处理触发事件次数,加此方法为了效率起见
					++iter.m_pTimerStub.m_dwTriggerCount;

					// 执行定时器 
					iter.OnTimer();
				}
			}

			// 为防止混淆，此处必须赋值
			m_qwLastUpdateTime = qwCurrentTime;
		}

		// 是否注册过该定时器
		public bool HasWait(CTimer pTimer)
		{
			if (pTimer == null)
			{
				return false;
			}

			return pTimer.m_pTimerStub.HasWait();
		}

		// 下一次触发的时间，以m_dwMsecTimerStartPos为基准对象
		public uint GetNextTriggerTime(CTimer pTimer)
		{
			if (pTimer == null)
			{
				return uint.MaxValue;
			}

			if (HasWait(pTimer) == false)
			{
				return uint.MaxValue;
			}

			if (pTimer.m_pTimerStub.m_wMsecArrayPos != ushort.MaxValue)
			{
				// An msec timer sits at or after the current position, so slot 1500 at position
				// 1000 gives 500 ms.
				uint nIndex = pTimer.m_pTimerStub.m_wMsecArrayPos - ((m_dwMsecTimerStartPos) % MAX_MSEC_TIMER_ARRAY_COUNT);
				return nIndex;
			}

			// 换算为毫秒
			int nMinuteIndex = m_oQueMinuteTimer.Pos2Index(pTimer.m_pTimerStub.m_wMinuteQueuePos);
			// Remaining time in this cycle, plus whole cycles before its list, plus its offset;
			// e.g. minute index 0, offset 4000, position 59000 gives 1000 + 0 + 4000 = 5000.
			uint dwMsec =  MAX_MSEC_TIMER_ARRAY_COUNT - (m_dwMsecTimerStartPos) + (uint)(MAX_MSEC_TIMER_ARRAY_COUNT * nMinuteIndex) + pTimer.m_pTimerStub.m_dwMsecOffset;
			return dwMsec;
		}


        // 从这些链表中移除一个定时器
        private bool _EraseTimer(CTimer pTimer)
        {
            // 这个循环就是它的下一个啦
            if (pTimer == m_pNextTimer)
            {
                // Keeps Update's iteration valid when the timer it would visit next is erased, for
                // instance by another timer's OnTimer.
                m_pNextTimer = pTimer.m_pTimerStub.m_poNext;
            }

            // 在msec的队列中
            if (pTimer.m_pTimerStub.m_wMsecArrayPos != ushort.MaxValue)
            {
                // The head's m_poPrev points at the tail, so removing the head hands that tail
                // link to the new head.
                if (m_aMsecTimer[pTimer.m_pTimerStub.m_wMsecArrayPos] == pTimer)
                {
                    // 双向链接的第一个还在，则直接向前移动
                    m_aMsecTimer[pTimer.m_pTimerStub.m_wMsecArrayPos] = pTimer.m_pTimerStub.m_poNext;
                    if (m_aMsecTimer[pTimer.m_pTimerStub.m_wMsecArrayPos] != null)
                    {
                        m_aMsecTimer[pTimer.m_pTimerStub.m_wMsecArrayPos].m_pTimerStub.m_poPrev = pTimer.m_pTimerStub.m_poPrev;
                    }
                }
                else
                {
                    CTimer pPrev = pTimer.m_pTimerStub.m_poPrev;
                    CTimer pNext = pTimer.m_pTimerStub.m_poNext;

                    pPrev.m_pTimerStub.m_poNext = pNext;
                    if (pNext != null)
                    {
                        pNext.m_pTimerStub.m_poPrev = pPrev;
                    }
                    else
                    {
                        // Removing the tail makes pPrev the new tail, so the head's back link is
                        // updated to it.
                        m_aMsecTimer[pTimer.m_pTimerStub.m_wMsecArrayPos].m_pTimerStub.m_poPrev = pPrev;
                    }
                }
            }
            // 在Minute的队列中
            else
            {
                int nIndex = m_oQueMinuteTimer.Pos2Index(pTimer.m_pTimerStub.m_wMinuteQueuePos);
                if (m_oQueMinuteTimer[nIndex] == pTimer)
                {
                    m_oQueMinuteTimer[nIndex] = pTimer.m_pTimerStub.m_poNext;
                    if (m_oQueMinuteTimer[nIndex] != null)
                    {
                        m_oQueMinuteTimer[nIndex].m_pTimerStub.m_poPrev = pTimer.m_pTimerStub.m_poPrev;
                    }
                }
                else
                {
                    CTimer pPrev = pTimer.m_pTimerStub.m_poPrev;
                    CTimer pNext = pTimer.m_pTimerStub.m_poNext;

                    pPrev.m_pTimerStub.m_poNext = pNext;
                    if (pNext != null)
                    {
                        pNext.m_pTimerStub.m_poPrev = pPrev;
                    }
                    else
                    {
                        m_oQueMinuteTimer[nIndex].m_pTimerStub.m_poPrev = pPrev;
                    }
                }
            }

            pTimer.m_pTimerStub.m_poPrev = null;
            pTimer.m_pTimerStub.m_poNext = null;

            // Both positions at ushort.MaxValue mark the timer as waiting nowhere, which HasWait
            // reads.
            pTimer.m_pTimerStub.m_wMsecArrayPos = ushort.MaxValue;
            pTimer.m_pTimerStub.m_wMinuteQueuePos = ushort.MaxValue;

            return true;
        }

        // 想这些链表中插入一个定时器
        private bool _InsertTimer(CTimer pTimer, uint dwIntervalMsec)
        {
            // The argument is a position from slot 0 of this cycle, not a delay; values below
            // 60000 are an msec slot directly.
            if (dwIntervalMsec < MAX_MSEC_TIMER_ARRAY_COUNT)
            {
                // 挂入数组
                pTimer.m_pTimerStub.m_wMsecArrayPos = (ushort)(dwIntervalMsec);
                pTimer.m_pTimerStub.m_dwMsecOffset = 0;

                // 此处是为了速度快
                if (m_aMsecTimer[dwIntervalMsec] == null)
                {
                    m_aMsecTimer[dwIntervalMsec] = pTimer;

                    // A sole entry points back at itself, making it both head and tail for later
                    // appends.
                    pTimer.m_pTimerStub.m_poPrev = pTimer;
                    pTimer.m_pTimerStub.m_poNext = null;
                }
                else
                {
                    // Appends at the tail found through the head's back link, so timers in one
                    // slot fire in insertion order.
                    CTimer pTimerNext = m_aMsecTimer[dwIntervalMsec];
                    CTimer pTimerPrev = pTimerNext.m_pTimerStub.m_poPrev;

                    pTimerNext.m_pTimerStub.m_poPrev = pTimer;

                    pTimer.m_pTimerStub.m_poPrev = pTimerPrev;
                    pTimer.m_pTimerStub.m_poNext = null;

                    pTimerPrev.m_pTimerStub.m_poNext = pTimer;
                }
            }
            else
            {
                // 挂入分钟对列队
                int nMinuteIndex = (int)((dwIntervalMsec - MAX_MSEC_TIMER_ARRAY_COUNT) / MAX_MSEC_TIMER_ARRAY_COUNT);
                // Stores the position from Index2Pos, which _EraseTimer and GetNextTriggerTime
                // turn back into an index with Pos2Index; e.g. 184000 gives index 2 and offset
                // 4000.
                pTimer.m_pTimerStub.m_wMinuteQueuePos = (ushort)(m_oQueMinuteTimer.Index2Pos(nMinuteIndex));

                // 偏移
                pTimer.m_pTimerStub.m_dwMsecOffset = (dwIntervalMsec - MAX_MSEC_TIMER_ARRAY_COUNT) % MAX_MSEC_TIMER_ARRAY_COUNT;

                // 此处是为了速度快
                if (m_oQueMinuteTimer[nMinuteIndex] == null)
                {
                    m_oQueMinuteTimer[nMinuteIndex] = pTimer;
                    pTimer.m_pTimerStub.m_poPrev = pTimer;
                    pTimer.m_pTimerStub.m_poNext = null;
                }
                else
                {
                    CTimer pTimerNext = m_oQueMinuteTimer[nMinuteIndex];
                    CTimer pTimerPrev = pTimerNext.m_pTimerStub.m_poPrev;

                    pTimerNext.m_pTimerStub.m_poPrev = pTimer;

                    pTimer.m_pTimerStub.m_poPrev = pTimerPrev;
                    pTimer.m_pTimerStub.m_poNext = null;

                    pTimerPrev.m_pTimerStub.m_poNext = pTimer;
                }
            }

            return true;
        }
	}
}
