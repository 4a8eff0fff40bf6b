/*
 * Wraps one uint hero ID as protocol type 852, serialized through COctetsStream by Marshal and
 * read back by UnMarshal. Clone relies on that pair: it marshals this object into a new stream and
 * unmarshals into a fresh instance from CreateData, so the copy holds the same hero ID.
 */
using OBBENOR;

public class PtcC2GReq_ExclusiveEquipChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 852;
    
    public uint m_dwHeroID;

    

    public PtcC2GReq_ExclusiveEquipChange()
        : base(PROTOCOL_TYPE)
	{
        m_dwHeroID = 0;
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_ExclusiveEquipChange";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// A cleared instance equals a newly constructed one, both with hero ID 0.
    /// </summary>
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
        PtcC2GReq_ExclusiveEquipChange ret = new PtcC2GReq_ExclusiveEquipChange();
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
        // Passing any IOctetsStream other than a COctetsStream makes this cast throw
        // InvalidCastException.
        COctetsStream oor = (COctetsStream)os;

        oor.Marshal(m_dwHeroID);
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        oor.UnMarshal(ref m_dwHeroID);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_ExclusiveEquipChange{");
        oor.Marshal("m_dwHeroID = ");
        oor.Marshal(m_dwHeroID);
		oor.Marshal("}");
		return sb;
    }

}
