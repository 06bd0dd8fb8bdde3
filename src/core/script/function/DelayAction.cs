/*
 * Schedules a script function to run later as a process, in whichever context is active when it is
 * called: a running skill cast, or else the current buff. Do builds an ActionProcess that calls
 * the function through the skill parser or the buff manager. When the delay is above zero, Do
 * wraps that process in a DelayProcess, then attaches the outermost process to the process
 * manager. Undo aborts that same outermost process.
 */
using System;
using core.script.expression;
using core.process;
using GameCore;
using core.buff;
using core.skill;

namespace core.script.function
{
	/// <summary>
	/// Delayed effect
	/// </summary>
	[Document(Name = "DelayAction",
		Prototype = "DelayAction(var $delay, var $action)",
		Description = "延迟执行效果",
		Return = "",
		Parameters = "delay: 延迟的时间（毫秒）；action: 效果函数",
		Example = "DelayAction(0, <>(){Print(\"hello\");})")]
	public class DelayAction : UndoableFunction
	{
		public DelayAction()
		{
		}

		public override bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public override Object Value
		{
			get { return this.delayAction; }
		}

		public override void Do(Runtime rt)
		{
			this.delayAction = null;

			UInt32 delay = 0;
			rt.GetParam<UInt32>(this.parameters[0], out delay);

			IFunction action = null;
			rt.GetParam<IFunction>(this.parameters[1], out action);

			if (action == null)
			{
				return;
			}

			global::core.process.Process currentProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;

			if (currentProcess != null 
				&& currentProcess is CastSkillProcess)
			{
				this.delayAction = new ActionProcess(
					delegate()
					{
						CSingletonCore.Instance().Core.SkillManager.Parser.CallFunction<Object>(action, rt);
					});
			}
			else 
			{
				IBuffWrapper buff = CSingletonCore.Instance().Core.BuffManager.CurrentBuff;

				if (buff != null)
				{
					this.delayAction = new ActionProcess(
						delegate()
						{
							CSingletonCore.Instance().Core.BuffManager.CallFunction<Object>(buff, action);
						});
				}
			}

			// With no skill cast and no current buff there is no context, so nothing is scheduled
			// and Undo has nothing to abort.
			if (this.delayAction == null)
			{
				return;
			}

			// A delay of 0 attaches the action process itself, without a DelayProcess wrapper.
			if (delay > 0)
			{
				DelayProcess delayProcess = new DelayProcess(delay, 0);

				delayProcess.Child = this.delayAction;

				this.delayAction = delayProcess;
			}

			CSingletonCore.Instance().Core.ProcessManager.Attach(this.delayAction);
		}

		public override void Undo(Runtime rt)
		{
			if (this.delayAction != null)
			{
				this.delayAction.Abort();
			}
		}

		public override Object Clone()
		{
			DelayAction clone = new DelayAction();
			clone.delayAction = this.delayAction;

			return clone;
		}

		IExpression[] parameters;
		global::core.process.Process delayAction;
	}
}
