/*
 * Trigger that fires when a given unit's attribute component raises OnDying, passing the dying
 * unit to Activate. Installing subscribes and uninstalling unsubscribes. A unit without an
 * attribute component never fires it.
 */
using System;
using GameCore;
using core.unit;

namespace core.trigger
{
	public class UnitDiedTrigger : Trigger
	{
		CUnit unit;
		public UnitDiedTrigger(CUnit unit) : base(TriggerType.UnitDied)
		{
			this.unit = unit;
			IsInstalled = false;
			TriggeredCount = 0;
			MaxTriggeredCount = -1;
		}
		protected override bool OnInstalling()
		{
			var attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			if (attr != null) {
				attr.OnDying += attr_OnDying;
			}
			return true;
		}

		void attr_OnDying(CUnit unit)
		{
			Activate(unit);
		}

		protected override bool OnUninstalling()
		{
			var attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			if (attr != null) {
				attr.OnDying -= attr_OnDying;
			}
			return true;
		}
	}
}
