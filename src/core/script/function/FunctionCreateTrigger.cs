/*
 * Script functions that build trigger objects for kills, scene changes, status changes,
 * probability and skill hits, plus one that schedules a statement inside a skill cast. Each
 * trigger class checks its argument count in Init, evaluates the arguments in Execute and stores a
 * new trigger for Value to return. The kill trigger and the four skill-hit triggers are built only
 * for a non-null unit. The scene and status factories pass the unit straight through.
 * CreateSkillEffectTimer returns no value; it runs its statement once at once and, during a skill
 * cast, also registers it with the cast's effect timer.
 */
using GameCore;
using core.trigger;
using core.unit;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
	[Document(Name = "CreateKillUnitTrigger", Prototype = "CreateKillUnitTrigger(var $killer)", Description = "创建杀死单位触发器", Parameters = "killer: 杀手", Example = "CreateKillUnitTrigger($target)", Return = "触发器对象")]
	public class CreateKillUnitTrigger : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;

		/// <summary>
		/// Reset to null at the start of each Execute, so a null killer leaves Value null.
		/// </summary>
		private core.trigger.Trigger trigger;
		
		public CreateKillUnitTrigger()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
				return false;

			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return trigger;
			}
		}

		public void Execute(Runtime rt)
		{
			trigger = null;

			CUnit key;
			rt.GetParam(parameters[0], out key);
			// A null key produces no trigger.
			if (key != null)
			{
				trigger = new KillUnitTrigger(key);
			}
		}

		#endregion
	}
	
	#region Scene

	[Document(Name = "CreateEnteredSceneTrigger", Prototype = "CreateEnteredSceneTrigger(var $unit, [mapid])", Description = "创建进入场景触发器", Parameters = "unit: 目标，mapid: 可选，目标地图ID", Example = "CreateEnteredSceneTrigger($target)", Return = "触发器对象")]
	public class CreateEnteredSceneTrigger : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;

		private core.trigger.Trigger trigger;
		
		public CreateEnteredSceneTrigger()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			// One or two arguments: the unit, then an optional scene id.
			if (parameters.Length != 1 && parameters.Length != 2)
				return false;

			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return trigger;
			}
		}

		public void Execute(Runtime rt)
		{
			CUnit unit;
			rt.GetParam(parameters[0], out unit);
			// Scene id 0 is passed when the second argument is omitted.
			ushort sceneID = 0;
			if (parameters.Length >= 2)
			{
				rt.GetParam(parameters[1], out sceneID);
			}
			trigger = new EnteredSceneTrigger(unit, sceneID);
		}

		#endregion
	}

	[Document(Name = "CreateLeavingSceneTrigger", Prototype = "CreateLeavingSceneTrigger(var $unit, [mapid])", Description = "创建离开场景触发器", Parameters = "unit: 目标，mapid: 可选，目标地图ID", Example = "CreateLeavingSceneTrigger($unit)", Return = "触发器对象")]
	public class CreateLeavingSceneTrigger : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;
		
		private core.trigger.Trigger trigger;
		
		public CreateLeavingSceneTrigger()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1 && parameters.Length != 2)
				return false;

			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return trigger;
			}
		}

		public void Execute(Runtime rt)
		{
			CUnit unit;
			rt.GetParam(parameters[0], out unit);
			// As with entering a scene, an omitted scene id reaches the trigger as 0.
			ushort sceneID = 0;
			if (parameters.Length >= 2)
			{
				rt.GetParam(parameters[1], out sceneID);
			}
			trigger = new LeavingSceneTrigger(unit, sceneID);
		}

		#endregion
	}
	#endregion

	[Document(Name = "CreateStatusChangedTrigger", Prototype = "CreateStatusChangedTrigger(var $unit, var $status, var $value)", Description = "创建目标状态改变触发器", Parameters = "unit: 目标，status: EUnitStatus状态，value: true表示拥有该状态触发，false表示没有该状态触发", Example = "CreateStatusChangedTrigger($unit, EUnitStatus.Stun, true)", Return = "触发器对象")]
	public class CreateStatusChangedTrigger : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;

		private core.trigger.Trigger trigger;
		
		public CreateStatusChangedTrigger()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 3)
				return false;

			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return trigger;
			}
		}

		public void Execute(Runtime rt)
		{
			CUnit unit;
			rt.GetParam(parameters[0], out unit);
			EUnitStatus status;
			rt.GetParam(parameters[1], out status);
			bool value;
			rt.GetParam(parameters[2], out value);
			// The Status component is cast with as, so a component of another type reaches the
			// trigger as null; unit itself must be non-null.
			trigger = new UnitStatusChangedTrigger(unit.GetComponent(EUnitComponentType.Status) as UnitStatus, status, value);
		}

		#endregion
	}

	[Document(Name = "CreateProbabilityTrigger", Prototype = "CreateProbabilityTrigger(var $probability)", Description = "创建概率触发器", Parameters = "probability: 概率，小数，取值范围(0,1]", Example = "CreateProbabilityTrigger(0.8)", Return = "触发器对象")]
	public class CreateProbabilityTrigger : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;

		private core.trigger.Trigger trigger;
		
		public CreateProbabilityTrigger()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
				return false;

			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return trigger;
			}
		}

		public void Execute(Runtime rt)
		{
			// The probability is passed to ProbabilityTrigger exactly as read, with no range check
			// here.
			double prohibility;
			rt.GetParam(parameters[0], out prohibility);
			trigger = new ProbabilityTrigger(prohibility);
		}

		#endregion
	}

	#region SkillEffect
	[Document(Name = "CreateSkillHitTrigger", Prototype = "CreateSkillHitTrigger(var $caster)", Description = "创建攻击触发器", Parameters = "caster: 施法者", Example = "CreateSkillHitTrigger($caster)", Return = "触发器对象")]
	public class CreateSkillHitTrigger : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;

		private core.trigger.Trigger trigger;
		
		public CreateSkillHitTrigger()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
				return false;

			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return trigger;
			}
		}

		public void Execute(Runtime rt)
		{
			CUnit caster;
			rt.GetParam(parameters[0], out caster);
			// Only a non-null caster gets a trigger.
			if (caster != null)
			{
				trigger = new SkillHitTrigger(caster);
			}
		}

		#endregion
	}

	[Document(Name = "CreateSkillBeHitTrigger", Prototype = "CreateSkillBeHitTrigger(var $target)", Description = "创建被攻击触发器", Parameters = "target: 受击者", Example = "CreateSkillBeHitTrigger(target)", Return = "触发器对象")]
	public class CreateSkillBeHitTrigger : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;

		private core.trigger.Trigger trigger;
		
		public CreateSkillBeHitTrigger()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
				return false;

			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return trigger;
			}
		}

		public void Execute(Runtime rt)
		{
			CUnit target;
			rt.GetParam(parameters[0], out target);
			// Only a non-null target gets a trigger.
			if (target != null)
			{
				trigger = new SkillBeHitTrigger(target);
			}
		}

		#endregion
	}

	[Document(Name = "CreateSkillBeforeHitTrigger", Prototype = "CreateSkillBeforeHitTrigger(var $caster)", Description = "创建攻击前触发器，攻击后会回滚效果", Parameters = "caster: 施法者", Example = "CreateSkillBeforeHitTrigger($caster)", Return = "触发器对象")]
	public class CreateSkillBeforeHitTrigger : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;

		private core.trigger.Trigger trigger;
		
		public CreateSkillBeforeHitTrigger()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
				return false;

			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return trigger;
			}
		}

		public void Execute(Runtime rt)
		{
			CUnit caster;
			rt.GetParam(parameters[0], out caster);
			// Only a non-null caster gets a before-hit trigger.
			if (caster != null)
			{
				trigger = new SkillBeforeHitTrigger(caster);
			}
		}

		#endregion
	}

	[Document(Name = "CreateSkillBeforeBeHitTrigger", Prototype = "CreateSkillBeforeBeHitTrigger(var $target)", Description = "创建被攻击前触发器，被攻击后会回滚效果", Parameters = "target: 被攻击者", Example = "CreateSkillBeforeBeHitTrigger($target)", Return = "触发器对象")]
	public class CreateSkillBeforeBeHitTrigger : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;

		private core.trigger.Trigger trigger;
		
		public CreateSkillBeforeBeHitTrigger()
		{
		}

		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
				return false;

			this.parameters = parameters;
			return true;
		}

		public object Value
		{
			get
			{
				return trigger;
			}
		}

		public void Execute(Runtime rt)
		{
			CUnit target;
			rt.GetParam(parameters[0], out target);
			// Only a non-null target gets a before-be-hit trigger.
			if (target != null)
			{
				trigger = new SkillBeforeBeHitTrigger(target);
			}
		}
		#endregion
	}
	#endregion

	/// <summary>
	/// Function taking a start time, an end time and a statement; it is run for its effect and
	/// produces no value.
	/// </summary>
	public class CreateSkillEffectTimer : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;
		
		public CreateSkillEffectTimer()
		{
		}

		#region IFunction members

		public object Value
		{
			get
			{
				// Value is always null.
				return null;
			}
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 3)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			double start;
			rt.GetParam(parameters[0], out start);
			double end;
			rt.GetParam(parameters[1], out end);
			core.script.statement.IStatement stmt;
			rt.GetParam(parameters[2], out stmt);
			// The statement runs once right away, before any timer registration and whether or not
			// one follows.
			stmt.Execute(rt);
			core.process.Process process = GameCore.CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// Outside a skill-cast process nothing is scheduled, so the statement runs only the
			// single time above.
			if (process is core.process.CastSkillProcess)
			{
				core.process.CastSkillProcess p = process as core.process.CastSkillProcess;
				// end is cast to uint before 1 is subtracted, so start 100 and end 500 register
				// 100 to 499. The timer gets a Runtime from rt.Clone() rather than the live rt.
				p.CreateEffectTimer((uint)start, (uint)end-1, 0, stmt, rt.Clone() as Runtime);
			}
		}

		#endregion
	}
}
