/*
 * Reads an attribute value from the logged-in account's hero development data instead of from a
 * unit, so it takes only the attribute to read and no target.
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
	[Document(Name = "GetAttributeByType",
		Prototype = "GetAttributeByType(var $attr)",
		Description = "获得目标的属性值，仅用于战斗力计算",
		Return = "属性值数字",
		Parameters = "attr：需要获得的属性",
		Example = "GetAttributeByType(EAttribute.ATTR_HP)")]
	public class GetAttributeByType : IExpression, IFunction, IStatement
	{
		public GetAttributeByType()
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

		public void Execute(Runtime rt)
		{
			EAttribute attr;

			rt.GetParam<EAttribute>(this.parameters[0], out attr);

            // The account is fetched from the core singleton on every call, and the result
            // replaces the previous value.
            this.value = CSingletonCore.Instance().Core.Account.HeroDevelop.GetSingleAttrValue(attr);
		}

		public Object Value
		{
			get { return this.value; }
		}

		private int value;
		private IExpression[] parameters;
	}
}
