/*
 * Wraps one ECliRetCode result as a serializable CData record. Marshal and UnMarshal move that
 * single enum value through the stream, and Clone copies it by writing and re-reading. The result
 * is ECRC_SUCCESS both after construction and after Clear.
 */
using OBBENOR;

public class TransferGuildLeaderRes : CData
{
	public ECliRetCode m_eResult;
	public TransferGuildLeaderRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override CData CreateData()
	{
		TransferGuildLeaderRes obj = new TransferGuildLeaderRes();
		return obj;
	}
	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_eResult);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eResult);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("TransferGuildLeaderRes{");
		cStringBuilder.Marshal("m_eResult = ");
		// ToString writes the enum member's name, for example ECRC_SUCCESS, rather than its
		// number. A value with no named member prints as its number.
		cStringBuilder.Marshal(m_eResult.ToString());
		cStringBuilder.Marshal("}");
		return sb;
	}
}
