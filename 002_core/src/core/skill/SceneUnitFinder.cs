/*
 * A finder that returns every unit of the scene given at construction, tagged with the Scene mode.
 */
using System.Collections.Generic;
using GameCore;

namespace core.skill
{
    public class SceneUnitFinder : IUnitFinder
    {
        public SceneUnitFinder(GameCore.CScene scene)
        {
            this.scene = scene;
        }

        #region IUnitFinder Members

        public ICollection<GameCore.CUnit> Find()
        {
            return scene.GetAllUnits();
        }

        public UnitFinderMode Mode
        {
            get { return UnitFinderMode.Scene; }
        }

        #endregion

        private GameCore.CScene scene;
    }
}
