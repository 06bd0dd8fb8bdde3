/*
 * Configures a trigger passed in by the script for the buff that is currently running, and routes
 * its condition and effect back through that buff. Execute reads six arguments and copies the
 * count, interval and stack limits onto the trigger. It wraps the condition so the trigger
 * evaluates it through the buff manager, with the buff as context. A private callback object holds
 * the runtime, the buff and the effect function. When the trigger fires, it records the undoable
 * steps of the effect; when it untriggers, it undoes that record. Value returns the configured
 * trigger.
 */
using System;
using System.Collections.Generic;
using core.script.expression;
using core.script.statement;
using core.trigger;
using core.buff;
using core.skill;
using GameCore;
using OBBENOR;
using core.process;

namespace core.script.function
{
	/// <summary>
	/// 创建Trigger
	/// </summary>
	[Document(Name = "CreateTrigger",
		Prototype = "CreateTrigger(var $trigger, var $maxCount, var $interval, var $stackLimit, var $condition, var $effect)",
		Description = "创建触发器",
		Return = "触发器对象",
		Parameters = "trigger: 具体触发器；maxCount: 最大触发次数；interval: 触发间隔时间；stackLimit: 叠加上限；condition: 触发条件函数；effect: 触发效果函数",
		Example = "CreateTrigger(CreateTimerTrigger(0), 10, 1000, 1, <>(){return true;}, <>(){Print(\"Hello\");})")]
	public class CreateTrigger : IExpression, IFunction, IStatement
	{
		public CreateTrigger()
		{
		}

		/// <summary>
		/// Exactly six arguments are required, in the order trigger, max count, interval, stack
		/// limit, condition, effect; any other count fails Init.
		/// </summary>
		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 6)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public Object Value
		{
			get { return trigger; }
		}

		public void Execute(Runtime rt)
		{
			IBuffWrapper buff = CSingletonCore.Instance().Core.BuffManager.CurrentBuff;

			// Without a current buff there is no context to run the condition or effect in, so
			// nothing is configured and Value keeps whatever trigger it held before.
			if (buff == null)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("CreateTrigger can be used in buff only");
				return;
			}

			this.callback = new TriggerCallback();
			this.callback.rt = rt;
			this.callback.Buff = buff;

			// The trigger object comes from the first argument, for example one built by
			// CreateUnitDiedTrigger; its limits are overwritten below.
			rt.GetParam<Trigger>(this.parameters[0], out this.trigger);
			
			int maxCount;
			rt.GetParam<int>(this.parameters[1], out maxCount);

			UInt32 interval;
			rt.GetParam<UInt32>(this.parameters[2], out interval);

			int stackLimit;
			rt.GetParam<int>(this.parameters[3], out stackLimit);

			rt.GetParam<IFunction>(this.parameters[4], out this.triggerCondition);
			rt.GetParam<IFunction>(this.parameters[5], out this.callback.triggerFunc);

			this.trigger.MaxTriggeredCount = maxCount;
			this.trigger.TriggerInterval = interval;
			this.trigger.MaxStackCount = stackLimit;

			// A null condition leaves the trigger's own Condition untouched.
			if (this.triggerCondition != null)
			{
				this.trigger.Condition = delegate(object data)
				{
					return CSingletonCore.Instance().Core.BuffManager
							.CallFunction<bool>(buff, triggerCondition, data);
				};
			}

			this.trigger.OnTriggered += this.callback.trigger_OnTriggered;
			this.trigger.OnUntriggered += this.callback.trigger_OnUntriggered;
		}

		private class TriggerCallback
		{
			public void trigger_OnUntriggered(Trigger sender)
			{
				// 移除Effect行为
				if (this.rt != null && this.tracer != null)
				{
					this.rt.Undo(this.tracer);
					this.tracer = null;
				}
			}

			/// <summary>
			/// Only the trace of the latest firing is kept in tracer, so a second firing before an
			/// untrigger replaces the first trace.
			/// </summary>
			public void trigger_OnTriggered(Trigger sender, object data)
			{
				// 添加Effect行为
				this.rt.BeginTrace();

				CSingletonCore.Instance().Core.BuffManager.CallFunction<object>(this.Buff, this.triggerFunc, sender, data);

				this.tracer = this.rt.EndTrace();
			}

			public IBuffWrapper Buff;
			public IFunction triggerFunc;
			public Runtime rt;
			public LinkedListNode<Stack<IUndoableFunction>> tracer;
		}

		private IExpression[] parameters;
		private Trigger trigger;
		private IFunction triggerCondition;
		private TriggerCallback callback;
	}
}
