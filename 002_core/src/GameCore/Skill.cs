/*
 * Holds one skill's definition: its ID, duration, timed sections, boolean options and numeric
 * settings, plus the set of skill IDs allowed to follow it. `AddSection` keeps sections in
 * `StartTime` order, so `GetSection` indexes by time order rather than insertion order. Each
 * boolean option is one bit of a single `BitVector32`, selected by a mask from the private
 * `Property` enum.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using core.script.statement;
using core.area;
namespace GameCore
{
    /// <summary>
    /// Sections compare only by `StartTime`. Two sections with the same start time compare equal,
    /// and `List.Sort` is not stable, so their relative order after sorting is not fixed.
    /// </summary>
    public class SkillSection : IComparable<SkillSection>
    {
        public IStatement Action { get; set; }
        public uint StartTime { get; set; }
        public AreaArg Area { get; set; }

        /// <summary>
        /// Follow-up skill IDs for this section alone. The set is separate from the skill-wide set
        /// held in `Skill`.
        /// </summary>
        public HashSet<ushort> NextSkills { get; set; }

        public SkillSection()
        {
            NextSkills = new HashSet<ushort>();
        }

        public int CompareTo(SkillSection other)
        {
            return StartTime.CompareTo(other.StartTime);
        }
    }

    public class Skill
    {
        public Skill(ushort id, UInt32 duration)
        {
            ID = id;
            Duration = duration;
            // The cooldown ID starts as `InvalidID` (0), widened to `Int32`.
            CoolDownID = InvalidID;
            SpecialEffectIDs = new List<UInt32>();
            BuffIDs = new List<UInt32>();
        }

        /// <summary>
        /// Zero means "none". `Activable` compares `ActivatedBuffID` against it.
        /// </summary>
        public const ushort InvalidID = 0;
        public ushort ID { get; private set; }

        private List<SkillSection> sections = new List<SkillSection>();
        public int SectionCount { get { return sections.Count; } }

        public UInt32 Duration { get; private set; }

        /// <summary>
        /// Every flag starts false, because a new `BitVector32` has all bits cleared.
        /// </summary>
        BitVector32 flags = new BitVector32();

        /// <summary>
        /// The values are bit masks, not bit indexes, and the `BitVector32` indexer takes a mask.
        /// For example, `Movable` is 0x8, which reads and writes bit 3. Each value uses a distinct
        /// bit within the low 21 bits.
        /// </summary>
        private enum Property
        {
            Exclusive           = 0x00000001,//该技能是否独有，即不可以在施放前面一个技能的同时施放该技能
            ShowCastSlider      = 0x00000002,//施放技能时，是否需要显示施法读条
            CanGetSP            = 0x00000004,
            Movable             = 0x00000008,
            Interruptible       = 0x00000010,
            AutoSteering        = 0x00000020,
            IsRegular           = 0x00000040,
            NeedToLearn         = 0x00000080,
            CanBeAccelerated    = 0x00000100,
            CanJumpBefore       = 0x00000200,
            CanJumpAfter        = 0x00000400,
            CheckStatus         = 0x00000800,
            CanRoll             = 0x00001000,
            AlwaysAim           = 0x00002000,
            AutoHitBack         = 0x00004000,
            TrustClient         = 0x00008000,
            CanChangeForward    = 0x00010000,
            InterruptByRoll     = 0x00020000,
            ShowCD              = 0x00040000,
            CheckMoveState      = 0x00080000,
            CheckSilence        = 0x00100000,
        }

        /// <summary>
        /// Every flag property follows this pattern: cast the enum mask to `int` and read or write
        /// that single bit of `flags`.
        /// </summary>
        public bool Exclusive           { get { return flags[(int)Property.Exclusive]; }          set { flags[(int)Property.Exclusive] = value; } }
        public UInt32 CastTime { get; set; }
        public bool ShowCastSlider      { get { return flags[(int)Property.ShowCastSlider]; }     set { flags[(int)Property.ShowCastSlider] = value; } }
        public string Desc0 { get; set; }
        public string ChainEffectDesc { get; set; }
        public List<UInt32> SpecialEffectIDs { get; set; }
        public string LevelupDesc { get; set; }
        public List<UInt32> BuffIDs { get; set; }
        public UInt32 SP { get; set; }
        public UInt32 MaxSP { get; set; }
        public bool CanGetSP            { get { return flags[(int)Property.CanGetSP]; } set { flags[(int)Property.CanGetSP] = value; } }
        public Int32 CoolDown { get; set; }
        public Int32 MinCoolDown { get; set; }
        public Int32 CoolDownID { get; set; }
        public Int32 SharedCoolDownID { get; set; }
        public Int32 SharedCoolDown { get; set; }
        public Int32 InitCoolDown { get; set; }
        public bool Movable             { get { return flags[(int)Property.Movable]; } set { flags[(int)Property.Movable] = value; } }
        public bool Interruptible       { get { return flags[(int)Property.Interruptible]; } set { flags[(int)Property.Interruptible] = value; } }
        public bool AutoSteering        { get { return flags[(int)Property.AutoSteering]; } set { flags[(int)Property.AutoSteering] = value; } }
        public bool IsRegular           { get { return flags[(int)Property.IsRegular]; } set { flags[(int)Property.IsRegular] = value; } }
        public bool NeedToLearn         { get { return flags[(int)Property.NeedToLearn]; } set { flags[(int)Property.NeedToLearn] = value; } }
        public bool CanBeAccelerated    { get { return flags[(int)Property.CanBeAccelerated]; } set { flags[(int)Property.CanBeAccelerated] = value; } }
        public bool CanJumpBefore       { get { return flags[(int)Property.CanJumpBefore]; } set { flags[(int)Property.CanJumpBefore] = value; } }
        public bool CanJumpAfter        { get { return flags[(int)Property.CanJumpAfter]; } set { flags[(int)Property.CanJumpAfter] = value; } }
        public bool CheckStatus         { get { return flags[(int)Property.CheckStatus]; } set { flags[(int)Property.CheckStatus] = value; } }
        public bool AutoHitBack         { get { return flags[(int)Property.AutoHitBack]; } set { flags[(int)Property.AutoHitBack] = value; } }
        public float AiDistance { get; set; }
        public Int32 IconID { get; set; }
        public string Des { get; set; }
        public string SkillName { get; set; }
        public Int32 PresentationID { get; set; }
        public Int32 PresentationID2 { get; set; }
        public Int32 CameraFx { get; set; }
        public string AreaType { get; set; }
        public float AreaParam1 { get; set; }
        public float AreaParam2 { get; set; }
        public float AreaParam3 { get; set; }
        public bool CanRoll             { get { return flags[(int)Property.CanRoll]; } set { flags[(int)Property.CanRoll] = value; } }
        public bool AlwaysAim           { get { return flags[(int)Property.AlwaysAim]; } set { flags[(int)Property.AlwaysAim] = value; } }
        public bool TrustClient         { get { return flags[(int)Property.TrustClient]; } set { flags[(int)Property.TrustClient] = value; } }
        public bool CanChangeForward    { get { return flags[(int)Property.CanChangeForward]; } set { flags[(int)Property.CanChangeForward] = value; } }
        public bool InterruptByRoll     { get { return flags[(int)Property.InterruptByRoll]; } set { flags[(int)Property.InterruptByRoll] = value; } }
        public bool ShowCD              { get { return flags[(int)Property.ShowCD]; } set { flags[(int)Property.ShowCD] = value; } }
        public Int32 CastLimits { get; set; }
        public bool CheckMoveState      { get { return flags[(int)Property.CheckMoveState]; } set { flags[(int)Property.CheckMoveState] = value; } }
        public bool CheckSilence        { get { return flags[(int)Property.CheckSilence]; } set { flags[(int)Property.CheckSilence] = value; } }

        public ushort ActivatedBuffID { get; set; }
        /// <summary>
        /// True only when an activation buff ID other than 0 is set.
        /// </summary>
        public bool Activable { get { return ActivatedBuffID != InvalidID; } }

        public ESkillType SkillType { get; set; }

        /// <summary>
        /// Returns null for an out-of-range index, so callers can step through indexes without
        /// catching exceptions.
        /// </summary>
        public SkillSection GetSection(int index)
        {
            if (index >= 0 && index < sections.Count)
            {
                return sections[index];
            }
            return null;
        }

        public void AddSection(SkillSection section)
        {
            // Re-sorts the whole list on every add, which keeps `GetSection` order by start time
            // however the sections arrive.
            sections.Add(section);
            sections.Sort();
        }

        public void ClearSections()
        {
            sections.Clear();
            // Setting `Capacity` to 0 is legal only because `Clear` already made `Count` 0. It
            // releases the backing array.
            sections.Capacity = 0;
        }

        /// <summary>
        /// Skill-wide follow-up IDs. Adding an ID twice has no effect, because it is a `HashSet`.
        /// </summary>
        HashSet<ushort> nextSkills = new HashSet<ushort>();

        public void AddNextSkill(ushort id)
        {
            nextSkills.Add(id);
        }

        public bool IsNextSkill(ushort id)
        {
            return nextSkills.Contains(id);
        }

        public void ClearNextSkills()
        {
            nextSkills.Clear();
        }
    }
}
