/*
 * Reads one attribute of a unit through its attribute component's indexer and returns it as an
 * int. A null unit yields 0 rather than an error.
 */
using System;
using core.script.expression;
using core.script.statement;
using GameCore;
using core.unit;

namespace core.script.function
{
	/// <summary>
	/// Get target attribute and result.
	/// </summary>
	[Document(Name = "GetAttribute",
		Prototype = "GetAttribute(var $unit, var $attr)",
		Description = "获得目标的属性值",
		Return = "属性值数字",
		Parameters = "unit：需要获得的目标，attr：需要获得的属性",
		Example = "GetAttribute($target, Eattribute.ATTR_HP)")]
	public class GetAttribute : IExpression, IFunction, IStatement
	{
		public GetAttribute()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public void Execute(Runtime rt)
		{
			rt.GetParam<CUnit>(this.parameters[0], out this.unit);

			// Both arguments are read before the null check, and the unit and attribute are kept
			// in fields that every call replaces.
			rt.GetParam<EAttribute>(this.parameters[1], out this.attribute);

			if (this.unit == null)
			{
				this.value = 0;
				return;
			}

			// The component is looked up again on each call rather than cached.
			IAttributes attr = this.unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;

            this.value = attr[this.attribute];
		}

		public Object Value
		{
			get { return this.value; }
		}

		private CUnit unit;
		private EAttribute attribute;
		private int value;
		private IExpression[] parameters;
	}
}
