namespace core.unit
{
    /// <summary>
    /// Holds the allowed minimum and maximum of each character attribute, built once in the static
    /// constructor and shared by all users.
    /// </summary>
    public class AttributeProperty
    {
        public static LimitWrapper Limits { get; private set; }

        static AttributeProperty()
        {
            Limits = new LimitWrapper();
        }

        /// <summary>
        /// Inclusive range is implied by the bounds chosen; Min is not checked against Max here.
        /// </summary>
        public class Limit
        {
            public int Min { get;private set; }
            public int Max { get; private set; }
            public Limit(int min, int max)
            {
                Max = max;
                Min = min;
            }
        }

        public class LimitWrapper
        {
            /// <summary>
            /// Sized by EAttribute.ATTR_END, so every attribute has a slot.
            /// </summary>
            private Limit[] limits = new Limit[(int)EAttribute.ATTR_END];
            /// <summary>
            /// Indexing is by enum cast to int; a value at or beyond ATTR_END throws
            /// IndexOutOfRangeException. The setter lets callers replace a limit at runtime, which
            /// affects every user of the shared Limits.
            /// </summary>
            public Limit this[EAttribute index]
            {
                get { return limits[(int)index]; }
                set { limits[(int)index] = value; }
            }

            public LimitWrapper()
            {
                // Ratios, rates and coefficients may go negative, so an attribute not named below
                // gets the symmetric range -999999 to 999999.
                for (int i = 0; i < limits.Length; ++i)
                {
                    limits[i] = new Limit(-999999, 999999);
                }
                limits[(int)EAttribute.ATTR_LEVEL] = new Limit(0, 999);
                // Amounts that cannot go negative run from 0 to 99999999.
                limits[(int)EAttribute.ATTR_MAX_HP] = new Limit(0, 99999999);
                limits[(int)EAttribute.ATTR_HP] = new Limit(0, 99999999);
                limits[(int)EAttribute.ATTR_MAX_TOLERANCE] = new Limit(0, 99999999);
                limits[(int)EAttribute.ATTR_TOLERANCE] = new Limit(0, 99999999);
                limits[(int)EAttribute.ATTR_SP] = new Limit(0, 99999999);
                // Attack, defence and their additions may be lowered below zero by buffs.
                limits[(int)EAttribute.ATTR_ADDITIONAL_MAX_HP] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.ATTR_PHYSICS_ATTACK] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.ATTR_MAGICAL_ATTACK] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.ATTR_PHYSICS_DEFENCE] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.ATTR_MAGICAL_DEFENCE] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.ATTR_ADDITIONAL_FIGHTING_GRADE] = new Limit(-99999999, 99999999);
                // Percentages may go as low as -10000, i.e. minus 100%.
                limits[(int)EAttribute.ATTR_MAX_HP_PERCENT] = new Limit(-10000, 999999);
                limits[(int)EAttribute.ATTR_PHYSICS_ATTACK_PERCENT] = new Limit(-10000, 999999);
                limits[(int)EAttribute.ATTR_MAGICAL_ATTACK_PERCENT] = new Limit(-10000, 999999);
                limits[(int)EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT] = new Limit(-10000, 999999);
                limits[(int)EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT] = new Limit(-10000, 999999);
                // Walk speed is capped at 65536.
                limits[(int)EAttribute.ATTR_WALK_SPEED] = new Limit(0, 65536);
            }
        }
    }
}
