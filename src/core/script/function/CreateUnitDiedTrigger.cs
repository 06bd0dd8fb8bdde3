/*
 * Builds a new UnitDiedTrigger for the unit given as the only script argument each time it
 * executes, and exposes it through Value as a Trigger that can be passed to CreateTrigger as its
 * first argument.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.trigger;
using GameCore;
using core.skill;

namespace core.script.function
{
	[Document(Name = "CreateUnitDiedTrigger",
		Prototype = "CreateUnitDiedTrigger(var $unit)",
		Description = "创建目标死亡触发器",
		Return = "触发器对象",
		Parameters = "unit: 目标",
		Example = "CreateUnitDiedTrigger($caster)")]
	public class CreateUnitDiedTrigger : IExpression, IFunction, IStatement
	{
		public CreateUnitDiedTrigger()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			// Init fails unless exactly one argument is given.
			if (parameters.Length != 1)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public Object Value
		{
			get { return this.trigger; }
		}

		public void Execute(Runtime rt)
		{
			CUnit unit;
			rt.GetParam<CUnit>(this.parameters[0], out unit);

			this.trigger = new UnitDiedTrigger(unit);
		}

		private IExpression[] parameters;
		private Trigger trigger;
	}
}
