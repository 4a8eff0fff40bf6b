/*
 * Defines a protocol message with type 160 that has no fields. Marshal and UnMarshal leave the
 * stream untouched, and MarshalString emits only the type name and empty braces. Clone still
 * copies by writing to a fresh COctetsStream and reading back into a new CreateData instance, the
 * same round trip the other messages use.
 */
using OBBENOR;

public class PtcC2GReq_BuySkillPoint : CProtocol
{
    public const uint PROTOCOL_TYPE = 160;
    

    

    /// <summary>
    /// The type constant goes to the base constructor, so every instance reports 160 without any
    /// field to set.
    /// </summary>
    public PtcC2GReq_BuySkillPoint()
        : base(PROTOCOL_TYPE)
	{
        
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_BuySkillPoint";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        
    }





    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        PtcC2GReq_BuySkillPoint ret = new PtcC2GReq_BuySkillPoint();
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

        
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_BuySkillPoint{");
		oor.Marshal("}");
		return sb;
    }

}
