/*
 * Script function with no arguments that returns the caster of the skill being cast, taken from
 * the current CastSkillProcess.
 */
using core.script.expression;
using core.script.statement;
using core.skill;
using GameCore;
using core.process;

namespace core.script.function
{
	/// <summary>
    /// 获得正在运行的技能的施放者
	/// </summary>
	public class GetSkillCaster : IExpression, IFunction
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public GetSkillCaster() {}
		
		public bool Init(IExpression[] parameters)
		{
			return true;
		}
		
		public void Execute(Runtime rt)
        {
            Process p = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess; 
			// Outside a skill cast the previous caster stays cached, or null before the first
			// Execute.
			if (!(p is CastSkillProcess))
			{
				return;
			}

			caster = (p as CastSkillProcess).Caster;
		}
		
		public object Value
		{
			get
			{
				return caster;
			}
		}
		
		private CUnit caster;
	}
}
