/*
 * Trigger that activates when its unit leaves a non-home scene matching MapID, and deactivates
 * when the unit enters such a scene again. It hooks the unit's leaving and entering events on
 * install and unhooks them on uninstall.
 */
using GameCore;

namespace core.trigger
{
    public class LeavingSceneTrigger : Trigger
    {
        public ushort MapID { get; private set; }

        private CUnit unit;

        public LeavingSceneTrigger(CUnit unit, ushort mapID)
            : base(TriggerType.LeavingScene)
        {
            this.unit = unit;
            this.MapID = mapID;
        }

        // leave scene is not home AND is target map
        private bool IsHome(CScene scene)
        {
            return scene != null && scene.MapCfg.MapType == EMapType.EMT_HOME;
        }

        private bool IsTargetScene(CScene scene)
        {
            // MapID 0 matches any scene, and a null scene never matches.
            return scene != null && (this.MapID == 0 || this.MapID == scene.MapID);
        }

        private void unit_OnLeavingScene(CUnit unit, CScene scene)
        {
            if (!IsHome(scene) && IsTargetScene(scene))
            {
                Activate(scene);
            }
        }

        private void unit_OnEnteredScene(CUnit unit, CScene scene)
        {
            if (!IsHome(scene) && IsTargetScene(scene))
            {
                Deactivate();
            }
        }

        protected override bool OnInstalling()
        {
            this.unit.OnLeavingScene += unit_OnLeavingScene;
            this.unit.OnEnteredScene += unit_OnEnteredScene;
            // If the unit is already outside a matching scene (at home, on another map, or with no
            // scene at all), the trigger starts out active, passing the current scene.
            if (this.IsHome(this.unit.Scene) || !IsTargetScene(this.unit.Scene))
            {
                this.Activate(this.unit.Scene);
            }
            return true;
        }

        protected override bool OnUninstalling()
        {
            this.unit.OnEnteredScene -= unit_OnEnteredScene;
            this.unit.OnLeavingScene -= unit_OnLeavingScene;
            return true;
        }
    }
}
