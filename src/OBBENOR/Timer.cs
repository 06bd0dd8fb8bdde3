/*
 * Per-timer state for CTimerMgr: each CTimer owns one CTimerStub with its name, interval, counts
 * and links into one of the manager's lists, and subclasses put their work in OnTimer, which the
 * manager calls on each firing.
 */
namespace OBBENOR
{
	// 定时器基本信息
	internal class CTimerStub
	{
		public string	m_strName;				// 定时器名称
		public uint		m_dwIntervalMsec;		// 间隔毫秒数
		/// <summary>
		/// Milliseconds past the start of its minute list's cycle; set only while in the minute
		/// queue, otherwise 0.
		/// </summary>
		public uint		m_dwMsecOffset;			// 偏移毫秒数
		public uint		m_dwCount;				// 重复次数
		/// <summary>
		/// At uint.MaxValue the manager never decrements it, so the timer repeats without end.
		/// </summary>
		public uint		m_dwRemainCount;		// 剩余次数
		public uint		m_dwTriggerCount;		// 触发次数
        /// <summary>
        /// Null at the tail; the head's m_poPrev points at the tail, and a sole entry's at itself.
        /// </summary>
        public CTimer   m_poNext;	            // 双向链接
        public CTimer   m_poPrev;
		/// <summary>
		/// ushort.MaxValue in both this and m_wMinuteQueuePos means the timer is in no list.
		/// </summary>
		public ushort	m_wMsecArrayPos;		// 挂在那个msec的队列中
		public ushort	m_wMinuteQueuePos;		// 挂在那个Minute队列中，m_wMsecArrayPos与此两者只能存在一个

		public CTimerStub()
		{
			m_dwIntervalMsec = 0;
			m_dwMsecOffset = 0;
			m_dwCount = 0;
			m_dwRemainCount = 0;
			m_dwTriggerCount = 0;
            m_poNext = null;
            m_poPrev = null;
			m_wMsecArrayPos = ushort.MaxValue;
			m_wMinuteQueuePos = ushort.MaxValue;
		}

		/// <summary>
		/// Clears links and positions without unhooking the timer from a list, so a waiting timer
		/// has to be erased first, as SetTimer does.
		/// </summary>
		public void Reset(string strName, uint dwIntervalMsec, uint dwCount)
		{
			m_strName = strName;
			m_dwIntervalMsec = dwIntervalMsec;
			m_dwCount = dwCount;
			m_dwRemainCount = dwCount;
			m_dwTriggerCount = 0;
            m_poNext = null;
            m_poPrev = null;
			m_wMsecArrayPos = ushort.MaxValue;
			m_wMinuteQueuePos = ushort.MaxValue;
			m_dwMsecOffset = 0;
		}

		public bool HasWait()
		{
			if(m_wMsecArrayPos == ushort.MaxValue && m_wMinuteQueuePos == ushort.MaxValue)
			{
				return false;
			}

			return true;
		}
	}

	// 定时器
	public abstract class CTimer
	{
		// 轮询派生类此方法
		public abstract void OnTimer();

		public CTimer()
		{
			m_pTimerStub = new CTimerStub();
		}

        // 已经触发次数
        public uint GetTriggerCount()
		{
			return m_pTimerStub.m_dwTriggerCount;
		}

        // 剩余触发次数
        public uint GetRemainCount()
		{ 
			return m_pTimerStub.m_dwRemainCount; 
		}

        // 取得间隔时间
        public uint GetIntervalTime()
		{ 
			return m_pTimerStub.m_dwIntervalMsec; 
		}

		public bool HasWait()
		{
			return m_pTimerStub.HasWait();
		}

		// 定时器基本信息
		internal CTimerStub m_pTimerStub;		
	}
}
