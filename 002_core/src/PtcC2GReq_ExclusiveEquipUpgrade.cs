/*
 * Carries a hero ID, a ushort cost type and an EUpgradeType under protocol type 850. Marshal
 * writes those three in that order to a COctetsStream, and UnMarshal reads them in the same order.
 * Clone relies on both to copy an instance through a new stream. Clear and the constructor use the
 * same defaults: 0, 0 and EUT_ONCE.
 */
using OBBENOR;

public class PtcC2GReq_ExclusiveEquipUpgrade : CProtocol
{
    public const uint PROTOCOL_TYPE = 850;
    
    public uint m_dwHeroID;
    public ushort m_wCostType;
    /// <summary>
    /// The default EUT_ONCE is set in both the constructor and Clear, so a change to it belongs in
    /// both places.
    /// </summary>
    public EUpgradeType m_eUpgradeType;

    

    public PtcC2GReq_ExclusiveEquipUpgrade()
        : base(PROTOCOL_TYPE)
	{
        m_dwHeroID = 0;
        m_wCostType = 0;
        m_eUpgradeType = EUpgradeType.EUT_ONCE;
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_ExclusiveEquipUpgrade";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwHeroID = 0;
        m_wCostType = 0;
        m_eUpgradeType = EUpgradeType.EUT_ONCE;
    }





    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        PtcC2GReq_ExclusiveEquipUpgrade ret = new PtcC2GReq_ExclusiveEquipUpgrade();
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

        oor.Marshal(m_dwHeroID);
        oor.Marshal(m_wCostType);
        oor.Marshal(m_eUpgradeType);
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        // The order hero ID, cost type, upgrade type must match Marshal, or later fields are read
        // from the wrong bytes.
        oor.UnMarshal(ref m_dwHeroID);
        oor.UnMarshal(ref m_wCostType);
        oor.UnMarshal(ref m_eUpgradeType);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_ExclusiveEquipUpgrade{");
        oor.Marshal("m_dwHeroID = ");
        oor.Marshal(m_dwHeroID);
        oor.Marshal(", m_wCostType = ");
        oor.Marshal(m_wCostType);
        oor.Marshal(", m_eUpgradeType = ");
        // Here the enum is written by name through ToString, while Marshal hands the enum value
        // itself to the stream.
        oor.Marshal(m_eUpgradeType.ToString());
		oor.Marshal("}");
		return sb;
    }

}
