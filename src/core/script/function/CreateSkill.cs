/*
 * Script function that attaches a timed action section, plus optional follow-up skill ids, to a
 * skill already known to the skill manager. Its arguments are sid, start time, an optional list of
 * next ids, and the action function, which is always read from the last argument.
 */
using System;
using System.Collections.Generic;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
	[Document(Name = "CreateSkill", Prototype = "CreateSkill(var $sid, var $startTime, var $action)", Description = "创建技能", Parameters = "sid：技能ID，startTime：开始时间，action：技能效果", Example = "CreateSkill(101, 0, <>(var $caster){})")]
	public class CreateSkill : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;

		private GameCore.Skill skill;
		
		public CreateSkill()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			// No count check; Execute reads three arguments, or four when follow-up ids are given.
			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return skill;
			}
		}

		public void Execute(Runtime rt)
		{
			skill = null;

			ushort sid;
			rt.GetParam(parameters[0], out sid);

			// An unknown sid leaves Value null and changes nothing.
			skill = GameCore.CSingletonCore.Instance().Core.SkillManager.Find(sid);
			if (skill != null)
			{
				uint startTime;
				rt.GetParam(parameters[1], out startTime);
				List<object> nextIds = null;
				// The id list is read from the third argument only when four or more arguments are
				// given; with exactly three, the third is the action.
				if (parameters.Length > 3)
					rt.GetParam(parameters[2], out nextIds);
				IFunction func;
				rt.GetParam(parameters[parameters.Length - 1], out func);
				GameCore.SkillSection skillSection = new GameCore.SkillSection();
				skillSection.StartTime = startTime;
				skillSection.Action = func;
				skill.AddSection(skillSection);

				for (int i = 0; nextIds != null && i < nextIds.Count; i++)
				{
					// Each list entry is converted to ushort, so an entry that cannot convert
					// throws here.
					ushort ss = (ushort)Convert.ChangeType(nextIds[i], typeof(ushort));
					skill.AddNextSkill(ss);
				}
			}
		}

		#endregion
	}
}
