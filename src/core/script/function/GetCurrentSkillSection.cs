/*
 * Script function that reports which section of a skill is running. The section is taken from the
 * process manager's current process when that process is a CastSkillProcess.
 */
using core.script.expression;
using core.script.statement;
using core.skill;
using GameCore;
using core.process;

namespace core.script.function
{
	/// <summary>
    /// 返回技能阶段数
	/// </summary>
	[DocumentAttribute(Name = "GetCurrentSkillSection",
	                   Prototype = "GetCurrentSkillSection()",
					   Description = "获得当前正在运行到技能哪一阶段",
                       Return = "技能阶段数",
                       Example = "GetCurrentSkillSection()")]
	public class GetCurrentSkillSection : IExpression, IFunction
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public GetCurrentSkillSection() {}
		
		public bool Init(IExpression[] parameters)
		{
			return true;
		}
		
		public void Execute(Runtime rt)
        {
            Process p = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess; 
            // When no skill cast is current, section is left untouched, so Value repeats the
            // previous result, or 0 on first use.
            if (!(p is CastSkillProcess))
            {
                return;
            }

        	section = (p as CastSkillProcess).CurrentSection;
		}
		
		public object Value
		{
			get
			{
				return section;
			}
		}
		
		private int section;
	}
}
