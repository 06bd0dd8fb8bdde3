/*
 * Changes a unit's faction ID and can revert it. Do evaluates the unit and a ushort ID and assigns
 * FactionID, and skips all of this while the current process is a cast-skill process in the Server
 * stage. Undo calls ResetFactionID on the stored unit instead of restoring a saved ID.
 */
using core.script.expression;
using core.script.statement;
using core.buff;
using core.process;
using core.skill;

using GameCore;
using core.unit;
namespace core.script.function
{
	[Document(
		Name				= "SetFactionID",
		Prototype			= "SetFactionID(var $unit, var $factionID)",
		Description			= "设置目标的阵营ID",
		Parameters			= "unit: 目标，factionID: 阵营ID",
		Example				= "SetFactionID($target, GetFactionID($caster)+100)"
		)]
	public class SetFactionID : UndoableFunction
	{
        private IExpression[] parameters;
		private CUnit unit;

        public SetFactionID() { }

        public override void Do(Runtime rt)
        {
			Process proc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			if (proc is CastSkillProcess &&
				(proc as CastSkillProcess).Stage == SkillSource.Server)
				return;

			rt.GetParam<CUnit>(parameters[0], out unit);

			if (null != unit)
			{
				ushort ID;
				rt.GetParam<ushort>(parameters[1], out ID);

				unit.FactionID = ID;
			}
        }

		public override void Undo(Runtime rt)
		{
			if (null != unit)
				unit.ResetFactionID();
		}

        public override bool Init(IExpression[] parameters)
        {
			if (parameters.Length != 2)
				return false;
			this.parameters = parameters;
			return true;
        }

		public override object Value { get { return null; } }

		public override object Clone()
		{
			SetFactionID func
				= new SetFactionID();
			// Only the unit is copied, since Undo reads nothing else.
			func.unit = unit;
			return func;
		}
	}
}
