/*
 * Returns the UnitID of the unit that added a buff, taken from the buff's AddByUnitID. A null buff
 * gives 0, and the result is reset before the argument is read, so no earlier result survives.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.unit;
using GameCore;
using core.buff;

namespace core.script.function
{
	/// <summary>
	/// Get Buff的释放者ID
	/// </summary>
	[Document(Name = "GetBuffCasterID",
		Prototype = "GetBuffCasterID(var $buff)",
		Description = "获得添加Buff对象的UnitID",
		Return = "unit ID",
		Parameters = "buff: buff对象",
		Example = "GetBuffCasterID($buff)")]
	public class GetBuffCasterID : IExpression, IFunction, IStatement
	{
		public GetBuffCasterID()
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
			get
			{
				return this.result;
			}
		}

		public void Execute(Runtime rt)
		{
			this.result = 0;

			IBuffWrapper buff;
			rt.GetParam<IBuffWrapper>(this.parameters[0], out buff);
			
			if(null != buff)
			{
				this.result = buff.AddByUnitID;
			}
		}

		private IExpression[] parameters;
		/// <summary>
		/// Stored as UInt32, so scripts receive an unsigned ID.
		/// </summary>
		private UInt32 result;
	}
}
