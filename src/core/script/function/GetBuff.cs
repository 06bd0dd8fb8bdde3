/*
 * Two script functions look up a buff on a unit's buff list, one by buff ID and one by buff type,
 * and both return null when nothing matches. Each resets its result to null first, then stops
 * early when the unit or its buff list is missing.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.unit;
using GameCore;
using OBBENOR;
using core.buff;

namespace core.script.function
{
	/// <summary>
	/// Get的BUff在脚本中的定义
	/// </summary>
	[Document(Name = "GetBuffByID",
		Prototype = "GetBuffByID(var $unit, var $buffid)",
		Description = "通过ID获得身上的buff对象",
		Return = "buff对象，身上没有这个buff时，返回null",
		Parameters = "unit: 目标，buffid: buff ID",
		Example = "var $b := GetBuffByID($target, 1)")]
	public class GetBuffByID : IExpression, IFunction, IStatement
	{
		public GetBuffByID()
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

		public Object Value
		{
			get
			{
				return this.result;
			}
		}

		public void Execute(Runtime rt)
		{
			// Clearing first stops a buff from the previous call from being returned again.
			this.result = null;

			CUnit unit;
			rt.GetParam<CUnit>(this.parameters[0], out unit);

			if(null != unit)
			{
				BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;

				if(null != buffList)
				{
					// The ID argument is read only once a buff list exists, so it is never
					// evaluated for a missing unit or list.
					UInt16 buffID;
					rt.GetParam<UInt16>(this.parameters[1], out buffID);

					this.result = buffList.FindBuffByID(buffID);
				}
			}
		}

		private IExpression[] parameters;
		private IBuffWrapper result;
	}

	/// <summary>
	/// Same flow as GetBuffByID, except the second argument is a buff type matched with
	/// FindBuffByType.
	/// </summary>
	[Document(Name = "GetBuffByType",
		Prototype = "GetBuffByType(var $unit, var $bufftype)",
		Description = "通过类型获得身上的buff对象",
		Return = "buff对象，身上没有这个buff时，返回null",
		Parameters = "unit: 目标，bufftype: buff类型",
		Example = "var $b := GetBuffByType($target, 1)")]
	public class GetBuffByType : IExpression, IFunction, IStatement
	{
		public GetBuffByType()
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

		public Object Value
		{
			get
			{
				return this.result;
			}
		}

		public void Execute(Runtime rt)
		{
			this.result = null;

			CUnit unit;
			rt.GetParam<CUnit>(this.parameters[0], out unit);

			if(null != unit)
			{
				BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
				
				if(null != buffList)
				{
					// Like the ID, the type is read as a UInt16.
					System.UInt16 buffType;
					rt.GetParam<UInt16>(this.parameters[1], out buffType);

					this.result = buffList.FindBuffByType(buffType);
				}
			}
		}

		private IExpression[] parameters;
		private IBuffWrapper result;
	}
}
