/*
 * Activates when the unit enters a scene that is not a home-type map and matches MapID, where
 * MapID 0 accepts any map. It deactivates when the unit leaves such a scene. Installing also
 * activates if the unit is already in a qualifying scene.
 */
using System;
using GameCore;

namespace core.trigger
{
    /** @brief 角色进入(到达)场景时激活触发器 */
    public class EnteredSceneTrigger : Trigger
    {
        public UInt16 MapID { get; private set; }
        private CUnit unit;

        public EnteredSceneTrigger(CUnit unit, UInt16 mapID)
            : base(TriggerType.EnteredScene)
        {
            this.unit = unit;
            this.MapID = mapID;
        }

        bool IsHome(CScene scene)
        {
            return scene != null && scene.MapCfg.MapType == EMapType.EMT_HOME;
        }
        bool IsTargetScene(CScene scene)
        {
            // A null scene never counts as a target, so a unit with no scene never activates.
            return (scene != null && (MapID == 0 || MapID == scene.MapID));
        }

        void unit_OnEnteredScene(CUnit unit, CScene scene)
        {
            if (!IsHome(scene) && IsTargetScene(scene))
                Activate(scene);
        }

        protected override bool OnInstalling()
        {
            unit.OnEnteredScene += unit_OnEnteredScene;
            unit.OnLeavingScene += unit_OnLeavingScene;

            // Without this check, a unit already inside the target scene would wait for its next
            // entry.
            if (!IsHome(unit.Scene) && IsTargetScene(unit.Scene))
                Activate(unit.Scene);
            return true;
        }

        void unit_OnLeavingScene(CUnit unit, CScene scene)
        {
            if (!IsHome(scene) && IsTargetScene(scene))
                Deactivate();
        }

        protected override bool OnUninstalling()
        {
            unit.OnLeavingScene -= unit_OnLeavingScene;
            unit.OnEnteredScene -= unit_OnEnteredScene;
            return true;
        }
    }
}
