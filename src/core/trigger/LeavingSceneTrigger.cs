/*
 * Mirror of the entered-scene trigger: activates when the unit leaves a non-home scene matching
 * MapID (0 for any map) and deactivates when it enters one.
 */
using System;
using GameCore;

namespace core.trigger
{
    /** @brief 角色离开场景时激活触发器 */
    public class LeavingSceneTrigger : Trigger
    {
        public UInt16 MapID { get; private set; }

        private CUnit unit;

        public LeavingSceneTrigger(CUnit unit, UInt16 mapID)
            : base(TriggerType.LeavingScene)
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
            return (scene != null && (MapID == 0 || MapID == scene.MapID));
        }

        void unit_OnLeavingScene(CUnit unit, CScene scene)
        {
            if (!IsHome(scene) && IsTargetScene(scene))
                Activate(scene);
        }

        void unit_OnEnteredScene(CUnit unit, CScene scene)
        {
            if (!IsHome(scene) && IsTargetScene(scene))
                Deactivate();
        }

        protected override bool OnInstalling()
        {
            unit.OnLeavingScene += unit_OnLeavingScene;
            unit.OnEnteredScene += unit_OnEnteredScene;

            // Treats being anywhere other than a qualifying scene as having already left it. A
            // home map, another map or a null scene activates at install, with the current scene,
            // possibly null, as data.
            if (IsHome(unit.Scene) || !IsTargetScene(unit.Scene))
                Activate(unit.Scene);
            return true;
        }

        protected override bool OnUninstalling()
        {
            unit.OnEnteredScene -= unit_OnEnteredScene;
            unit.OnLeavingScene -= unit_OnLeavingScene;
            return true;
        }
    }
}
