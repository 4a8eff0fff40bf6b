/*
 * Trigger that activates, passing the dying unit, when its unit's attribute component raises
 * OnDying.
 */
using System;
using core.unit;
using GameCore;

namespace core.trigger
{
    public class UnitDiedTrigger : Trigger
    {
        CUnit unit;

        public UnitDiedTrigger(CUnit unit)
            : base(TriggerType.UnitDied)
        {
            this.unit = unit;
            IsInstalled = false;
            base.TriggeredCount = 0;
            base.MaxTriggeredCount = -1;
        }

        protected override bool OnInstalling()
        {
            // Install still succeeds when the unit has no IAttributes component; the trigger then
            // never fires.
            IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null)
            {
                attr.OnDying += attr_OnDying;
            }
            return true;
        }

        void attr_OnDying(CUnit unit)
        {
            // This uses the event's unit parameter, which hides the field of the same name.
            Activate(unit);
        }

        protected override bool OnUninstalling()
        {
            IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null)
            {
                attr.OnDying -= attr_OnDying;
            }
            return true;
        }
    }
}
