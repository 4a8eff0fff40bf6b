/*
 * Defines protocol 589, whose only payload is a ushort box level. Marshal writes m_wBoxLevel and
 * UnMarshal reads it back in the same position, and Clone relies on that pair to copy it. The
 * constructor and Clear both set the level to zero.
 */
using OBBENOR;

public class PtcC2GReq_OpenTowersStarBox : CProtocol
{
	/// <summary>
	/// Must stay equal to the 589 given to the base constructor.
	/// </summary>
	public const uint PROTOCOL_TYPE = 589u;
	public ushort m_wBoxLevel;
	public PtcC2GReq_OpenTowersStarBox() : base(589u)
	{
		m_wBoxLevel = 0;
	}
	public override string GetName()
	{
		return "PtcC2GReq_OpenTowersStarBox";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
		m_wBoxLevel = 0;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		PtcC2GReq_OpenTowersStarBox obj = new PtcC2GReq_OpenTowersStarBox();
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
		// This single ushort is the entire body. The reading side must take exactly one ushort, or
		// the fields that follow it in the stream fall out of step.
		cOctetsStream.Marshal(m_wBoxLevel);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_wBoxLevel);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_OpenTowersStarBox{");
		cStringBuilder.Marshal("m_wBoxLevel = ");
		cStringBuilder.Marshal(m_wBoxLevel);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
