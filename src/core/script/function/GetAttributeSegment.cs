/*
 * Reports which segment a segmented attribute of a unit is currently in, as given by the unit's
 * attribute component, and logs the result at debug level. A null unit gives segment 0 without
 * logging.
 */
using System;
using core.script.expression;
using core.script.statement;
using GameCore;
using core.unit;
using OBBENOR;

namespace core.script.function
{
	[Document(Name = "GetAttributeSegment",
		Prototype = "GetAttributeSegment(var $unit, var $attr)",
		Description = "获得目标可分段属性的当前阶段（目前只有耐受值可分段）",
		Return = "属性当前阶段数字",
		Parameters = "unit：需要获得的目标，attr：需要获得的属性（当前只有耐受值：EAttribute.ATTR_TOLERANCE）",
		Example = "GetAttributeSegment($target, Eattribute.ATTR_TOLERANCE)")]
	public class GetAttributeSegment : IExpression, IFunction, IStatement
	{
		public GetAttributeSegment()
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
			CUnit unit;
			
			rt.GetParam<CUnit>(this.parameters[0], out unit);

			EAttribute attribute;

			rt.GetParam<EAttribute>(this.parameters[1], out attribute);

			// Both arguments have already been read, so the attribute argument is evaluated even
			// when the unit is missing.
			if (unit == null)
			{
				this.segment = 0;
				return;
			}

			IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;

			// The attribute is passed on as given; which attributes have segments is decided by
			// the attribute component.
			this.segment = attr.GetCurrentSegment(attribute);

			CLogProcessor.Instance().LOG_DBG("Unit {0} attr {1} segment {2}",
				unit.UnitID, attribute, this.segment);
		}
		
		public Object Value
		{
			get { return this.segment; }
		}
		
		private IExpression[] parameters;
		private Int32 segment;
	}
}
