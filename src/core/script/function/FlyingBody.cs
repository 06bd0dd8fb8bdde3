/*
 * Posts a FlyingBodyMessage that pairs a caster with a dead unit through the dead unit's message
 * dispatcher, and returns that unit as Value.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.process;
using core.area;
using core.unit;
using core.skill;
using core.message;
using GameCore;
using core.buff;
using OBBENOR;

namespace core.script.function
{
	/// <summary>
	/// 死亡击飞
	/// </summary>
	[Document(Name = "FlyingBody",
		Prototype = "FlyingBody(var $caster, var $body)",
		Description = "死亡击飞",
		Parameters = "caster: 施法者；body: 死亡对象",
		Example = "FlyingBody($caster, $target)")]
	public class FlyingBody : IExpression, IFunction, IStatement
	{
		public FlyingBody()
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

		public void Execute(Runtime rt)
		{
			// client only, DO NOT support server process
			global::core.process.Process currentProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// Only the server stage of a skill cast is skipped; buff and other contexts carry on.
			if (currentProcess is CastSkillProcess
			    && (currentProcess as CastSkillProcess).Stage == SkillSource.Server)
			{
				return;
			}

            // body is cleared only after the server-stage check, so on that early return Value
            // still holds the previous call's unit.
            body = null;
            CUnit caster;
            rt.GetParam<CUnit>(this.parameters[0], out caster);

            rt.GetParam<CUnit>(this.parameters[1], out body);

            Message msg = new FlyingBodyMessage(caster, body);
            body.Core.MessageDispatcher.PostMessage(msg);
            CLogProcessor.Instance().LOG_DBG("Flying body {0}", body.UnitID);
		}

		public Object Value
		{
			get { return body; }
		}

		private IExpression[] parameters;
        private CUnit body = null;
	}
}
