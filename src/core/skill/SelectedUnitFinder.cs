/*
 * Finder for the unit's current AI target. Each Find looks the target ID up in the unit's scene
 * and returns a new list holding that unit, or an empty list when the lookup yields null.
 */
using System.Collections.Generic;
using GameCore;

namespace core.skill {
    /// <summary>
    /// 选中目标的Finder
    /// </summary>
    public class SelectedUnitFinder : IUnitFinder {
        public SelectedUnitFinder(CUnit unit) {
            this.unit = unit;
        }

        public ICollection<CUnit> Find() {
            List<CUnit> units = new List<CUnit>();
            CUnit target = unit.Scene.GetUnit(unit.UnitAiMgr.GetAiTarget());
            if (target != null) {
                units.Add(target);
            }
            return units;
        }

        public UnitFinderMode Mode {
            get { return UnitFinderMode.Selected; }
        }

        private CUnit unit;
    }
}
