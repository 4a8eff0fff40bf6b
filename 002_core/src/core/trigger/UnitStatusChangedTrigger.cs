/*
 * Trigger that stays active while one status flag of a unit holds a chosen value. It checks the
 * flag once on install and then follows OnStatusChanged. A change of that flag to Value activates
 * it, a change to the other value deactivates it, and changes to other flags are ignored.
 */
using core.unit;
using GameCore;

namespace core.trigger
{
    public class UnitStatusChangedTrigger : Trigger
    {
        public UnitStatus Status { get; private set; }
        public EUnitStatus StatusType { get; private set; }
        public bool Value { get; private set; }

        public UnitStatusChangedTrigger(UnitStatus status, EUnitStatus statusType, bool value)
            : base(TriggerType.UnitStatusChanged)
        {
            Status = status;
            StatusType = statusType;
            Value = value;
        }

        /// <summary>
        /// Looks up the unit's Status component with an as-cast, so Status is null when the unit
        /// has none.
        /// </summary>
        public UnitStatusChangedTrigger(CUnit unit, EUnitStatus statusType, bool value)
            : this(unit.GetComponent(EUnitComponentType.Status) as UnitStatus, statusType, value)
        { }
        
        protected override bool OnInstalling()
        {
            Status.OnStatusChanged += Status_OnStatusChanged;
            if (Status[StatusType] == Value)
            {
                Activate(Status);
            }
            return true;
        }

        void Status_OnStatusChanged(UnitStatus status, EUnitStatus type, bool value)
        {
            if (type == StatusType)
            {
                if (value == Value)
                {
                    Activate(status);
                }
                else
                {
                    Deactivate();
                }
            }            
        }

        protected override bool OnUninstalling()
        {
            Status.OnStatusChanged -= Status_OnStatusChanged;
            return true;
        }
    }
}
