/*
 * Holds one row of role configuration as public fields and moves it between an object, a binary
 * octets stream and a readable string. The constructor and Clear set the fields to neutral values:
 * zero, false, empty strings, the INVALID enum members and empty lists. Marshal writes the fields
 * to a COctetsStream in a fixed sequence, and UnMarshal reads them back in that same sequence, so
 * together the two methods define the binary layout. Clone builds on that pair: it marshals this
 * instance into a fresh stream and unmarshals the bytes into a new object from CreateData.
 * MarshalString appends labelled values to a CStringBuilder to give a text dump in the same field
 * order.
 */
using System.Collections.Generic;

/// <summary>
/// Row type derived from OBBENOR.CData. Its overrides of Clear, CreateData, Clone, Marshal,
/// UnMarshal and MarshalString supply this class's behaviour for the members the base type
/// declares.
/// </summary>
public class RoleTableCfg : OBBENOR.CData
{
    /// <summary>
    /// Numeric identifier of the row, written first by Marshal and read first by UnMarshal. The
    /// field prefixes follow the declared types: dw is uint, w is ushort, n is int, f is float, b
    /// is bool, str is string and o is List. Marshal and UnMarshal pick their overload from a
    /// field's static type at compile time. Changing a field's type therefore changes what is
    /// written and read for it.
    /// </summary>
    public  uint   m_dwID;
    /// <summary>
    /// The enum fields default to their INVALID members in both the constructor and Clear. They are
    /// serialized through the COctetsStream overloads rather than through the interface.
    /// </summary>
    public  EUnitType   m_eUnitType;
    public  ENpcType   m_eNpcType;
    public  EHeroType   m_eHeroType;
    public  string   m_strName;
    public  string   m_strNameAwake;
    public  string   m_strDescription;
    public  string   m_strFeature;
    public  ushort   m_wStarLevel;
    public  ushort   m_wQuality;
    public  uint   m_dwQualityIconID;
    public  ushort   m_wLevel;
    public  string   m_strAnimation;
    public  string   m_strSkinnedMesh;
    public  uint   m_dwIconID;
    public  uint   m_dwRoleAnimation;
    public  float   m_fScale;
    public  float   m_fViewRange;
    public  float   m_fWalkSpeed;
    public  float   m_fRunSpeed;
    public  float   m_fRollSpeed;
    public  int   m_nRegularSkill;
    /// <summary>
    /// Skill ids kept as a list. The constructor allocates it once. Clear and UnMarshal work on
    /// this same list object instead of replacing it, so any code holding a reference to it sees
    /// their changes.
    /// </summary>
    public List<int>   m_oSkill;
    public List<int>   m_oExtraSkill;
    public  int   m_nHP;
    public  int   m_nHPSegNum;
    public  int   m_nTolerance1;
    public  int   m_nTolerance2;
    public  int   m_nTolerance3;
    public  int   m_nToleranceRecoverySpeed;
    public  int   m_nToleranceRecoveryTime;
    public  bool   m_bAllowHitBackward;
    public  bool   m_bAllowHitFly;
    public  bool   m_bAllowHitFloat;
    public  bool   m_bAllowHitDown;
    public  uint   m_dwAiCfgID;
    public  int   m_nHitSP;
    public  int   m_nDeadSP;
    public  int   m_nPhysicsAttack;
    public  int   m_nMagicalAttack;
    public  int   m_nPhysicsDefence;
    public  int   m_nMagicalDefence;
    public  int   m_nMortalRate;
    public  int   m_nMortalResistRate;
    public  int   m_nMortalAmplify;
    public  int   m_nMortalReduction;
    public  int   m_nDashRate;
    public  int   m_nDashReduction;
    public  int   m_nDamageResist;
    public  int   m_nDamageStrike;
    public  int   m_nFloatResist;
    public List<int>   m_oPassiveSkill;
    public  int   m_nAssistSkill;
    public  int   m_nFightingGrade;
    public  float   m_fRadius;
    public  ushort   m_wFactionID;
    public  ushort   m_wEnchantSuitNumber;
    public  ushort   m_wEquipNumber;
    public  ushort   m_wKungfuNumber;
    public  ushort   m_wSuitNumber;
    public  ushort   m_wExclusiveEquipNumber;
    public  ushort   m_wExclusiveKungfuNumber;
    public  ushort   m_wExclusiveEquipAttrNumber;
    public  int   m_nDamageCoef;
    public  int   m_nRollCoolDown;
    public  bool   m_bHideWithUncall;
    public  int   m_nBeHitSP;
    public  int   m_nBeHealed;
    public  bool   m_bNeverRotate;
    /// <summary>
    /// Holds ushort elements, where the other list fields hold int. The list overload called in
    /// Marshal, UnMarshal and MarshalString is resolved from this element type at compile time.
    /// </summary>
    public List<ushort>   m_oBuff;
    public  int   m_nToleranceReductionCoef;
    public  ESex   m_eSex;
    public  bool   m_bDisappearSoon;
    public  bool   m_bNeverCrash;
    public  bool   m_bNeverDynamicBlock;
    public  bool   m_bNeverStaticBlock;
    public  uint   m_dwMeridianNumber;
    public  int   m_nFightingGradeCoef;
    public  int   m_nInitAcupointCount;
    /// <summary>
    /// Last field in the serialized layout. A new field must be added at the same position in
    /// Marshal and UnMarshal. Otherwise every field read after it is taken from the wrong bytes.
    /// The constructor, Clear and MarshalString should gain it too, so defaults and dumps stay
    /// complete.
    /// </summary>
    public  uint   m_dwCollateralsRoleID;

    /// <summary>
    /// Gives strings empty values and lists fresh empty instances, so a new object carries no null
    /// strings or lists into Marshal or MarshalString. Numbers start at zero, bools at false and
    /// enums at their invalid members.
    /// </summary>
    public RoleTableCfg()
    {
        m_dwID = 0;
        m_eUnitType = EUnitType.EUT_INVALID;
        m_eNpcType = ENpcType.ENT_INVALID_NPC;
        m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_strName = "";
        m_strNameAwake = "";
        m_strDescription = "";
        m_strFeature = "";
        m_wStarLevel = 0;
        m_wQuality = 0;
        m_dwQualityIconID = 0;
        m_wLevel = 0;
        m_strAnimation = "";
        m_strSkinnedMesh = "";
        m_dwIconID = 0;
        m_dwRoleAnimation = 0;
        m_fScale = 0;
        m_fViewRange = 0;
        m_fWalkSpeed = 0;
        m_fRunSpeed = 0;
        m_fRollSpeed = 0;
        m_nRegularSkill = 0;
        // Each list is created only here. Clear later empties it without allocating a replacement.
        m_oSkill = new List<int>();
        m_oExtraSkill = new List<int>();
        m_nHP = 0;
        m_nHPSegNum = 0;
        m_nTolerance1 = 0;
        m_nTolerance2 = 0;
        m_nTolerance3 = 0;
        m_nToleranceRecoverySpeed = 0;
        m_nToleranceRecoveryTime = 0;
        m_bAllowHitBackward = false;
        m_bAllowHitFly = false;
        m_bAllowHitFloat = false;
        m_bAllowHitDown = false;
        m_dwAiCfgID = 0;
        m_nHitSP = 0;
        m_nDeadSP = 0;
        m_nPhysicsAttack = 0;
        m_nMagicalAttack = 0;
        m_nPhysicsDefence = 0;
        m_nMagicalDefence = 0;
        m_nMortalRate = 0;
        m_nMortalResistRate = 0;
        m_nMortalAmplify = 0;
        m_nMortalReduction = 0;
        m_nDashRate = 0;
        m_nDashReduction = 0;
        m_nDamageResist = 0;
        m_nDamageStrike = 0;
        m_nFloatResist = 0;
        m_oPassiveSkill = new List<int>();
        m_nAssistSkill = 0;
        m_nFightingGrade = 0;
        m_fRadius = 0;
        m_wFactionID = 0;
        m_wEnchantSuitNumber = 0;
        m_wEquipNumber = 0;
        m_wKungfuNumber = 0;
        m_wSuitNumber = 0;
        m_wExclusiveEquipNumber = 0;
        m_wExclusiveKungfuNumber = 0;
        m_wExclusiveEquipAttrNumber = 0;
        m_nDamageCoef = 0;
        m_nRollCoolDown = 0;
        m_bHideWithUncall = false;
        m_nBeHitSP = 0;
        m_nBeHealed = 0;
        m_bNeverRotate = false;
        m_oBuff = new List<ushort>();
        m_nToleranceReductionCoef = 0;
        m_eSex = ESex.ESEX_INVALIDE;
        m_bDisappearSoon = false;
        m_bNeverCrash = false;
        m_bNeverDynamicBlock = false;
        m_bNeverStaticBlock = false;
        m_dwMeridianNumber = 0;
        m_nFightingGradeCoef = 0;
        m_nInitAcupointCount = 0;
        m_dwCollateralsRoleID = 0;
    }

    //清除不必要的内存
    public override void Clear()
    {
        // Resets the fields to the values the constructor sets. A cleared instance then matches a
        // newly built one, except that it keeps its existing list objects.
        m_dwID = 0;
        m_eUnitType = EUnitType.EUT_INVALID;
        m_eNpcType = ENpcType.ENT_INVALID_NPC;
        m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_strName = "";
        m_strNameAwake = "";
        m_strDescription = "";
        m_strFeature = "";
        m_wStarLevel = 0;
        m_wQuality = 0;
        m_dwQualityIconID = 0;
        m_wLevel = 0;
        m_strAnimation = "";
        m_strSkinnedMesh = "";
        m_dwIconID = 0;
        m_dwRoleAnimation = 0;
        m_fScale = 0;
        m_fViewRange = 0;
        m_fWalkSpeed = 0;
        m_fRunSpeed = 0;
        m_fRollSpeed = 0;
        m_nRegularSkill = 0;
        // Lists are emptied in place rather than reassigned. The object references stay the same
        // ones that UnMarshal later fills, since UnMarshal receives the lists without ref.
        m_oSkill.Clear();
        m_oExtraSkill.Clear();
        m_nHP = 0;
        m_nHPSegNum = 0;
        m_nTolerance1 = 0;
        m_nTolerance2 = 0;
        m_nTolerance3 = 0;
        m_nToleranceRecoverySpeed = 0;
        m_nToleranceRecoveryTime = 0;
        m_bAllowHitBackward = false;
        m_bAllowHitFly = false;
        m_bAllowHitFloat = false;
        m_bAllowHitDown = false;
        m_dwAiCfgID = 0;
        m_nHitSP = 0;
        m_nDeadSP = 0;
        m_nPhysicsAttack = 0;
        m_nMagicalAttack = 0;
        m_nPhysicsDefence = 0;
        m_nMagicalDefence = 0;
        m_nMortalRate = 0;
        m_nMortalResistRate = 0;
        m_nMortalAmplify = 0;
        m_nMortalReduction = 0;
        m_nDashRate = 0;
        m_nDashReduction = 0;
        m_nDamageResist = 0;
        m_nDamageStrike = 0;
        m_nFloatResist = 0;
        m_oPassiveSkill.Clear();
        m_nAssistSkill = 0;
        m_nFightingGrade = 0;
        m_fRadius = 0;
        m_wFactionID = 0;
        m_wEnchantSuitNumber = 0;
        m_wEquipNumber = 0;
        m_wKungfuNumber = 0;
        m_wSuitNumber = 0;
        m_wExclusiveEquipNumber = 0;
        m_wExclusiveKungfuNumber = 0;
        m_wExclusiveEquipAttrNumber = 0;
        m_nDamageCoef = 0;
        m_nRollCoolDown = 0;
        m_bHideWithUncall = false;
        m_nBeHitSP = 0;
        m_nBeHealed = 0;
        m_bNeverRotate = false;
        m_oBuff.Clear();
        m_nToleranceReductionCoef = 0;
        m_eSex = ESex.ESEX_INVALIDE;
        m_bDisappearSoon = false;
        m_bNeverCrash = false;
        m_bNeverDynamicBlock = false;
        m_bNeverStaticBlock = false;
        m_dwMeridianNumber = 0;
        m_nFightingGradeCoef = 0;
        m_nInitAcupointCount = 0;
        m_dwCollateralsRoleID = 0;
    }

    /// <summary>
    /// Factory used by Clone. Because this method is virtual, a subclass that overrides it would
    /// make Clone produce an instance of that subclass.
    /// </summary>
    public override OBBENOR.CData CreateData()
    {
        return new RoleTableCfg();
    }

    //复制数据
    public override OBBENOR.CData Clone()
    {
        // Copies by a round trip instead of field-by-field assignment: this instance is written
        // into a new COctetsStream, and the bytes are read back into a fresh object. The copy is
        // only as complete as Marshal and UnMarshal are. A field left out of either comes back
        // with its constructor default.
        OBBENOR.IOctetsStream oContainer = new COctetsStream();
        OBBENOR.CData oDataObj = CreateData();
        // The cast to CData fixes which Marshal overload on the container is bound for this call.
        oContainer.Marshal((OBBENOR.CData)this);
        // Reading from the same container right after writing gives the new object its values in
        // the sequence Marshal produced. That sequence must match what UnMarshal expects.
        oContainer.UnMarshal(oDataObj);
        return oDataObj;
    }

    //备份数据
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        // The explicit cast throws InvalidCastException when os is any IOctetsStream
        // implementation other than COctetsStream, so callers must pass that concrete type. The
        // cast reference is used only for enum and list fields. Numbers, bools and strings go
        // through the interface.
        COctetsStream oStream = (COctetsStream)os;

        // The sequence of these calls is the binary layout. UnMarshal reads in exactly the same
        // sequence, so moving, inserting or removing a line here without the matching change there
        // misaligns every later field. For example, swapping m_wStarLevel and m_wQuality here
        // alone would make each load the other's value.
        os.Marshal(m_dwID);
        oStream.Marshal(m_eUnitType);
        oStream.Marshal(m_eNpcType);
        oStream.Marshal(m_eHeroType);
        os.Marshal(m_strName);
        os.Marshal(m_strNameAwake);
        os.Marshal(m_strDescription);
        os.Marshal(m_strFeature);
        os.Marshal(m_wStarLevel);
        os.Marshal(m_wQuality);
        os.Marshal(m_dwQualityIconID);
        os.Marshal(m_wLevel);
        os.Marshal(m_strAnimation);
        os.Marshal(m_strSkinnedMesh);
        os.Marshal(m_dwIconID);
        os.Marshal(m_dwRoleAnimation);
        os.Marshal(m_fScale);
        os.Marshal(m_fViewRange);
        os.Marshal(m_fWalkSpeed);
        os.Marshal(m_fRunSpeed);
        os.Marshal(m_fRollSpeed);
        os.Marshal(m_nRegularSkill);
        // Both skill lists go through the concrete stream's list overload. How a list's element
        // count is encoded is decided by COctetsStream.
        oStream.Marshal(m_oSkill);
        oStream.Marshal(m_oExtraSkill);
        os.Marshal(m_nHP);
        os.Marshal(m_nHPSegNum);
        os.Marshal(m_nTolerance1);
        os.Marshal(m_nTolerance2);
        os.Marshal(m_nTolerance3);
        os.Marshal(m_nToleranceRecoverySpeed);
        os.Marshal(m_nToleranceRecoveryTime);
        os.Marshal(m_bAllowHitBackward);
        os.Marshal(m_bAllowHitFly);
        os.Marshal(m_bAllowHitFloat);
        os.Marshal(m_bAllowHitDown);
        os.Marshal(m_dwAiCfgID);
        os.Marshal(m_nHitSP);
        os.Marshal(m_nDeadSP);
        os.Marshal(m_nPhysicsAttack);
        os.Marshal(m_nMagicalAttack);
        os.Marshal(m_nPhysicsDefence);
        os.Marshal(m_nMagicalDefence);
        os.Marshal(m_nMortalRate);
        os.Marshal(m_nMortalResistRate);
        os.Marshal(m_nMortalAmplify);
        os.Marshal(m_nMortalReduction);
        os.Marshal(m_nDashRate);
        os.Marshal(m_nDashReduction);
        os.Marshal(m_nDamageResist);
        os.Marshal(m_nDamageStrike);
        os.Marshal(m_nFloatResist);
        // Passive skills sit between m_nFloatResist and m_nAssistSkill in the layout. UnMarshal
        // must keep that position.
        oStream.Marshal(m_oPassiveSkill);
        os.Marshal(m_nAssistSkill);
        os.Marshal(m_nFightingGrade);
        os.Marshal(m_fRadius);
        os.Marshal(m_wFactionID);
        os.Marshal(m_wEnchantSuitNumber);
        os.Marshal(m_wEquipNumber);
        os.Marshal(m_wKungfuNumber);
        os.Marshal(m_wSuitNumber);
        os.Marshal(m_wExclusiveEquipNumber);
        os.Marshal(m_wExclusiveKungfuNumber);
        os.Marshal(m_wExclusiveEquipAttrNumber);
        os.Marshal(m_nDamageCoef);
        os.Marshal(m_nRollCoolDown);
        os.Marshal(m_bHideWithUncall);
        os.Marshal(m_nBeHitSP);
        os.Marshal(m_nBeHealed);
        os.Marshal(m_bNeverRotate);
        // The ushort buff list uses a different list overload from the int lists above it,
        // matching the one UnMarshal calls.
        oStream.Marshal(m_oBuff);
        os.Marshal(m_nToleranceReductionCoef);
        // m_eSex follows m_nToleranceReductionCoef and precedes m_bDisappearSoon, both here and in
        // UnMarshal. In this layout, matching positions matter, not grouping by meaning.
        oStream.Marshal(m_eSex);
        os.Marshal(m_bDisappearSoon);
        os.Marshal(m_bNeverCrash);
        os.Marshal(m_bNeverDynamicBlock);
        os.Marshal(m_bNeverStaticBlock);
        os.Marshal(m_dwMeridianNumber);
        os.Marshal(m_nFightingGradeCoef);
        os.Marshal(m_nInitAcupointCount);
        os.Marshal(m_dwCollateralsRoleID);

        // Returns the same stream it received, so a caller can chain further writes.
        return os;
    }

    //恢复数据
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        // Same cast requirement as in Marshal: any stream that is not a COctetsStream throws here
        // before any field is read.
        COctetsStream oStream = (COctetsStream)os;

        // Numbers, bools, strings and enums are passed by ref so the stream can overwrite each
        // field in place. The sequence mirrors Marshal line for line.
        os.UnMarshal(ref m_dwID);
        oStream.UnMarshal(ref m_eUnitType);
        oStream.UnMarshal(ref m_eNpcType);
        oStream.UnMarshal(ref m_eHeroType);
        os.UnMarshal(ref m_strName);
        os.UnMarshal(ref m_strNameAwake);
        os.UnMarshal(ref m_strDescription);
        os.UnMarshal(ref m_strFeature);
        os.UnMarshal(ref m_wStarLevel);
        os.UnMarshal(ref m_wQuality);
        os.UnMarshal(ref m_dwQualityIconID);
        os.UnMarshal(ref m_wLevel);
        os.UnMarshal(ref m_strAnimation);
        os.UnMarshal(ref m_strSkinnedMesh);
        os.UnMarshal(ref m_dwIconID);
        os.UnMarshal(ref m_dwRoleAnimation);
        os.UnMarshal(ref m_fScale);
        os.UnMarshal(ref m_fViewRange);
        os.UnMarshal(ref m_fWalkSpeed);
        os.UnMarshal(ref m_fRunSpeed);
        os.UnMarshal(ref m_fRollSpeed);
        os.UnMarshal(ref m_nRegularSkill);
        // Lists are passed without ref, so the stream can only fill the list object this instance
        // already holds. The field reference itself never changes here.
        oStream.UnMarshal(m_oSkill);
        oStream.UnMarshal(m_oExtraSkill);
        os.UnMarshal(ref m_nHP);
        os.UnMarshal(ref m_nHPSegNum);
        os.UnMarshal(ref m_nTolerance1);
        os.UnMarshal(ref m_nTolerance2);
        os.UnMarshal(ref m_nTolerance3);
        os.UnMarshal(ref m_nToleranceRecoverySpeed);
        os.UnMarshal(ref m_nToleranceRecoveryTime);
        os.UnMarshal(ref m_bAllowHitBackward);
        os.UnMarshal(ref m_bAllowHitFly);
        os.UnMarshal(ref m_bAllowHitFloat);
        os.UnMarshal(ref m_bAllowHitDown);
        os.UnMarshal(ref m_dwAiCfgID);
        os.UnMarshal(ref m_nHitSP);
        os.UnMarshal(ref m_nDeadSP);
        os.UnMarshal(ref m_nPhysicsAttack);
        os.UnMarshal(ref m_nMagicalAttack);
        os.UnMarshal(ref m_nPhysicsDefence);
        os.UnMarshal(ref m_nMagicalDefence);
        os.UnMarshal(ref m_nMortalRate);
        os.UnMarshal(ref m_nMortalResistRate);
        os.UnMarshal(ref m_nMortalAmplify);
        os.UnMarshal(ref m_nMortalReduction);
        os.UnMarshal(ref m_nDashRate);
        os.UnMarshal(ref m_nDashReduction);
        os.UnMarshal(ref m_nDamageResist);
        os.UnMarshal(ref m_nDamageStrike);
        os.UnMarshal(ref m_nFloatResist);
        // Read at the same position where Marshal wrote m_oPassiveSkill, between m_nFloatResist
        // and m_nAssistSkill.
        oStream.UnMarshal(m_oPassiveSkill);
        os.UnMarshal(ref m_nAssistSkill);
        os.UnMarshal(ref m_nFightingGrade);
        os.UnMarshal(ref m_fRadius);
        os.UnMarshal(ref m_wFactionID);
        os.UnMarshal(ref m_wEnchantSuitNumber);
        os.UnMarshal(ref m_wEquipNumber);
        os.UnMarshal(ref m_wKungfuNumber);
        os.UnMarshal(ref m_wSuitNumber);
        os.UnMarshal(ref m_wExclusiveEquipNumber);
        os.UnMarshal(ref m_wExclusiveKungfuNumber);
        os.UnMarshal(ref m_wExclusiveEquipAttrNumber);
        os.UnMarshal(ref m_nDamageCoef);
        os.UnMarshal(ref m_nRollCoolDown);
        os.UnMarshal(ref m_bHideWithUncall);
        os.UnMarshal(ref m_nBeHitSP);
        os.UnMarshal(ref m_nBeHealed);
        os.UnMarshal(ref m_bNeverRotate);
        // Fills the ushort list through the overload matching the one Marshal used for m_oBuff.
        oStream.UnMarshal(m_oBuff);
        os.UnMarshal(ref m_nToleranceReductionCoef);
        // Like the other enums, m_eSex is read through the concrete stream by ref.
        oStream.UnMarshal(ref m_eSex);
        os.UnMarshal(ref m_bDisappearSoon);
        os.UnMarshal(ref m_bNeverCrash);
        os.UnMarshal(ref m_bNeverDynamicBlock);
        os.UnMarshal(ref m_bNeverStaticBlock);
        os.UnMarshal(ref m_dwMeridianNumber);
        os.UnMarshal(ref m_nFightingGradeCoef);
        os.UnMarshal(ref m_nInitAcupointCount);
        // The final read matches the final write in Marshal. Any field appended there has to be
        // read after this line.
        os.UnMarshal(ref m_dwCollateralsRoleID);

        // Returns the same stream, leaving it positioned after this record for whatever the caller
        // reads next.
        return os;
    }

    /// <summary>
    /// Builds a one-line dump such as RoleTableCfg{m_dwID = 7, m_eUnitType = EUT_INVALID, ...}. It
    /// appends a label, then the value, for each field in the same sequence as Marshal. The result
    /// is text for reading; nothing shown here parses it back.
    /// </summary>
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        // The cast throws InvalidCastException for any builder that is not a CStringBuilder. csb
        // is used only for the list fields.
        CStringBuilder csb = (CStringBuilder)sb;

        // The class name and opening brace come first. Each later label starts with a comma and
        // space, except the first, so the fields read as a comma-separated list.
        sb.Marshal("RoleTableCfg{");

        sb.Marshal("m_dwID = ");
        sb.Marshal(m_dwID);
        sb.Marshal(", m_eUnitType = ");
        // Enums are appended through ToString. That gives the member name, or the number itself
        // when the stored value matches no member.
        sb.Marshal(m_eUnitType.ToString());
        sb.Marshal(", m_eNpcType = ");
        sb.Marshal(m_eNpcType.ToString());
        sb.Marshal(", m_eHeroType = ");
        sb.Marshal(m_eHeroType.ToString());
        sb.Marshal(", m_strName = ");
        sb.Marshal(m_strName);
        sb.Marshal(", m_strNameAwake = ");
        sb.Marshal(m_strNameAwake);
        sb.Marshal(", m_strDescription = ");
        sb.Marshal(m_strDescription);
        sb.Marshal(", m_strFeature = ");
        sb.Marshal(m_strFeature);
        sb.Marshal(", m_wStarLevel = ");
        sb.Marshal(m_wStarLevel);
        sb.Marshal(", m_wQuality = ");
        sb.Marshal(m_wQuality);
        sb.Marshal(", m_dwQualityIconID = ");
        sb.Marshal(m_dwQualityIconID);
        sb.Marshal(", m_wLevel = ");
        sb.Marshal(m_wLevel);
        sb.Marshal(", m_strAnimation = ");
        sb.Marshal(m_strAnimation);
        sb.Marshal(", m_strSkinnedMesh = ");
        sb.Marshal(m_strSkinnedMesh);
        sb.Marshal(", m_dwIconID = ");
        sb.Marshal(m_dwIconID);
        sb.Marshal(", m_dwRoleAnimation = ");
        sb.Marshal(m_dwRoleAnimation);
        sb.Marshal(", m_fScale = ");
        sb.Marshal(m_fScale);
        sb.Marshal(", m_fViewRange = ");
        sb.Marshal(m_fViewRange);
        sb.Marshal(", m_fWalkSpeed = ");
        sb.Marshal(m_fWalkSpeed);
        sb.Marshal(", m_fRunSpeed = ");
        sb.Marshal(m_fRunSpeed);
        sb.Marshal(", m_fRollSpeed = ");
        sb.Marshal(m_fRollSpeed);
        sb.Marshal(", m_nRegularSkill = ");
        sb.Marshal(m_nRegularSkill);
        sb.Marshal(", m_oSkill = ");
        // Lists go through the concrete builder's list overload, which decides how the elements
        // are formatted.
        csb.Marshal(m_oSkill);
        sb.Marshal(", m_oExtraSkill = ");
        csb.Marshal(m_oExtraSkill);
        sb.Marshal(", m_nHP = ");
        sb.Marshal(m_nHP);
        sb.Marshal(", m_nHPSegNum = ");
        sb.Marshal(m_nHPSegNum);
        sb.Marshal(", m_nTolerance1 = ");
        sb.Marshal(m_nTolerance1);
        sb.Marshal(", m_nTolerance2 = ");
        sb.Marshal(m_nTolerance2);
        sb.Marshal(", m_nTolerance3 = ");
        sb.Marshal(m_nTolerance3);
        sb.Marshal(", m_nToleranceRecoverySpeed = ");
        sb.Marshal(m_nToleranceRecoverySpeed);
        sb.Marshal(", m_nToleranceRecoveryTime = ");
        sb.Marshal(m_nToleranceRecoveryTime);
        sb.Marshal(", m_bAllowHitBackward = ");
        sb.Marshal(m_bAllowHitBackward);
        sb.Marshal(", m_bAllowHitFly = ");
        sb.Marshal(m_bAllowHitFly);
        sb.Marshal(", m_bAllowHitFloat = ");
        sb.Marshal(m_bAllowHitFloat);
        sb.Marshal(", m_bAllowHitDown = ");
        sb.Marshal(m_bAllowHitDown);
        sb.Marshal(", m_dwAiCfgID = ");
        sb.Marshal(m_dwAiCfgID);
        sb.Marshal(", m_nHitSP = ");
        sb.Marshal(m_nHitSP);
        sb.Marshal(", m_nDeadSP = ");
        sb.Marshal(m_nDeadSP);
        sb.Marshal(", m_nPhysicsAttack = ");
        sb.Marshal(m_nPhysicsAttack);
        sb.Marshal(", m_nMagicalAttack = ");
        sb.Marshal(m_nMagicalAttack);
        sb.Marshal(", m_nPhysicsDefence = ");
        sb.Marshal(m_nPhysicsDefence);
        sb.Marshal(", m_nMagicalDefence = ");
        sb.Marshal(m_nMagicalDefence);
        sb.Marshal(", m_nMortalRate = ");
        sb.Marshal(m_nMortalRate);
        sb.Marshal(", m_nMortalResistRate = ");
        sb.Marshal(m_nMortalResistRate);
        sb.Marshal(", m_nMortalAmplify = ");
        sb.Marshal(m_nMortalAmplify);
        sb.Marshal(", m_nMortalReduction = ");
        sb.Marshal(m_nMortalReduction);
        sb.Marshal(", m_nDashRate = ");
        sb.Marshal(m_nDashRate);
        sb.Marshal(", m_nDashReduction = ");
        sb.Marshal(m_nDashReduction);
        sb.Marshal(", m_nDamageResist = ");
        sb.Marshal(m_nDamageResist);
        sb.Marshal(", m_nDamageStrike = ");
        sb.Marshal(m_nDamageStrike);
        sb.Marshal(", m_nFloatResist = ");
        sb.Marshal(m_nFloatResist);
        sb.Marshal(", m_oPassiveSkill = ");
        csb.Marshal(m_oPassiveSkill);
        sb.Marshal(", m_nAssistSkill = ");
        sb.Marshal(m_nAssistSkill);
        sb.Marshal(", m_nFightingGrade = ");
        sb.Marshal(m_nFightingGrade);
        sb.Marshal(", m_fRadius = ");
        sb.Marshal(m_fRadius);
        sb.Marshal(", m_wFactionID = ");
        sb.Marshal(m_wFactionID);
        sb.Marshal(", m_wEnchantSuitNumber = ");
        sb.Marshal(m_wEnchantSuitNumber);
        sb.Marshal(", m_wEquipNumber = ");
        sb.Marshal(m_wEquipNumber);
        sb.Marshal(", m_wKungfuNumber = ");
        sb.Marshal(m_wKungfuNumber);
        sb.Marshal(", m_wSuitNumber = ");
        sb.Marshal(m_wSuitNumber);
        sb.Marshal(", m_wExclusiveEquipNumber = ");
        sb.Marshal(m_wExclusiveEquipNumber);
        sb.Marshal(", m_wExclusiveKungfuNumber = ");
        sb.Marshal(m_wExclusiveKungfuNumber);
        sb.Marshal(", m_wExclusiveEquipAttrNumber = ");
        sb.Marshal(m_wExclusiveEquipAttrNumber);
        sb.Marshal(", m_nDamageCoef = ");
        sb.Marshal(m_nDamageCoef);
        sb.Marshal(", m_nRollCoolDown = ");
        sb.Marshal(m_nRollCoolDown);
        sb.Marshal(", m_bHideWithUncall = ");
        sb.Marshal(m_bHideWithUncall);
        sb.Marshal(", m_nBeHitSP = ");
        sb.Marshal(m_nBeHitSP);
        sb.Marshal(", m_nBeHealed = ");
        sb.Marshal(m_nBeHealed);
        sb.Marshal(", m_bNeverRotate = ");
        sb.Marshal(m_bNeverRotate);
        sb.Marshal(", m_oBuff = ");
        // The ushort buff list is formatted by the concrete builder, as the int lists are.
        csb.Marshal(m_oBuff);
        sb.Marshal(", m_nToleranceReductionCoef = ");
        sb.Marshal(m_nToleranceReductionCoef);
        sb.Marshal(", m_eSex = ");
        sb.Marshal(m_eSex.ToString());
        sb.Marshal(", m_bDisappearSoon = ");
        sb.Marshal(m_bDisappearSoon);
        sb.Marshal(", m_bNeverCrash = ");
        sb.Marshal(m_bNeverCrash);
        sb.Marshal(", m_bNeverDynamicBlock = ");
        sb.Marshal(m_bNeverDynamicBlock);
        sb.Marshal(", m_bNeverStaticBlock = ");
        sb.Marshal(m_bNeverStaticBlock);
        sb.Marshal(", m_dwMeridianNumber = ");
        sb.Marshal(m_dwMeridianNumber);
        sb.Marshal(", m_nFightingGradeCoef = ");
        sb.Marshal(m_nFightingGradeCoef);
        sb.Marshal(", m_nInitAcupointCount = ");
        sb.Marshal(m_nInitAcupointCount);
        sb.Marshal(", m_dwCollateralsRoleID = ");
        sb.Marshal(m_dwCollateralsRoleID);
        // Closes the brace opened with the class name, so the dump has balanced braces.
        sb.Marshal("}");

        return sb;
    }
}
