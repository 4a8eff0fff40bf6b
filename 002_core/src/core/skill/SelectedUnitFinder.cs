/*
 * A finder that yields the AI target of one unit. It asks the unit's AI manager for the target ID
 * and looks it up in the unit's current scene.
 */
using System.Collections.Generic;
using GameCore;

namespace core.skill
{
    public class SelectedUnitFinder : IUnitFinder
    {
        public SelectedUnitFinder(GameCore.CUnit unit)
        {
            this.unit = unit;
        }

        #region IUnitFinder Members

        /// <summary>
        /// Builds a fresh list on each call, holding the target unit or nothing when the scene
        /// lookup returns null.
        /// </summary>
        public ICollection<GameCore.CUnit> Find()
        {
            List<CUnit> units = new List<CUnit>();
            CUnit aimUnit = unit.Scene.GetUnit(unit.UnitAiMgr.GetAiTarget());
            if (aimUnit != null)
            {
                units.Add(aimUnit);
            }
            return units;
        }

        public UnitFinderMode Mode
        {
            get { return UnitFinderMode.Selected; }
        }

        #endregion

        private GameCore.CUnit unit;
    }
}
