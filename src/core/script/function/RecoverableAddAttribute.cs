/*
 * Adds a value to one attribute of a unit in a way that can be reverted. Init keeps the three
 * argument expressions. Do evaluates them, applies the addition and records the unit, the
 * attribute, the resulting value and the actual change. Undo subtracts that change again, so Do
 * has to run before Undo. Clone copies the recorded state but not the argument expressions.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.unit;
using GameCore;

namespace core.script.function
{
	[Document(
		Name				= "RecovableAddAttribute",
		Prototype			= "RecovableAddAttribute(var $unit, var $attr, var $addvalue)",
		Description			= "增加目标的属性值（可恢复）",
		Return				= "修改后的属性值",
		Parameters			= "unit: 目标，attr: EAttribute属性枚举，addvalue: 增加值",
		Example				= "RecovableAddAttribute($caster, EAttribute.ATTR_HP, 10)"
	)]
    public class RecoverableAddAttribute : UndoableFunction
    {
		private CUnit unit;
		private EAttribute attribute;
		private int result;
		private int delta;

        private IExpression[] parameters;
        public RecoverableAddAttribute() { }

        public override void Do(Runtime rt)
        {
			rt.GetParam<CUnit>(parameters[0], out unit);
			rt.GetParam<EAttribute>(parameters[1], out attribute);
			int addValue;
			rt.GetParam<int>(parameters[2], out addValue);
			IAttributes attributes = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			int old = attributes[attribute];
			attributes[attribute] += addValue;
			result = attributes[attribute];
			// delta is read back from the attribute rather than taken from addValue, so Undo
			// removes only what actually changed. Old 50 plus 10 reading back as 60 gives delta
			// 10; if the stored value reads back as 55, delta is 5.
			delta = result - old;
			OBBENOR.CLogProcessor.Instance().LOG_DBG(
				"Add unit {0}'s {1} to {2}", unit.UnitID, attribute, result);
        }

		public override void Undo(Runtime rt)
		{
			IAttributes attributes = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			attributes[attribute] -= delta;
			OBBENOR.CLogProcessor.Instance().LOG_DBG(
				"Sub unit {0}'s {1} back to {2}", unit.UnitID, attribute, attributes[attribute]);
		}

        public override bool Init(IExpression[] parameters)
        {
			if (parameters.Length != 3)
				return false;
			this.parameters = parameters;
			return true;
        }

		public override object Value { get { return result; } }

		public override object Clone()
		{
			RecoverableAddAttribute func = new RecoverableAddAttribute();
			func.unit = unit;
			func.attribute = attribute;
			func.delta = delta;
			func.result = result;
			return func;
		}
	}
}
