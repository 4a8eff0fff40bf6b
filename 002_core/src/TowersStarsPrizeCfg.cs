/*
 * Holds a box level, a star count and a drop ID, written and read in that order through
 * COctetsStream. Clone builds the copy by round-tripping those three fields through a new stream.
 */
using OBBENOR;

public class TowersStarsPrizeCfg : CData
{
    /// <summary>
    /// Box level and drop ID are ushort while the star count is uint, so each field's type selects
    /// its own Marshal and UnMarshal overload. Changing a type changes the serialized layout.
    /// </summary>
    public ushort m_wBoxLevel;
    public uint m_dwStarsCount;
    public ushort m_wDropID;
    public TowersStarsPrizeCfg()
    {
        this.m_wBoxLevel = (ushort)0;
        this.m_dwStarsCount = 0U;
        this.m_wDropID = (ushort)0;
    }

    public override void Clear()
    {
        this.m_wBoxLevel = (ushort)0;
        this.m_dwStarsCount = 0U;
        this.m_wDropID = (ushort)0;
    }

    public override CData CreateData()
    {
        return (CData)new TowersStarsPrizeCfg();
    }

    /// <summary>
    /// A field added to the class but not to Marshal and UnMarshal would come back at its default
    /// in the clone.
    /// </summary>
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
        cocTetsSteam.Marshal(this.m_wBoxLevel);
        cocTetsSteam.Marshal(this.m_dwStarsCount);
        cocTetsSteam.Marshal(this.m_wDropID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.UnMarshal(ref this.m_wBoxLevel);
        cocTetsSteam.UnMarshal(ref this.m_dwStarsCount);
        cocTetsSteam.UnMarshal(ref this.m_wDropID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // Produces TowersStarsPrizeCfg{m_wBoxLevel = <level>, m_dwStarsCount = <stars>, m_wDropID
        // = <drop>}, in the same order as the serialized layout.
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        cstringBuilder.Marshal("TowersStarsPrizeCfg{");
        cstringBuilder.Marshal("m_wBoxLevel = ");
        cstringBuilder.Marshal(this.m_wBoxLevel);
        cstringBuilder.Marshal(", m_dwStarsCount = ");
        cstringBuilder.Marshal(this.m_dwStarsCount);
        cstringBuilder.Marshal(", m_wDropID = ");
        cstringBuilder.Marshal(this.m_wDropID);
        cstringBuilder.Marshal("}");
        return sb;
    }
}
