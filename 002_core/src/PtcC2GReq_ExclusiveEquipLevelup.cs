/*
 * Wraps one uint hero ID as protocol type 866. Marshal writes it to a COctetsStream and UnMarshal
 * reads it back. Clone chains the two through a new stream, so the fresh CreateData instance ends
 * up with the same ID.
 */
using OBBENOR;

public class PtcC2GReq_ExclusiveEquipLevelup : CProtocol
{
    public const uint PROTOCOL_TYPE = 866;
    
    public uint m_dwHeroID;

    

    public PtcC2GReq_ExclusiveEquipLevelup()
        : base(PROTOCOL_TYPE)
	{
        m_dwHeroID = 0;
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_ExclusiveEquipLevelup";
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

    /// <summary>
    /// Returns a new default instance for Clone to fill, so any field added later must also be
    /// serialized or the copy keeps its default.
    /// </summary>
    public override CData CreateData()
    {
        PtcC2GReq_ExclusiveEquipLevelup ret = new PtcC2GReq_ExclusiveEquipLevelup();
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
        COctetsStream oor = (COctetsStream)os;

        // The field is overwritten through ref, so any value set before this call is replaced by
        // the one read from the stream.
        oor.UnMarshal(ref m_dwHeroID);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_ExclusiveEquipLevelup{");
        oor.Marshal("m_dwHeroID = ");
        oor.Marshal(m_dwHeroID);
		oor.Marshal("}");
		return sb;
    }

}
