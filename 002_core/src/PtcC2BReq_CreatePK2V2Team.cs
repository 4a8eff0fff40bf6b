/*
 * A request message that carries a ushort queue config id and a ulong account id, registered under
 * protocol type 1174. Apart from its type and name, its layout and behaviour match the apply-queue
 * request: defaults of zero, a copy made by stream round trip, and two fields serialized in a
 * fixed order.
 */
using OBBENOR;

public class PtcC2BReq_CreatePK2V2Team : CProtocol
{
    public const uint PROTOCOL_TYPE = 1174;
	public ushort m_wQueueCfgID;
    public ulong m_qwAccountID;

    public PtcC2BReq_CreatePK2V2Team() : base((uint)PROTOCOL_TYPE)
	{
		m_wQueueCfgID = 0;
        m_qwAccountID = 0;
    }	
	
    public override string GetName()
	{
        return "PtcC2BReq_CreatePK2V2Team";
    }
	
	public override ushort GetProfileLevel()
	{
		// A constant 0, independent of the message contents.
		return (ushort)0;
	}
	
	public override void Clear()
	{	
		m_wQueueCfgID = 0;
        m_qwAccountID = 0;
    }

    public override bool IsCanCache()
    {
        // Returns true unconditionally.
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2BReq_CreatePK2V2Team();
    }
	
	public override CData Clone()
	{
        COctetsStream os = new COctetsStream();
        OBBENOR.CData msg = this.CreateData();		
        os.Marshal(this);
        os.UnMarshal(msg);
				
		return msg;
	}
	
	// 序列化
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if another IOctetsStream implementation is passed.
        // The queue config id goes first and the account id second, and UnMarshal reads them in
        // that order.
        COctetsStream key = (COctetsStream)os;
		key.Marshal(m_wQueueCfgID);
		key.Marshal(m_qwAccountID);
		return os;		
    }

    // 反序列化
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream key = (COctetsStream)os;
		key.UnMarshal(ref m_wQueueCfgID);
		key.UnMarshal(ref m_qwAccountID);
		return os;		
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder key = (CStringBuilder)sb;
        key.Marshal("PtcC2BReq_CreatePK2V2Team{");
        key.Marshal("m_wQueueCfgID = ");
        key.Marshal(m_wQueueCfgID);
        key.Marshal(", m_qwAccountID = ");
        key.Marshal(m_qwAccountID);
		key.Marshal("}");
		return sb;	
    }
}
