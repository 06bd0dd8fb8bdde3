/*
 * Script function that returns the skill ID before mapping, read as UnmappedSkillID from the
 * current CastSkillProcess. It takes no arguments, and Init ignores whatever list it is given.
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
	[DocumentAttribute(Name = "GetCurrentSkillUnmappedID",
                       Prototype = "GetCurrentSkillUnmappedID()",
					   Description = "获得技能映射前的ID",
                       Return = "映射前的技能ID",
                       Example = "GetCurrentSkillUnmappedID()")]
	public class GetCurrentSkillUnmappedID : IExpression, IFunction
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public GetCurrentSkillUnmappedID() {}
		
		public bool Init(IExpression[] parameters)
		{
			return true;
		}
		
		public object Value
		{
			get
			{
				return skillID;
			}
		}

		public void Execute(Runtime rt)
        {
            Process p = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess; 
			// Any other kind of current process leaves skillID as the previous call set it, 0
			// before the first call.
			if (!(p is CastSkillProcess))
			{
				return;
			}

 			skillID = (p as CastSkillProcess).UnmappedSkillID;
		}
		
		private ushort skillID;
	}
}
