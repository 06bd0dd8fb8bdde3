/*
 * Script functions for time-based behaviour. CreateTimerTrigger wraps a first-fire offset in a
 * TimerTrigger. CreateTimer is undoable: Do evaluates an interval, a count and an effect function,
 * then installs a GeneralTimer whose callback runs that function through the buff manager. The
 * callback uses the buff that was current at Do time, and Undo uninstalls the timer.
 */
using GameCore;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
	[Document(Name = "CreateTimerTrigger", Prototype = "CreateTimerTrigger(var $offset)", Description = "创建定时器触发器", Parameters = "offset: 第一次触发时间", Example = "CreateTimerTrigger(0)", Return = "触发器对象")]
	public class CreateTimerTrigger : IExpression, IFunction, IStatement
	{
		private core.trigger.Trigger trigger;
		private IExpression[] parameters;

		public CreateTimerTrigger()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
				return false;

			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return trigger;
			}
		}

		public void Execute(Runtime rt)
		{
			// Cleared first, so Value stays null if reading the offset throws.
			trigger = null;

			uint offset;
			rt.GetParam(parameters[0], out offset);
			trigger = new core.trigger.TimerTrigger(offset);
		}

		#endregion
	}

	[Document(Name = "CreateTimer", Prototype = "CreateTimer(var $interval, var $count, var $effect)", Description = "创建Timer", Parameters = "interval: 间隔时间；count: 触发次数；effect: 效果函数", Example = "CreateTimer(1000, 10, <>(){Print(\"Hello\");})", Return = "Timer对象")]
	public class CreateTimer : UndoableFunction
	{
		IExpression[] parameters;

		core.utility.GeneralTimer timer;

		public CreateTimer()
		{
		}

		public override void Do(Runtime rt)
		{
			IUndoableFunction timerFunc;
			uint interval;
			rt.GetParam<uint>(parameters[0], out interval);
			uint count;
			rt.GetParam<uint>(parameters[1], out count);
			rt.GetParam<IUndoableFunction>(parameters[2], out timerFunc);
			((IFunction)timerFunc).Init(new IExpression[0]);

			// The buff is captured now, so every later tick runs the effect against this buff,
			// even if the current buff has changed by then.
			core.buff.IBuffWrapper buff = CSingletonCore.Instance().Core.BuffManager.CurrentBuff;
			timer = new core.utility.GeneralTimer();
			timer.Setup(CSingletonCore.Instance().Core, delegate()
			{
				CSingletonCore.Instance().Core.BuffManager.ExecFunction(buff, timerFunc);
			}, interval, count, 0);
			// Install follows Setup; Undo later calls Uninstall on this same timer.
			timer.Install();
		}

		public override void Undo(Runtime rt)
		{
			// Undo before Do, or a second Undo, finds timer null and does nothing.
			if (timer != null)
			{
				timer.Uninstall();
				timer = null;
			}
		}

		public override bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 3)
				return false;

			this.parameters = parameters;
			return true;
		}

		public override object Value
		{
			get
			{
				return timer;
			}
		}

        public override object Clone()
        {
            // The copy shares this instance's timer object.
            return new CreateTimer()
            {
                timer = this.timer
            };
        }
	}
}
