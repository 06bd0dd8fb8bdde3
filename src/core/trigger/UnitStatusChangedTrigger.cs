/*
 * Trigger that activates while one status flag of a unit equals an expected value and deactivates
 * when that flag changes to anything else. Installing subscribes to the status component's change
 * event and fires at once if the flag already matches. Changes to other flags are ignored.
 */
using core.unit;
using GameCore;

namespace core.trigger
{
	public class UnitStatusChangedTrigger : Trigger
	{
		public UnitStatusChangedTrigger(UnitStatus status, EUnitStatus statusType, bool value) : base(TriggerType.UnitStatusChanged)
		{
			Status = status;
			StatusType = statusType;
			Value = value;
		}

		public UnitStatusChangedTrigger(CUnit unit, EUnitStatus statusType, bool value) : this(unit.GetComponent(EUnitComponentType.Status) as UnitStatus, statusType, value)
		{
		}

		public UnitStatus Status {
			get;
			private set;
		}

		public EUnitStatus StatusType {
			get;
			private set;
		}

		public bool Value {
			get;
			private set;
		}

		protected override bool OnInstalling()
		{
			Status.OnStatusChanged += 
				new StatusChangedHandler(Status_OnStatusChanged);
			if (Status[StatusType] == Value) {
				Activate(Status);
			}
			return true;
		}

		void Status_OnStatusChanged(UnitStatus status, EUnitStatus type, bool value)
		{
			if (type == StatusType) {
				if (value == Value) {
					Activate(status);
				}
				else {
					Deactivate();
				}
			}
		}

		protected override bool OnUninstalling()
		{
			// Removal works with a fresh delegate because delegates compare equal by target and
			// method.
			Status.OnStatusChanged -= 
					new StatusChangedHandler(Status_OnStatusChanged);
			return true;
		}
	}
}
