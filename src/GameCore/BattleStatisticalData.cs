/*
 * Holds per-battle counters: the core's frame begin time, captured by Init, and a hero death count
 * that callers change through the property. Calling Init resets the count to zero and restarts the
 * timing base.
 */
using OBBENOR;

namespace GameCore
{
	public class BattleStatisticalData
	{
		public BattleStatisticalData()
		{
		}

		public CCore Core
		{
			get
			{
				return CSingletonCore.Instance().Core;
			}
		}

		public CScene Scene
		{
			get
			{
				return CSingletonCore.Instance().Core.Scene;
			}
		}

		public uint BeginTickCount
		{
			get
			{
				return this.m_dwBeginTickCount;
			}
		}

		public uint HeroDeadCount
		{
			get
			{
				return this.m_dwHeroDeadCount;
			}
			set
			{
				this.m_dwHeroDeadCount = value;
			}
		}

		public void Init()
		{
			this.m_dwBeginTickCount = Core.FrameBeginTime;
			this.m_dwHeroDeadCount = 0U;
		}

		private uint m_dwBeginTickCount;

		private uint m_dwHeroDeadCount;
	}
}
