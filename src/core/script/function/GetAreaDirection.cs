/*
 * Returns the direction of an area argument as a float. For a null area the field is not updated,
 * so Value repeats the previous result, or 0 if none was ever set.
 */
using System;
using OBBENOR;
using core.area;
using core.skill;
using core.unit;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
	/// <summary>
	/// 获得作用区域的方向
	/// </summary>
	[Document(Name = "GetAreaDirection",
		Prototype = "GetAreaDirection(var $area)",
		Description = "获得作用区域的方向",
		Return = "方向float",
		Parameters = "area：作用区域",
		Example = "GetAreaDirection($lastArea)")]
	public class GetAreaDirection : IExpression, IFunction, IStatement
	{
		public GetAreaDirection()
		{
		}

		public Object Value
		{
			get { return this.direction; }
		}

		public bool Init(IExpression[] parameters)
		{
			// Init fails for anything but one argument.
			if (parameters.Length != 1)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public void Execute(Runtime rt)
		{
			IArea area;

			rt.GetParam<IArea>(parameters[0], out area);

			if (area != null)
			{
				this.direction = area.Direction;
			}
		}

		private IExpression[] parameters;
		private float direction;
	}
}
