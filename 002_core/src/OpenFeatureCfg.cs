/*
 * Holds ten mixed-type values for an EOpenFeature entry, among them two strings, a bool, a float
 * and a byte, and round-trips them through a COctetsStream. Marshal and UnMarshal walk the ten
 * fields in one shared order. Clone relies on that pairing: it marshals this object into a new
 * stream and unmarshals into a fresh instance from CreateData. MarshalString writes the same
 * fields as readable text, with the enum by name and the byte as an int.
 */
using OBBENOR;

public class OpenFeatureCfg : CData
{
    /* members*/	public EOpenFeature	m_eFeatureType;
    /* members*/	public string	m_strName;
    /* members*/	public ushort	m_wOpenLevel;
    /* members*/	public ushort	m_wCampaignID;
    /* members*/	public uint	m_dwIconID;
    /* members*/	public string	m_strHintTip;
    /* members*/	public bool	m_bIsShow;
    /* members*/	public float	m_fIconScale;
    /* members*/	public byte	m_btVipLevel;
    /* members*/	public ushort	m_wDropID;
    /* ctor    */	public OpenFeatureCfg()
    /* ctor    */	{
	        // The feature type defaults to FEATURE_MERIDIAN, so code that reads a default or
	        // cleared object sees FEATURE_MERIDIAN in this field.
	        m_eFeatureType = EOpenFeature.FEATURE_MERIDIAN;
	        // Both strings start as empty strings rather than null, so Marshal receives a string
	        // object even before any data has been loaded.
	        m_strName = "";
	        m_wOpenLevel = 0;
	        m_wCampaignID = 0;
	        m_dwIconID = 0;
	        m_strHintTip = "";
	        m_bIsShow = false;
	        m_fIconScale = 0;
	        m_btVipLevel = 0;
	        m_wDropID = 0;
    /* ctor    */	}
    /* Clear   */	public override void Clear()
    /* Clear   */	{
	        // Clear restores exactly the constructor's defaults, including the empty strings and
	        // FEATURE_MERIDIAN.
	        m_eFeatureType = EOpenFeature.FEATURE_MERIDIAN;
	        m_strName = "";
	        m_wOpenLevel = 0;
	        m_wCampaignID = 0;
	        m_dwIconID = 0;
	        m_strHintTip = "";
	        m_bIsShow = false;
	        m_fIconScale = 0;
	        m_btVipLevel = 0;
	        m_wDropID = 0;
    /* Clear   */	}
    /* Creat   */	public override CData CreateData()
    /* Creat   */	{
    /* Creat   */		return new OpenFeatureCfg();
    /* Creat   */	}
    /* Clone   */	public override CData Clone()
    /* Clone   */	{
    /* Clone   */		COctetsStream os = new COctetsStream();
    /* Clone   */		CData data = CreateData();
    /* Clone   */		os.Marshal(this);
    /* Clone   */		os.UnMarshal(data);
    /* Clone   */		return data;	
    /* Clone   */	}
    /* Marshal */	public override IOctetsStream Marshal(IOctetsStream os)
    /* Marshal */	{
    /* Marshal */		COctetsStream stream = (COctetsStream)os;
	        // The wire order is enum, string, ushort, ushort, uint, string, bool, float, byte,
	        // ushort. UnMarshal must match each type and position exactly, or every later value is
	        // read from the wrong bytes.
	        stream.Marshal(m_eFeatureType);
	        stream.Marshal(m_strName);
	        stream.Marshal(m_wOpenLevel);
	        stream.Marshal(m_wCampaignID);
	        stream.Marshal(m_dwIconID);
	        stream.Marshal(m_strHintTip);
	        stream.Marshal(m_bIsShow);
	        stream.Marshal(m_fIconScale);
	        // The byte goes to the stream as a byte here; only MarshalString widens it to int for
	        // its text output.
	        stream.Marshal(m_btVipLevel);
	        stream.Marshal(m_wDropID);
    /* Marshal */		return os;
    /* Marshal */	}
    /* UnMarsha */	public override IOctetsStream UnMarshal(IOctetsStream os)
    /* UnMarsha */	{
    /* UnMarsha */		COctetsStream stream = (COctetsStream)os;
	        stream.UnMarshal(ref m_eFeatureType);
	        stream.UnMarshal(ref m_strName);
	        stream.UnMarshal(ref m_wOpenLevel);
	        stream.UnMarshal(ref m_wCampaignID);
	        stream.UnMarshal(ref m_dwIconID);
	        stream.UnMarshal(ref m_strHintTip);
	        stream.UnMarshal(ref m_bIsShow);
	        stream.UnMarshal(ref m_fIconScale);
	        stream.UnMarshal(ref m_btVipLevel);
	        stream.UnMarshal(ref m_wDropID);
    /* UnMarsha */		return os;
    /* UnMarsha */	}
    /* MarShalSt */	public override IStringBuilder MarshalString(IStringBuilder sb)
    /* MarShalSt */	{
    /* MarShalSt */		CStringBuilder stream = (CStringBuilder)sb;
    /* MarShalSt */		stream.Marshal("OpenFeatureCfg{");
    /* MarShalSt */		stream.Marshal("m_eFeatureType = ");
    /* MarShalSt */		stream.Marshal(m_eFeatureType.ToString());
    /* MarShalSt */		stream.Marshal(", m_strName = ");
    /* MarShalSt */		stream.Marshal(m_strName);
    /* MarShalSt */		stream.Marshal(", m_wOpenLevel = ");
    /* MarShalSt */		stream.Marshal(m_wOpenLevel);
    /* MarShalSt */		stream.Marshal(", m_wCampaignID = ");
    /* MarShalSt */		stream.Marshal(m_wCampaignID);
    /* MarShalSt */		stream.Marshal(", m_dwIconID = ");
    /* MarShalSt */		stream.Marshal(m_dwIconID);
    /* MarShalSt */		stream.Marshal(", m_strHintTip = ");
    /* MarShalSt */		stream.Marshal(m_strHintTip);
    /* MarShalSt */		stream.Marshal(", m_bIsShow = ");
    /* MarShalSt */		stream.Marshal(m_bIsShow);
    /* MarShalSt */		stream.Marshal(", m_fIconScale = ");
    /* MarShalSt */		stream.Marshal(m_fIconScale);
    /* MarShalSt */		stream.Marshal(", m_btVipLevel = ");
    /* MarShalSt */		stream.Marshal((int)m_btVipLevel);
    /* MarShalSt */		stream.Marshal(", m_wDropID = ");
    /* MarShalSt */		stream.Marshal(m_wDropID);
    /* MarShalSt */		stream.Marshal("}");
    /* MarShalSt */		return sb;
    /* MarShalSt */	}
};
