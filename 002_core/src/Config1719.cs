/*
 * Defines six small records, each a CData that the OBBENOR octet-stream serializer can carry, and
 * none of which shares state with or calls another. Every class follows the same pattern: the
 * constructor and Clear set identical defaults, and Marshal writes the fields to a COctetsStream
 * in a fixed order. UnMarshal reads them back in that same order. Clone copies an object by
 * round-tripping it through a fresh stream into an instance from CreateData. MarshalString builds
 * a readable Name{field = value, ...} text for logging.
 */
using OBBENOR;

/// <summary>
/// Carries a hero ID and an int index. Both default to zero, so an instance that is never filled in
/// serializes as two zeros.
/// </summary>
public class ExtractGemstoneArg : CData
{
    public uint m_dwHeroID;
    public int m_nIndex;
    public ExtractGemstoneArg()
    {
        this.m_dwHeroID = 0U;
        this.m_nIndex = 0;
    }

    /// <summary>
    /// Resets to exactly the constructor's defaults, so a cleared instance cannot be told apart
    /// from a new one. Any field added to the class must be reset here as well as in the
    /// constructor.
    /// </summary>
    public override void Clear()
    {
        this.m_dwHeroID = 0U;
        this.m_nIndex = 0;
    }

    /// <summary>
    /// Returns a blank instance of this exact type. Clone relies on it so that the copy has the
    /// same runtime type as the original and can be read into by this class's own UnMarshal.
    /// </summary>
    public override CData CreateData()
    {
        return (CData)new ExtractGemstoneArg();
    }

    /// <summary>
    /// Copies by serialization: this object's fields are written into a new stream and then read
    /// into the blank instance from CreateData. The copy therefore holds exactly what Marshal and
    /// UnMarshal handle, and a field left out of either would come back at its default.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream cocTetsSteam = new COctetsStream();
        CData data = this.CreateData();
        cocTetsSteam.Marshal((CData)this);
        cocTetsSteam.UnMarshal(data);
        return data;
    }

    /// <summary>
    /// Writes bare values with no names or tags, so the reader recovers them purely by position.
    /// The order here and in UnMarshal must match exactly. The cast throws InvalidCastException if
    /// any IOctetsStream other than a COctetsStream is passed. Returning os lets callers chain
    /// further writes.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.Marshal(this.m_dwHeroID);
        cocTetsSteam.Marshal(this.m_nIndex);
        return os;
    }

    /// <summary>
    /// Reads in the order Marshal wrote: hero ID first, then index. The type of each ref field
    /// selects the UnMarshal overload, so changing m_dwHeroID from uint to int would change what is
    /// read and could misalign every field after it.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.UnMarshal(ref this.m_dwHeroID);
        cocTetsSteam.UnMarshal(ref this.m_nIndex);
        return os;
    }

    /// <summary>
    /// Produces text of the form ExtractGemstoneArg{m_dwHeroID = &lt;id&gt;, m_nIndex =
    /// &lt;index&gt;}. Each label after the first carries its own leading comma and space, so
    /// fields can be appended or removed without fixing separators elsewhere.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        cstringBuilder.Marshal("ExtractGemstoneArg{");
        cstringBuilder.Marshal("m_dwHeroID = ");
        cstringBuilder.Marshal(this.m_dwHeroID);
        cstringBuilder.Marshal(", m_nIndex = ");
        cstringBuilder.Marshal(this.m_nIndex);
        cstringBuilder.Marshal("}");
        return sb;
    }
}

/// <summary>
/// Describes one fashion entry: its own ID, the hero ID it belongs to, an attribute package ID,
/// five strings and an icon ID.
/// </summary>
public class FashionCfg : CData
{
    public uint m_dwFashionID;
    public uint m_dwHeroID;
    public ushort m_wAttributePackageID;
    public string m_strAnimation;
    public string m_strAnimationUI;
    public string m_strSkinnedMesh;
    public string m_strAction;
    public string m_strAudio;
    public uint m_dwIconID;
    public FashionCfg()
    {
        this.m_dwFashionID = 0U;
        this.m_dwHeroID = 0U;
        this.m_wAttributePackageID = (ushort)0;
        // Strings start empty rather than null, so a new or cleared instance already holds a value
        // for each string that Marshal writes.
        this.m_strAnimation = "";
        this.m_strAnimationUI = "";
        this.m_strSkinnedMesh = "";
        this.m_strAction = "";
        this.m_strAudio = "";
        this.m_dwIconID = 0U;
    }

    public override void Clear()
    {
        this.m_dwFashionID = 0U;
        this.m_dwHeroID = 0U;
        this.m_wAttributePackageID = (ushort)0;
        this.m_strAnimation = "";
        this.m_strAnimationUI = "";
        this.m_strSkinnedMesh = "";
        this.m_strAction = "";
        this.m_strAudio = "";
        this.m_dwIconID = 0U;
    }

    public override CData CreateData()
    {
        return (CData)new FashionCfg();
    }

    public override CData Clone()
    {
        COctetsStream cocTetsSteam = new COctetsStream();
        CData data = this.CreateData();
        cocTetsSteam.Marshal((CData)this);
        cocTetsSteam.UnMarshal(data);
        return data;
    }

    /// <summary>
    /// The serialized order is fashion ID, hero ID, attribute package ID, the five strings in
    /// declaration order, then icon ID. Inserting or reordering a field changes the layout for
    /// writer and reader alike, so UnMarshal must change in the same way.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.Marshal(this.m_dwFashionID);
        cocTetsSteam.Marshal(this.m_dwHeroID);
        // m_wAttributePackageID is a ushort between two uints. Its type picks a different Marshal
        // overload from its neighbours, and changing it alters the layout of every field that
        // follows.
        cocTetsSteam.Marshal(this.m_wAttributePackageID);
        cocTetsSteam.Marshal(this.m_strAnimation);
        cocTetsSteam.Marshal(this.m_strAnimationUI);
        cocTetsSteam.Marshal(this.m_strSkinnedMesh);
        cocTetsSteam.Marshal(this.m_strAction);
        cocTetsSteam.Marshal(this.m_strAudio);
        cocTetsSteam.Marshal(this.m_dwIconID);
        return os;
    }

    /// <summary>
    /// Assigns every field from the stream in place. An instance that is reused therefore ends up
    /// fully replaced, with no value from earlier use surviving a successful read.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.UnMarshal(ref this.m_dwFashionID);
        cocTetsSteam.UnMarshal(ref this.m_dwHeroID);
        cocTetsSteam.UnMarshal(ref this.m_wAttributePackageID);
        cocTetsSteam.UnMarshal(ref this.m_strAnimation);
        cocTetsSteam.UnMarshal(ref this.m_strAnimationUI);
        cocTetsSteam.UnMarshal(ref this.m_strSkinnedMesh);
        cocTetsSteam.UnMarshal(ref this.m_strAction);
        cocTetsSteam.UnMarshal(ref this.m_strAudio);
        cocTetsSteam.UnMarshal(ref this.m_dwIconID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        // Lists all nine fields in the same order as Marshal, which makes a dump easy to line up
        // against the serialized layout.
        cstringBuilder.Marshal("FashionCfg{");
        cstringBuilder.Marshal("m_dwFashionID = ");
        cstringBuilder.Marshal(this.m_dwFashionID);
        cstringBuilder.Marshal(", m_dwHeroID = ");
        cstringBuilder.Marshal(this.m_dwHeroID);
        cstringBuilder.Marshal(", m_wAttributePackageID = ");
        cstringBuilder.Marshal(this.m_wAttributePackageID);
        cstringBuilder.Marshal(", m_strAnimation = ");
        cstringBuilder.Marshal(this.m_strAnimation);
        cstringBuilder.Marshal(", m_strAnimationUI = ");
        cstringBuilder.Marshal(this.m_strAnimationUI);
        cstringBuilder.Marshal(", m_strSkinnedMesh = ");
        cstringBuilder.Marshal(this.m_strSkinnedMesh);
        cstringBuilder.Marshal(", m_strAction = ");
        cstringBuilder.Marshal(this.m_strAction);
        cstringBuilder.Marshal(", m_strAudio = ");
        cstringBuilder.Marshal(this.m_strAudio);
        cstringBuilder.Marshal(", m_dwIconID = ");
        cstringBuilder.Marshal(this.m_dwIconID);
        cstringBuilder.Marshal("}");
        return sb;
    }
}

/// <summary>
/// Pairs a hero ID with a fashion ID. Its serialized order is hero first, then fashion, which is
/// the reverse of FashionCfg where the fashion ID comes first. Each class keeps its own order
/// independently.
/// </summary>
public class FashionDefaultCfg : CData
{
    public uint m_dwHeroID;
    public uint m_dwFashionID;
    public FashionDefaultCfg()
    {
        this.m_dwHeroID = 0U;
        this.m_dwFashionID = 0U;
    }

    public override void Clear()
    {
        this.m_dwHeroID = 0U;
        this.m_dwFashionID = 0U;
    }

    public override CData CreateData()
    {
        return (CData)new FashionDefaultCfg();
    }

    public override CData Clone()
    {
        COctetsStream cocTetsSteam = new COctetsStream();
        CData data = this.CreateData();
        cocTetsSteam.Marshal((CData)this);
        cocTetsSteam.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.Marshal(this.m_dwHeroID);
        cocTetsSteam.Marshal(this.m_dwFashionID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.UnMarshal(ref this.m_dwHeroID);
        cocTetsSteam.UnMarshal(ref this.m_dwFashionID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        cstringBuilder.Marshal("FashionDefaultCfg{");
        cstringBuilder.Marshal("m_dwHeroID = ");
        cstringBuilder.Marshal(this.m_dwHeroID);
        cstringBuilder.Marshal(", m_dwFashionID = ");
        cstringBuilder.Marshal(this.m_dwFashionID);
        cstringBuilder.Marshal("}");
        return sb;
    }
}

/// <summary>
/// Wraps a single fashion ID. Its entire serialized form is that one uint, and Clone yields a new
/// instance holding the same ID.
/// </summary>
public class FashionIDArg : CData
{
    public uint m_dwFashionID;
    public FashionIDArg()
    {
        this.m_dwFashionID = 0U;
    }

    public override void Clear()
    {
        this.m_dwFashionID = 0U;
    }

    public override CData CreateData()
    {
        return (CData)new FashionIDArg();
    }

    public override CData Clone()
    {
        COctetsStream cocTetsSteam = new COctetsStream();
        CData data = this.CreateData();
        cocTetsSteam.Marshal((CData)this);
        cocTetsSteam.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.Marshal(this.m_dwFashionID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.UnMarshal(ref this.m_dwFashionID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        cstringBuilder.Marshal("FashionIDArg{");
        cstringBuilder.Marshal("m_dwFashionID = ");
        cstringBuilder.Marshal(this.m_dwFashionID);
        cstringBuilder.Marshal("}");
        return sb;
    }
}

/// <summary>
/// Holds one ECliRetCode. New and cleared instances hold ECRC_SUCCESS, so a reply whose result is
/// never assigned reads as success.
/// </summary>
public class FashionResultRes : CData
{
    public ECliRetCode m_eResult;
    public FashionResultRes()
    {
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return (CData)new FashionResultRes();
    }

    public override CData Clone()
    {
        COctetsStream cocTetsSteam = new COctetsStream();
        CData data = this.CreateData();
        cocTetsSteam.Marshal((CData)this);
        cocTetsSteam.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.Marshal(this.m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.UnMarshal(ref this.m_eResult);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        cstringBuilder.Marshal("FashionResultRes{");
        cstringBuilder.Marshal("m_eResult = ");
        // Enum ToString gives the member's name rather than its number, or the number itself if
        // the value matches no named member.
        cstringBuilder.Marshal(this.m_eResult.ToString());
        cstringBuilder.Marshal("}");
        return sb;
    }
}

/// <summary>
/// Holds an attribute count with its m_dwAttributeCountProb value, plus lower and upper bounds for
/// a total level and for a single attribute level. Nothing in this class checks that a lower bound
/// is at most its upper bound; that is left to whatever fills the fields.
/// </summary>
public class GemstoneAttrBoundCfg : CData
{
    /// <summary>
    /// The count is a signed int and can be negative, while each bound is a ushort limited to 0
    /// through 65535.
    /// </summary>
    public int m_nAttributeCount;
    public uint m_dwAttributeCountProb;
    public ushort m_wTotalLevelLowerBound;
    public ushort m_wTotalLevelUpperBound;
    public ushort m_wAttributeLevelLowerBound;
    public ushort m_wAttributeLevelUpperBound;
    public GemstoneAttrBoundCfg()
    {
        this.m_nAttributeCount = 0;
        this.m_dwAttributeCountProb = 0U;
        this.m_wTotalLevelLowerBound = (ushort)0;
        this.m_wTotalLevelUpperBound = (ushort)0;
        this.m_wAttributeLevelLowerBound = (ushort)0;
        this.m_wAttributeLevelUpperBound = (ushort)0;
    }

    public override void Clear()
    {
        this.m_nAttributeCount = 0;
        this.m_dwAttributeCountProb = 0U;
        this.m_wTotalLevelLowerBound = (ushort)0;
        this.m_wTotalLevelUpperBound = (ushort)0;
        this.m_wAttributeLevelLowerBound = (ushort)0;
        this.m_wAttributeLevelUpperBound = (ushort)0;
    }

    public override CData CreateData()
    {
        return (CData)new GemstoneAttrBoundCfg();
    }

    public override CData Clone()
    {
        COctetsStream cocTetsSteam = new COctetsStream();
        CData data = this.CreateData();
        cocTetsSteam.Marshal((CData)this);
        cocTetsSteam.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        // Layout: count, m_dwAttributeCountProb, total-level lower then upper, attribute-level
        // lower then upper. UnMarshal mirrors this sequence exactly.
        cocTetsSteam.Marshal(this.m_nAttributeCount);
        cocTetsSteam.Marshal(this.m_dwAttributeCountProb);
        cocTetsSteam.Marshal(this.m_wTotalLevelLowerBound);
        cocTetsSteam.Marshal(this.m_wTotalLevelUpperBound);
        cocTetsSteam.Marshal(this.m_wAttributeLevelLowerBound);
        cocTetsSteam.Marshal(this.m_wAttributeLevelUpperBound);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.UnMarshal(ref this.m_nAttributeCount);
        cocTetsSteam.UnMarshal(ref this.m_dwAttributeCountProb);
        cocTetsSteam.UnMarshal(ref this.m_wTotalLevelLowerBound);
        cocTetsSteam.UnMarshal(ref this.m_wTotalLevelUpperBound);
        cocTetsSteam.UnMarshal(ref this.m_wAttributeLevelLowerBound);
        cocTetsSteam.UnMarshal(ref this.m_wAttributeLevelUpperBound);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        cstringBuilder.Marshal("GemstoneAttrBoundCfg{");
        cstringBuilder.Marshal("m_nAttributeCount = ");
        cstringBuilder.Marshal(this.m_nAttributeCount);
        cstringBuilder.Marshal(", m_dwAttributeCountProb = ");
        cstringBuilder.Marshal(this.m_dwAttributeCountProb);
        cstringBuilder.Marshal(", m_wTotalLevelLowerBound = ");
        cstringBuilder.Marshal(this.m_wTotalLevelLowerBound);
        cstringBuilder.Marshal(", m_wTotalLevelUpperBound = ");
        cstringBuilder.Marshal(this.m_wTotalLevelUpperBound);
        cstringBuilder.Marshal(", m_wAttributeLevelLowerBound = ");
        cstringBuilder.Marshal(this.m_wAttributeLevelLowerBound);
        cstringBuilder.Marshal(", m_wAttributeLevelUpperBound = ");
        cstringBuilder.Marshal(this.m_wAttributeLevelUpperBound);
        cstringBuilder.Marshal("}");
        return sb;
    }
}
