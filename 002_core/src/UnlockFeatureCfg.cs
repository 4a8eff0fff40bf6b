/*
 * Holds one configuration entry of ten fields: two strings, two enums, three signed parameters and
 * three uint ids, handled through the usual CData methods. The constructor and Clear set both
 * strings to empty and the enums to EUnlockFeatureType.Feature and EOpenFeature.FEATURE_MERIDIAN,
 * so a cleared entry carries those enum values. Marshal and UnMarshal pass all ten fields in one
 * fixed order, and Clone depends on that order matching.
 */
using OBBENOR;

public class UnlockFeatureCfg : CData
{
    public uint m_dwID;
    public string m_strTitle;						// 名称
    public string m_strDescription;					// 描述
    public EUnlockFeatureType m_eUnlockType;		// 解锁类型
    public EOpenFeature m_eFeatureType;				// 功能类型
    /// <summary>
    /// The three parameters are stored, serialized and printed exactly as given, with no range
    /// checks here.
    /// </summary>
    public int m_nParam1;
    public int m_nParam2;
    public int m_nParam3;
    public uint m_dwDropID;							// 掉落ID
    public uint m_dwShowID;							// 模型展示ID

    public UnlockFeatureCfg()
    {
        m_dwID = 0;
        // Starts both strings as empty rather than null, and Clear resets them the same way.
        m_strTitle = "";
        m_strDescription = "";
        m_eUnlockType = EUnlockFeatureType.Feature;
        m_eFeatureType = EOpenFeature.FEATURE_MERIDIAN;
        m_nParam1 = 0;
        m_nParam2 = 0;
        m_nParam3 = 0;
        m_dwDropID = 0;
        m_dwShowID = 0;
    }

    public override void Clear()
    {
        m_dwID = 0;
        m_strTitle = "";
        m_strDescription = "";
        m_eUnlockType = EUnlockFeatureType.Feature;
        m_eFeatureType = EOpenFeature.FEATURE_MERIDIAN;
        m_nParam1 = 0;
        m_nParam2 = 0;
        m_nParam3 = 0;
        m_dwDropID = 0;
        m_dwShowID = 0;
    }

    public override CData CreateData()
    {
        return new UnlockFeatureCfg();
    }

    public override CData Clone()
    {
        CData oKey = CreateData();
        COctetsStream oTmpData = new COctetsStream();
        oTmpData.Marshal(this);
        oTmpData.UnMarshal(oKey);
        return oKey;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        // The two strings sit near the start of the write order and can vary in length, so they
        // decide where every later field lands. UnMarshal must follow exactly this order.
        o.Marshal(m_dwID);
        o.Marshal(m_strTitle);
        o.Marshal(m_strDescription);
        o.Marshal(m_eUnlockType);
        o.Marshal(m_eFeatureType);
        o.Marshal(m_nParam1);
        o.Marshal(m_nParam2);
        o.Marshal(m_nParam3);
        o.Marshal(m_dwDropID);
        o.Marshal(m_dwShowID);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_dwID);
        o.UnMarshal(ref m_strTitle);
        o.UnMarshal(ref m_strDescription);
        o.UnMarshal(ref m_eUnlockType);
        o.UnMarshal(ref m_eFeatureType);
        o.UnMarshal(ref m_nParam1);
        o.UnMarshal(ref m_nParam2);
        o.UnMarshal(ref m_nParam3);
        o.UnMarshal(ref m_dwDropID);
        o.UnMarshal(ref m_dwShowID);

        return os;
    }
    /// <summary>
    /// Prints the enums through ToString, so the text shows member names, or the bare number when a
    /// value matches no member.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("UnlockFeatureCfg{");
        o.Marshal("m_dwID = ");
        o.Marshal(m_dwID);
        o.Marshal(", m_strTitle = ");
        o.Marshal(m_strTitle);
        o.Marshal(", m_strDescription = ");
        o.Marshal(m_strDescription);
        o.Marshal(", m_eUnlockType = ");
        o.Marshal(m_eUnlockType.ToString());
        o.Marshal(", m_eFeatureType = ");
        o.Marshal(m_eFeatureType.ToString());
        o.Marshal(", m_nParam1 = ");
        o.Marshal(m_nParam1);
        o.Marshal(", m_nParam2 = ");
        o.Marshal(m_nParam2);
        o.Marshal(", m_nParam3 = ");
        o.Marshal(m_nParam3);
        o.Marshal(", m_dwDropID = ");
        o.Marshal(m_dwDropID);
        o.Marshal(", m_dwShowID = ");
        o.Marshal(m_dwShowID);
        o.Marshal("}");
        return sb;
    }
}
