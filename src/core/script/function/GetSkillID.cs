/*
 * Script function with no arguments that returns the ID of the skill held by the current
 * CastSkillProcess.
 */
using core.script.expression;
using core.script.statement;
using core.skill;
using GameCore;
using core.process;

namespace core.script.function
{
	/// <summary>
    /// 返回技能id
	/// </summary>
	[DocumentAttribute(Name = "GetSkillID",
	                   Prototype = "GetSkillID()",
					   Description = "获得当前正在运行的技能ID",
                       Return = "技能ID",
                       Example = "GetSkillID()")]
	public class GetSkillID : IExpression, IFunction
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public GetSkillID() {}
		
		public bool Init(IExpression[] parameters)
		{
            return true;
        }

        public void Execute(Runtime rt)
        {
            // skill starts null, so the lookup through the process manager's current process runs
            // on every call.
            Skill skill = null;
            if (skill == null)
            {
                Process p = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess; 
                // When the current process is not a skill cast, skillID keeps its previous value,
                // which is 0 before the first Execute.
                if (!(p is CastSkillProcess))
                {
                    return;
                }

                skill = (p as CastSkillProcess).Skill;
            }
            skillID = skill.ID;
        }
		
		public object Value
		{
			get
			{
				return skillID;
			}
		}
		
		private ushort skillID;
	}
}
