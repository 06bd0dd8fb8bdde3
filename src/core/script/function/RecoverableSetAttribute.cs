/*
 * Sets one attribute of a unit to a given value and can restore it later. Do evaluates the unit,
 * the attribute and the value, and saves the current attribute value in oldValue before
 * overwriting it. Undo writes oldValue back as an absolute value rather than subtracting a change.
 * Clone copies unit, attribute and oldValue, which are the fields Undo reads.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.unit;
using GameCore;

namespace core.script.function
{
	[Document(
		Name				= "RecovableSetAttribute",
		Prototype			= "RecovableSetAttribute(var $unit, var $attr, var $value)",
		Description			= "设置目标的属性值（可恢复）",
		Return				= "修改后的属性值",
		Parameters			= "unit: 目标，attr: EAttribute属性枚举，value: 值",
		Example				= "RecovableSetAttribute($caster, EAttribute.ATTR_HP, 10)"
	)]
	public class RecoverableSetAttribute : UndoableFunction
	{
		private CUnit unit;
		private EAttribute attribute;
		private int oldValue;
		private int result;

		private IExpression[] parameters;
		public RecoverableSetAttribute() { }

		public override void Do(Runtime rt)
		{
			rt.GetParam<CUnit>(parameters[0], out unit);
			rt.GetParam<EAttribute>(parameters[1], out attribute);
			double value;
			rt.GetParam<double>(parameters[2], out value);
			IAttributes attributes = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			oldValue = attributes[attribute];
			// The value is read as a double and cast to int, which drops the fraction toward zero:
			// 10.9 becomes 10 and -2.5 becomes -2.
			attributes[attribute] = (int)value;
			result = attributes[attribute];
			OBBENOR.CLogProcessor.Instance().LOG_DBG(
				"Set unit {0}'s {1} to {2}", unit.UnitID, attribute, value);
		}

		public override void Undo(Runtime rt)
		{
			IAttributes attributes = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			attributes[attribute] = oldValue;
			OBBENOR.CLogProcessor.Instance().LOG_DBG(
				"Reset unit {0}'s {1} back to {2}", unit.UnitID, attribute, oldValue);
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
			RecoverableSetAttribute func = new RecoverableSetAttribute();
			func.unit = unit;
			func.attribute = attribute;
			func.oldValue = oldValue;
			// result is not copied, so Value on the copy reads 0.
			return func;
		}
	}
}
