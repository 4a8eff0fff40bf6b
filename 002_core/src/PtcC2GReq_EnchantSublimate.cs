/*
 * Wraps one uint role ID as protocol type 751. Marshal and UnMarshal write and read that single
 * field on a COctetsStream. Clone copies through a new stream into a CreateData instance, and
 * MarshalString renders the field into a readable text form.
 */
using OBBENOR;

public class PtcC2GReq_EnchantSublimate : CProtocol
{
    public const uint PROTOCOL_TYPE = 751;
    
    public uint m_dwRoleID;

    

    public PtcC2GReq_EnchantSublimate()
        : base(PROTOCOL_TYPE)
	{
        m_dwRoleID = 0;
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_EnchantSublimate";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Clear and the constructor set the same value, so a cleared instance matches a new one.
    /// </summary>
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
        PtcC2GReq_EnchantSublimate ret = new PtcC2GReq_EnchantSublimate();
        return ret;
    }

	/// <summary>
	/// Copying by serialization keeps Clone correct as long as Marshal and UnMarshal agree, with no
	/// separate field list to maintain.
	/// </summary>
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
		oor.Marshal("PtcC2GReq_EnchantSublimate{");
        oor.Marshal("m_dwRoleID = ");
        oor.Marshal(m_dwRoleID);
		oor.Marshal("}");
		return sb;
    }

}
