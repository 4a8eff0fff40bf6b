/*
 * Holds one configuration row that pairs an EAttribute with a name, a main-attribute flag and
 * three int values named for three, six and nine stars. It follows the CData pattern: the
 * constructor and Clear share defaults, and Marshal and UnMarshal move the six fields in one fixed
 * order. Clone round-trips through a new COctetsStream, and MarshalString prints the attribute by
 * its enum name.
 */
using OBBENOR;

public class TowersBuffConf : CData
{
    public EAttribute m_eType;
    public string m_strName;
    public bool m_bIsMainAttr;
    public int m_nThreeStars;
    public int m_nSixStars;
    public int m_nNineStars;
    public TowersBuffConf()
    {
        // ATTR_LEVEL is the default type for new and cleared rows, so m_eType alone cannot tell an
        // unset row from a real ATTR_LEVEL row.
        this.m_eType = EAttribute.ATTR_LEVEL;
        this.m_strName = "";
        this.m_bIsMainAttr = false;
        this.m_nThreeStars = 0;
        this.m_nSixStars = 0;
        this.m_nNineStars = 0;
    }

    public override void Clear()
    {
        this.m_eType = EAttribute.ATTR_LEVEL;
        this.m_strName = "";
        this.m_bIsMainAttr = false;
        this.m_nThreeStars = 0;
        this.m_nSixStars = 0;
        this.m_nNineStars = 0;
    }

    public override CData CreateData()
    {
        return (CData)new TowersBuffConf();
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
        // Order: type, name, flag, then the three star values from lowest to highest. UnMarshal
        // reads in exactly this sequence, and a change of a field's type changes its overload and
        // the layout.
        cocTetsSteam.Marshal(this.m_eType);
        cocTetsSteam.Marshal(this.m_strName);
        cocTetsSteam.Marshal(this.m_bIsMainAttr);
        cocTetsSteam.Marshal(this.m_nThreeStars);
        cocTetsSteam.Marshal(this.m_nSixStars);
        cocTetsSteam.Marshal(this.m_nNineStars);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.UnMarshal(ref this.m_eType);
        cocTetsSteam.UnMarshal(ref this.m_strName);
        cocTetsSteam.UnMarshal(ref this.m_bIsMainAttr);
        cocTetsSteam.UnMarshal(ref this.m_nThreeStars);
        cocTetsSteam.UnMarshal(ref this.m_nSixStars);
        cocTetsSteam.UnMarshal(ref this.m_nNineStars);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        cstringBuilder.Marshal("TowersBuffConf{");
        cstringBuilder.Marshal("m_eType = ");
        // Prints the member name, for example ATTR_LEVEL, rather than its number.
        cstringBuilder.Marshal(this.m_eType.ToString());
        cstringBuilder.Marshal(", m_strName = ");
        cstringBuilder.Marshal(this.m_strName);
        cstringBuilder.Marshal(", m_bIsMainAttr = ");
        cstringBuilder.Marshal(this.m_bIsMainAttr);
        cstringBuilder.Marshal(", m_nThreeStars = ");
        cstringBuilder.Marshal(this.m_nThreeStars);
        cstringBuilder.Marshal(", m_nSixStars = ");
        cstringBuilder.Marshal(this.m_nSixStars);
        cstringBuilder.Marshal(", m_nNineStars = ");
        cstringBuilder.Marshal(this.m_nNineStars);
        cstringBuilder.Marshal("}");
        return sb;
    }
}
