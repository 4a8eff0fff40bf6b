/*
 * Wraps one uint role ID as protocol type 163. Marshal and UnMarshal write the ID to and read it
 * from a COctetsStream. Clone copies through a fresh stream into a CreateData instance, and
 * MarshalString produces text with the type name and field.
 */
using OBBENOR;

public class PtcC2GReq_HeroCalling : CProtocol
{
    public const uint PROTOCOL_TYPE = 163;
    
    public uint m_dwRoleID;

    

    public PtcC2GReq_HeroCalling()
        : base(PROTOCOL_TYPE)
	{
        m_dwRoleID = 0;
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_HeroCalling";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
    }





    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        PtcC2GReq_HeroCalling ret = new PtcC2GReq_HeroCalling();
        return ret;
    }

	public override CData Clone() 
	{
		// The stream is local to this call, so each Clone serializes into its own buffer and
		// returns a separate object.
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        oor.Marshal(m_dwRoleID);
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        oor.UnMarshal(ref m_dwRoleID);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_HeroCalling{");
        oor.Marshal("m_dwRoleID = ");
        oor.Marshal(m_dwRoleID);
		oor.Marshal("}");
		return sb;
    }

}
