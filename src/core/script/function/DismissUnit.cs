/*
 * Removes a unit from its scene, and chooses when the removal happens from what is running at the
 * time. Nothing is done during the server stage of a skill cast. If the unit is the caster of the
 * current skill process, the removal becomes a child of that process, which is then marked
 * succeeded. If the unit owns the buff now running, the removal is attached as a separate process;
 * otherwise it happens at once.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.process;
using core.area;
using core.unit;
using core.skill;
using GameCore;
using core.buff;
using OBBENOR;

namespace core.script.function
{
	/// <summary>
	/// 销毁对象
	/// </summary>
	[Document(Name = "DismissUnit",
		Prototype = "DismissUnit(var $unit)",
		Description = "销毁对象",
		Parameters = "unit: 要销毁的对象",
		Example = "DismissUnit($caster)")]
	public class DismissUnit : IExpression, IFunction, IStatement
	{
		public DismissUnit()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public Object Value
		{
			// Value always throws, so the function is only usable as a statement.
			get
			{
				throw new NotSupportedException();
			}
		}

		public void Execute(Runtime rt)
		{
			// client only, DO NOT support server process
			global::core.process.Process currentProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			if (currentProcess is CastSkillProcess
			    && (currentProcess as CastSkillProcess).Stage == SkillSource.Server)
			{
				return;
			}

			CUnit unit;

			rt.GetParam<CUnit>(this.parameters[0], out unit);

			if (unit != null
				&& unit.Scene != null)
			{
				global::core.process.Process currentProcess1 = unit.Core.ProcessManager.CurrentProcess;
				
				if (currentProcess1 != null 
				    && currentProcess1 is CastSkillProcess
				    && object.ReferenceEquals((currentProcess1 as CastSkillProcess).Caster, unit))
				{
					currentProcess1.FormChain();
					
					currentProcess1.Child = new ActionProcess(
						delegate()
						{
							// Both deferred removals check the scene again because the unit may
							// already have left it before they run.
							if (unit != null
								&& unit.Scene != null)
							{
								unit.Scene.RemoveUnit(unit.UnitID, -500);
							}
						});
					
					currentProcess1.Succeed();
				}
				else
				{
					IBuffWrapper currentBuff = unit.Core.BuffManager.CurrentBuff;

					// A buff owned by this unit is executing right now, so the removal is queued
					// as its own process instead of happening inside it.
					if (currentBuff != null 
						&& object.ReferenceEquals(currentBuff.Owner, unit))
					{
						ActionProcess asyncProcess = new ActionProcess(
							delegate()
							{
								if (unit != null
									&& unit.Scene != null)
								{
									unit.Scene.RemoveUnit(unit.UnitID, -500);
								}
							});

						unit.Core.ProcessManager.Attach(asyncProcess);
					}
					else
					{
						unit.Scene.RemoveUnit(unit.UnitID, -500);
					}
				}
			}
		}

		private IExpression[] parameters;
	}
}
