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
            /// Sized by EAttribute.NumAttribute, so every enum value before it has a slot. Any
            /// attribute not assigned below stays null and its indexer returns null.
            /// </summary>
            private Limit[] limits = new Limit[(int)EAttribute.NumAttribute];
            /// <summary>
            /// Indexing is by enum cast to int; a value at or beyond NumAttribute throws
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
                // Most ranges are either 0 to 99999999 for amounts that cannot go negative, or
                // symmetric ranges such as -999999 to 999999 for modifiers that may reduce a
                // value.
                limits[(int)EAttribute.EA_Level] = new Limit(0, 999);
                limits[(int)EAttribute.EA_Exp] = new Limit(0, 99999999);
                limits[(int)EAttribute.EA_HP] = new Limit(0, 99999999);
                // Regeneration, resistance and attack percentage may go as low as -10000 while
                // their upper bound is 999999.
                limits[(int)EAttribute.EA_HPR] = new Limit(-10000, 999999);
                limits[(int)EAttribute.EA_MP] = new Limit(0, 99999999);
                limits[(int)EAttribute.EA_MPR] = new Limit(0, 99999999);
                limits[(int)EAttribute.EA_RP] = new Limit(0, 99999999);
                limits[(int)EAttribute.EA_RES] = new Limit(-10000, 999999);
                limits[(int)EAttribute.EA_ATKRange] = new Limit(0, 99999999);
                limits[(int)EAttribute.EA_ATKSpeed] = new Limit(0, 99999999);
                limits[(int)EAttribute.EA_ATKP] = new Limit(-10000, 999999);
                limits[(int)EAttribute.EA_PhysicalAtk] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.EA_PhysicalDef] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.EA_PhysicalCrt] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_MagicAtk] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.EA_MagicDef] = new Limit(-99999999, 99999999);
                limits[(int)EAttribute.EA_MagicCrt] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_PhysicalSLV] = new Limit(0, 99999999);
                limits[(int)EAttribute.EA_MagicSLV] = new Limit(0, 99999999);
                limits[(int)EAttribute.EA_BlockCrt] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_IgnoreDefenseCrt] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_DamageBonusRate] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_CritDamageRateBonus] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_IgnoreBlockCrt] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_DamageDecRate] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_CritDamageRateDec] = new Limit(-999999, 999999);
                // Walk speed and AOI range are capped at 65536.
                limits[(int)EAttribute.EA_WalkSpeed] = new Limit(0, 65536);
                limits[(int)EAttribute.EA_RunSpeed] = new Limit(-999999, 999999);
                // AOI radius has a nonzero floor of 1000, so clamping never yields a radius below
                // it.
                limits[(int)EAttribute.EA_AOIRadius] = new Limit(1000, 999999);
                limits[(int)EAttribute.EA_CharLife] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_PlayerKill] = new Limit(0, 9999999);
                limits[(int)EAttribute.EA_Hate] = new Limit(0, 9999999);
                limits[(int)EAttribute.EA_Contri] = new Limit(0, 9999999);
                limits[(int)EAttribute.EA_AOIRange] = new Limit(0, 65536);
                limits[(int)EAttribute.EA_TitleID] = new Limit(0, 999999);
                limits[(int)EAttribute.EA_HPSum] = new Limit(0, 999999);
                limits[(int)EAttribute.EA_PhysicalAtkSum] = new Limit(0, 999999);
                limits[(int)EAttribute.EA_PhysicalDefSum] = new Limit(0, 999999);
                limits[(int)EAttribute.EA_Speed] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_MPSum] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_MagicAtkSum] = new Limit(-999999, 999999);
                limits[(int)EAttribute.EA_MagicDefSum] = new Limit(-999999, 999999);
                // The full int range, so clamping never changes this flag's value.
                limits[(int)EAttribute.EA_PK_Flag] = new Limit(int.MinValue, int.MaxValue);
            }
        }
    }
}
