/*
 * Script function that passes a buff type to the RemoveBuffType method of a unit's BuffList
 * component. It has the same early exits as the ID version: a cast-skill process in the Server
 * stage, a null unit or a missing BuffList all leave the unit untouched. Value is always null.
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
		Name				= "RemoveBuffType",
		Prototype			= "RemoveBuffType(var $unit, var $buffType)",
		Description			= "删除目标身上某个类型的buff",
		Parameters			= "unit: 目标, buffType: buff的类型",
		Example				= "RemoveBuffType($target, 1)"
		)]
	public class RemoveBuffType : IExpression, IFunction
	{
        private IExpression[] parameters;

        public RemoveBuffType() { }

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
			if (proc is CastSkillProcess &&
				(proc as CastSkillProcess).Stage == SkillSource.Server)
				return;

			CUnit unit;
			rt.GetParam<CUnit>(parameters[0], out unit);
			if (null == unit)
				return;
			uint buffType;
			// The type is read as uint, a wider range than the ushort used for buff IDs.
			rt.GetParam<uint>(parameters[1], out buffType);
			BuffList bufflist = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;

			if (null != bufflist)
			{
				bufflist.RemoveBuffType(buffType);
			}

		}
	}
}
