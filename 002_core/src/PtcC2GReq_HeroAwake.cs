/*
 * Wraps one uint hero ID as protocol type 853. Marshal and UnMarshal move that field to and from a
 * COctetsStream. Clone copies an instance by marshalling it into a new stream and unmarshalling
 * into a CreateData result.
 */
using OBBENOR;

public class PtcC2GReq_HeroAwake : CProtocol
{
    public const uint PROTOCOL_TYPE = 853;
    
    /// <summary>
    /// This is the only payload; Clear and the constructor both set it to 0.
    /// </summary>
    public uint m_dwHeroID;

    

    public PtcC2GReq_HeroAwake()
        : base(PROTOCOL_TYPE)
	{
        m_dwHeroID = 0;
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_HeroAwake";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwHeroID = 0;
    }





    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        PtcC2GReq_HeroAwake ret = new PtcC2GReq_HeroAwake();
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
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Must read exactly what Marshal writes, here one uint, or the value read back will not
        // match the one sent.
        COctetsStream oor = (COctetsStream)os;

        oor.UnMarshal(ref m_dwHeroID);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_HeroAwake{");
        oor.Marshal("m_dwHeroID = ");
        oor.Marshal(m_dwHeroID);
		oor.Marshal("}");
		return sb;
    }

}
