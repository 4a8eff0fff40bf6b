/*
 * Carries a hero ID and a flag under protocol type 1198, serialized field by field through
 * COctetsStream. Clone builds the copy by marshalling this instance into a new stream and
 * unmarshalling into a fresh CreateData object, so the copy gets exactly what Marshal writes.
 * Clear restores the constructor defaults of 0 and false.
 */
using OBBENOR;

public class PtcC2GReq_DemoteFriendship : CProtocol
{
    public const uint PROTOCOL_TYPE = 1198;
    
    public uint m_dwHeroID;
    public bool m_bUseItem;

    

    public PtcC2GReq_DemoteFriendship()
        : base(PROTOCOL_TYPE)
	{
        m_dwHeroID = 0;
        m_bUseItem = false;
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_DemoteFriendship";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwHeroID = 0;
        m_bUseItem = false;
    }





    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        PtcC2GReq_DemoteFriendship ret = new PtcC2GReq_DemoteFriendship();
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
        oor.Marshal(m_bUseItem);
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        // The read order, m_dwHeroID then m_bUseItem, must match Marshal, so a new field has to be
        // added at the same position in both methods.
        oor.UnMarshal(ref m_dwHeroID);
        oor.UnMarshal(ref m_bUseItem);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_DemoteFriendship{");
        oor.Marshal("m_dwHeroID = ");
        oor.Marshal(m_dwHeroID);
        oor.Marshal(", m_bUseItem = ");
        oor.Marshal(m_bUseItem);
		oor.Marshal("}");
		return sb;
    }

}
