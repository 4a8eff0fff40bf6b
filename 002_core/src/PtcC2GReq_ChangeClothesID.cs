/*
 * Carries a uint hero ID and a ushort clothes ID under protocol type 912. Marshal writes the two
 * fields to a COctetsStream, and UnMarshal reads them back in the same order. Clone copies an
 * instance by doing both through a new stream into a CreateData result. Clear and the constructor
 * share the zero defaults.
 */
using OBBENOR;

public class PtcC2GReq_ChangeClothesID : CProtocol
{
    public const uint PROTOCOL_TYPE = 912;
    
    public uint m_dwHeroID;
    public ushort m_wClothesID;

    

    public PtcC2GReq_ChangeClothesID()
        : base(PROTOCOL_TYPE)
	{
        m_dwHeroID = 0;
        m_wClothesID = 0;
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_ChangeClothesID";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwHeroID = 0;
        m_wClothesID = 0;
    }





    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        PtcC2GReq_ChangeClothesID ret = new PtcC2GReq_ChangeClothesID();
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
	
	/// <summary>
	/// The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        oor.Marshal(m_dwHeroID);
        oor.Marshal(m_wClothesID);
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        // Reads must follow the Marshal order, hero ID then clothes ID, or each value is taken
        // from the bytes written for the other.
        oor.UnMarshal(ref m_dwHeroID);
        oor.UnMarshal(ref m_wClothesID);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_ChangeClothesID{");
        oor.Marshal("m_dwHeroID = ");
        oor.Marshal(m_dwHeroID);
        oor.Marshal(", m_wClothesID = ");
        oor.Marshal(m_wClothesID);
		oor.Marshal("}");
		return sb;
    }

}
