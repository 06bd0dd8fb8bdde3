/*
 * Finder for every unit in a scene. Find returns the collection from CScene.GetAllUnits as it is,
 * without building a new one.
 */
using System.Collections.Generic;
using GameCore;

namespace core.skill {
    /// <summary>
    /// 整个场景的单位Finder
    /// </summary>
    public class SceneUnitFinder : IUnitFinder {
        public SceneUnitFinder(CScene scene) {
            this.scene = scene;
        }

        public ICollection<CUnit> Find() {
            return scene.GetAllUnits();
        }

        public UnitFinderMode Mode {
            get { return UnitFinderMode.Scene; }
        }

        private CScene scene;
    }
}
