/*
 * Carries one bool under protocol type 654. Marshal and UnMarshal move it through a COctetsStream.
 * Clone copies an instance by doing both through a fresh stream into a CreateData result, and
 * MarshalString renders the bool as text.
 */
using OBBENOR;

public class PtcC2GReq_HideVip : CProtocol
{
    public const uint PROTOCOL_TYPE = 654;
    
    /// <summary>
    /// Starts false in the constructor and returns to false in Clear.
    /// </summary>
    public bool m_bHideVip;

    

    public PtcC2GReq_HideVip()
        : base(PROTOCOL_TYPE)
	{
        m_bHideVip = false;
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_HideVip";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_bHideVip = false;
    }





    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        PtcC2GReq_HideVip ret = new PtcC2GReq_HideVip();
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

        oor.Marshal(m_bHideVip);
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException for a stream that is not a COctetsStream, and the
        // flag then keeps its earlier value.
        COctetsStream oor = (COctetsStream)os;

        oor.UnMarshal(ref m_bHideVip);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_HideVip{");
        oor.Marshal("m_bHideVip = ");
        oor.Marshal(m_bHideVip);
		oor.Marshal("}");
		return sb;
    }

}
