/*
 * Sets or clears one status flag on a unit and can reverse it. Do evaluates the unit, the status
 * kind and the changer ID, and reads an optional fourth argument for the flag value. It then
 * writes ChangerID and the flag on the unit's UnitStatus component. Undo writes the same ChangerID
 * and the opposite flag. Clone copies the component, the status, the value and the changer ID.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.unit;
using core.process;
using core.skill;

namespace core.script.function
{
	[Document(
		Name				= "SetUnitStatus",
		Prototype			= "SetUnitStatus(var $unit, var $status, var $changerID, [value])",
		Description			= "设置目标状态",
		Parameters			= "unit: 目标，status: EUnitStatus状态类型, changerID: 设置者的ID，value: [可选]状态的值，默认true，取消状态填false",
		Example				= "SetUnitStatus($target, EUnitStatus.Stun, GetUnitID($caster), true)"
	)]
	public class SetUnitStatus : UndoableFunction
	{
        private IExpression[] parameters;
		private bool value;
		private UnitStatus unitStatus;
		private EUnitStatus status;
		private uint changerID;

		public SetUnitStatus() { }

        public override bool Init(IExpression[] parameters)
        {
			if (3 != parameters.Length && 4 != parameters.Length)
				return false;
			this.parameters = parameters;
			return true;
        }

		public override object Value { get { return null; } }

        public override void Do(Runtime rt)
        {
            Process proc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (proc is CastSkillProcess &&
                (proc as CastSkillProcess).Stage == SkillSource.Server)
                return;

            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            rt.GetParam<EUnitStatus>(parameters[1], out status);
            rt.GetParam<uint>(parameters[2], out changerID);
            unitStatus = null != unit ? unit.GetComponent(EUnitComponentType.Status) as UnitStatus : null;

            if (null != unitStatus)
            {
                value = true;
                // Without a fourth argument the flag is set to true; Init accepts either three or
                // four arguments.
                if (parameters.Length >= 4)
                    rt.GetParam<bool>(parameters[3], out value);

                unitStatus.ChangerID = changerID;
                unitStatus[status] = value;
			}
        }

		public override void Undo(Runtime rt)
		{
			if (null != unitStatus)
			{
				unitStatus.ChangerID = changerID;
				// Undo inverts value rather than restoring the earlier state. If Stun was already
				// true and Do set it true again, Undo leaves it false.
				unitStatus[status] = !value;
			}
		}


		public override object Clone()
		{
			SetUnitStatus func
				= new SetUnitStatus();
			func.unitStatus = unitStatus;
            func.status = status;
			func.value = value;
			func.changerID = changerID;
			return func;
		}
	}
}
