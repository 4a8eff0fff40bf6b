/*
 * Holds a single attribute entry made of an EAttribute type, an int value and a main-attribute
 * flag. These are serialized in that order through COctetsStream and copied by Clone through a
 * stream round trip.
 */
using OBBENOR;

public class TowersBuffValueInfo : CData
{
    public EAttribute m_etype;
    public int m_nvalue;
    public bool m_bIsMainAttr;
    public TowersBuffValueInfo()
    {
        // Uses the same defaults as TowersBuffConf: ATTR_LEVEL, zero and false.
        this.m_etype = EAttribute.ATTR_LEVEL;
        this.m_nvalue = 0;
        this.m_bIsMainAttr = false;
    }

    public override void Clear()
    {
        this.m_etype = EAttribute.ATTR_LEVEL;
        this.m_nvalue = 0;
        this.m_bIsMainAttr = false;
    }

    public override CData CreateData()
    {
        return (CData)new TowersBuffValueInfo();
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
        // Order here is type, value, flag, unlike TowersBuffConf where the flag follows the name.
        // Each class keeps its own layout, and UnMarshal must match this one.
        cocTetsSteam.Marshal(this.m_etype);
        cocTetsSteam.Marshal(this.m_nvalue);
        cocTetsSteam.Marshal(this.m_bIsMainAttr);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocTetsSteam = (COctetsStream)os;
        cocTetsSteam.UnMarshal(ref this.m_etype);
        cocTetsSteam.UnMarshal(ref this.m_nvalue);
        cocTetsSteam.UnMarshal(ref this.m_bIsMainAttr);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cstringBuilder = (CStringBuilder)sb;
        cstringBuilder.Marshal("TowersBuffValueInfo{");
        cstringBuilder.Marshal("m_etype = ");
        // Prints the attribute by enum name, not by number.
        cstringBuilder.Marshal(this.m_etype.ToString());
        cstringBuilder.Marshal(", m_nvalue = ");
        cstringBuilder.Marshal(this.m_nvalue);
        cstringBuilder.Marshal(", m_bIsMainAttr = ");
        cstringBuilder.Marshal(this.m_bIsMainAttr);
        cstringBuilder.Marshal("}");
        return sb;
    }
}
