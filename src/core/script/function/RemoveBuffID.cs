/*
 * Script function that passes a buff ID to the RemoveBuffID method of a unit's BuffList component.
 * It does nothing while the current process is a cast-skill process in its Server stage, when the
 * unit evaluates to null, or when the unit has no BuffList. Value is always null.
 */
using core.script.expression;
using core.script.statement;
using core.skill;
using core.buff;
using core.process;

using GameCore;
using core.unit;
namespace core.script.function
{
	[Document(
		Name				= "RemoveBuffID",
		Prototype			= "RemoveBuffID(var $unit, var $buffid)",
		Description			= "删除目标身上某个ID的buff",
		Parameters			= "unit: 目标, buffid: buff的ID",
		Example				= "RemoveBuffID($target, 1)"
		)]
	public class RemoveBuffID : IExpression, IFunction
	{
        private IExpression[] parameters;

        public RemoveBuffID() { }

        public bool Init(IExpression[] parameters)
        {
			if (parameters.Length != 2)
				return false;
			this.parameters = parameters;
			return true;
        }

		public object Value
		{
			get { return null; }
		}

		public void Execute(Runtime rt)
		{
			Process proc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// This check comes before any argument is evaluated, so in the Server stage neither
			// argument expression runs.
			if (proc is CastSkillProcess &&
				(proc as CastSkillProcess).Stage == SkillSource.Server)
				return;

			CUnit unit;
			rt.GetParam<CUnit>(parameters[0], out unit);
			if (null == unit)
				return;
			ushort buffID;
			rt.GetParam<ushort>(parameters[1], out buffID);
			BuffList bufflist = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;

			if (null != bufflist)
			{
				bufflist.RemoveBuffID(buffID);
			}

		}
	}
}
