/*
 * Maps a layer number held as a uint to a drop ID held as a ushort. The pair is serialized as
 * layer then drop ID through COctetsStream, and Clone copies it by a stream round trip.
 */
using OBBENOR;

public class TowersLayerPrizeCfg : CData
{
    public uint m_dwTowersLayer;
    /// <summary>
    /// As a ushort, the drop ID only holds 0 through 65535. Assigning a larger value needs an
    /// explicit cast, which keeps only the low 16 bits, so 65537 would become 1.
    /// </summary>
    public ushort m_wDropID;
    public TowersLayerPrizeCfg()
    {
        this.m_dwTowersLayer = 0U;
        this.m_wDropID = (ushort)0;
    }

    public override void Clear()
    {
        this.m_dwTowersLayer = 0U;
        this.m_wDropID = (ushort)0;
    }

    public override CData CreateData()
    {
        return (CData)new TowersLayerPrizeCfg();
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
    /// Layer first, then drop ID. UnMarshal must read them in the same order and with the same
    /// field types, because each type selects its own overload.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.Marshal(this.m_dwTowersLayer);
        cocTetsSteam.Marshal(this.m_wDropID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.UnMarshal(ref this.m_dwTowersLayer);
        cocTetsSteam.UnMarshal(ref this.m_wDropID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        cstringBuilder.Marshal("TowersLayerPrizeCfg{");
        cstringBuilder.Marshal("m_dwTowersLayer = ");
        cstringBuilder.Marshal(this.m_dwTowersLayer);
        cstringBuilder.Marshal(", m_wDropID = ");
        cstringBuilder.Marshal(this.m_wDropID);
        cstringBuilder.Marshal("}");
        return sb;
    }
}
