/*
 * GeneralTimer runs an optional callback as a CTimer registered with a CCore's TimerMgr. It keeps
 * interval, count and offset until Install, and tracks registration in Installed so Install and
 * Uninstall act only on a change. Scoped runs an init action at construction and its cleanup on
 * the first Dispose, which suits a using block.
 */
using System;


namespace core.utility {
    public class GeneralTimer: OBBENOR.CTimer
    {
		public GeneralTimer(
			GameCore.CCore core,
			Action callback = null,
			uint interval = 1000,
			uint count = 1,
			uint offset = 0
		) {
            this.core = core;
			Callback = callback;
			Interval = interval;
			Count = count;
			Offset = offset;
			Installed = false;
		}

		/// <summary>
		/// Leaves core null, so Setup must supply a core before Install is called.
		/// </summary>
		public GeneralTimer()
			: this(null, null, 1000, 1, 0)
		{
		}

		public Action Callback { get; set; }

		public uint Interval { get; set; }

		public uint Count { get; set; }

		public uint Offset { get; set; }

		public bool Installed { get; private set; }

		#region The Doings

		public void Setup(
			GameCore.CCore core,
			Action callback = null,
			uint interval = 1000,
			uint count = 1,
			uint offset = 0
			)
		{
            this.core = core;
			Callback = callback;
			Interval = interval;
			Count = count;
			Offset = offset;
			Installed = false;
		}

		#endregion

        GameCore.CCore core = null;
		#region GTimer Compatible Interface

        public override void OnTimer() {
			if (Callback != null) {
                Callback();
            }
        }

		public void Install() {
			if (!Installed) {
				// Installed takes the result of SetTimer, so after a failed registration a later
				// Install tries again.
				Installed = core.TimerMgr.SetTimer(this,
					"GeneralTimer", Interval, Count, Offset);
			}
		}

		public void Uninstall() {
			if (Installed) {
				// Installed stays true if KillTimer reports failure.
				Installed = !core.TimerMgr.KillTimer(this);
			}
		}

		#endregion
    }

	public class Scoped: IDisposable
	{
		public Scoped(Action init, Action cleanup)
		{
			if (init != null)
				init();
			Cleanup = cleanup;
		}

		public Action Cleanup { get; set; }

		#region IDisposable 成员

		public void Dispose()
		{
            if (Cleanup != null)
            {
				Cleanup();
				// Clearing Cleanup makes any later Dispose do nothing.
				Cleanup = null;
			}
		}

		#endregion
	}
}
