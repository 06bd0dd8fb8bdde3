/*
 * Script function with no arguments that returns the account's current hero unit. Init accepts any
 * parameter list. Each Execute reads CurHero from the core singleton again, so Value reflects the
 * hero at the last Execute, not at the moment Value is read.
 */
using core.script.expression;
using core.script.statement;
using core.skill;
using GameCore;
using core.process;

namespace core.script.function
{
	/// <summary>
    /// 返回当前出场英雄对象。
	/// </summary>
	[DocumentAttribute(Name = "GetCurrentHero",
                       Prototype = "GetCurrentHero()",
					   Description = "获得当前出场英雄",
                       Return = "英雄对象",
                       Example = "GetCurrentHero()")]
	public class GetCurrentHero : IExpression, IFunction
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public GetCurrentHero() {}
		
		public bool Init(IExpression[] parameters)
		{
			return true;
		}
		
		public void Execute(Runtime rt)
		{
			unit = CSingletonCore.Instance().Core.Account.CurHero;
		}
		
		public object Value
		{
			get
			{
				return unit;
			}
		}
		
		private CUnit unit;
	}
}
