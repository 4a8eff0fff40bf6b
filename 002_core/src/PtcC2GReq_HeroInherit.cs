/*
 * Carries two uint hero IDs, a flag and an EHeroInheritType under protocol type 524. Marshal
 * writes master ID, apprentice ID, flag and inherit type in that order, and UnMarshal reads them
 * in the same order. Clone runs both through a new COctetsStream to copy an instance. Clear
 * matches the constructor defaults 0, 0, false and BASIC.
 */
using OBBENOR;

public class PtcC2GReq_HeroInherit : CProtocol
{
    public const uint PROTOCOL_TYPE = 524;
    
    public uint m_dwMasterID;
    /// <summary>
    /// Serialized right after m_dwMasterID. Both are uint, so swapping them in only one of Marshal
    /// or UnMarshal would not change the size, yet it would exchange the two IDs.
    /// </summary>
    public uint m_dwApprenticeID;
    public bool m_bUseItem;
    public EHeroInheritType m_eInheritType;

    

    public PtcC2GReq_HeroInherit()
        : base(PROTOCOL_TYPE)
	{
        m_dwMasterID = 0;
        m_dwApprenticeID = 0;
        m_bUseItem = false;
        m_eInheritType = EHeroInheritType.BASIC;
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_HeroInherit";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwMasterID = 0;
        m_dwApprenticeID = 0;
        m_bUseItem = false;
        m_eInheritType = EHeroInheritType.BASIC;
    }





    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        PtcC2GReq_HeroInherit ret = new PtcC2GReq_HeroInherit();
        return ret;
    }

	public override CData Clone() 
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        oor.Marshal(m_dwMasterID);
        oor.Marshal(m_dwApprenticeID);
        oor.Marshal(m_bUseItem);
        oor.Marshal(m_eInheritType);
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        // Each read mirrors the write at the same position in Marshal; the enum comes last in
        // both.
        oor.UnMarshal(ref m_dwMasterID);
        oor.UnMarshal(ref m_dwApprenticeID);
        oor.UnMarshal(ref m_bUseItem);
        oor.UnMarshal(ref m_eInheritType);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_HeroInherit{");
        oor.Marshal("m_dwMasterID = ");
        oor.Marshal(m_dwMasterID);
        oor.Marshal(", m_dwApprenticeID = ");
        oor.Marshal(m_dwApprenticeID);
        oor.Marshal(", m_bUseItem = ");
        oor.Marshal(m_bUseItem);
        oor.Marshal(", m_eInheritType = ");
        // The enum is written by its name via ToString, for example BASIC, rather than handed to
        // the builder as an enum.
        oor.Marshal(m_eInheritType.ToString());
		oor.Marshal("}");
		return sb;
    }

}
