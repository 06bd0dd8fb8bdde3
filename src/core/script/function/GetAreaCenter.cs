/*
 * Returns the center point of an area argument as a FloatVector3. For a null area the field is not
 * updated, so Value repeats the previous call's result, or the default vector if none was set.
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
	/// 获得中心点坐标
	/// </summary>
	[Document(Name = "GetAreaCenter",
		Prototype = "GetAreaCenter(var $carea)",
		Description = "获得作用区域的中心点坐标",
		Return = "位置信息FloatVector3",
		Parameters = "area：作用区域",
		Example = "GetAreaCenter($lastArea)")]
	public class GetAreaCenter : IExpression, IFunction, IStatement
	{
		public GetAreaCenter()
		{
		}

		public Object Value
		{
			get { return this.center; }
		}

		public bool Init(IExpression[] parameters)
		{
			// Exactly one argument is required.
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

			rt.GetParam<IArea>(this.parameters[0], out area);

			if (area != null)
			{
				this.center = area.Center;
			}
		}
		
		private FloatVector3 center;
		private IExpression[] parameters;
	}
}
