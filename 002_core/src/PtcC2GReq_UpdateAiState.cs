/*
 * Holds a request message, protocol number 795, that carries an EMapType and a one-byte state
 * value. Marshal writes the enum and then the byte, and UnMarshal reads them back in the same
 * order. Clone copies the message through a COctetsStream round trip, and MarshalString prints
 * both fields.
 */
using OBBENOR;

public class PtcC2GReq_UpdateAiState : CProtocol
{
	public const uint PROTOCOL_TYPE = 795u;

	public EMapType m_eMapType;

	/// <summary>
	/// A single byte, so it holds only 0 through 255; any larger value has to be narrowed before it
	/// is stored here.
	/// </summary>
	public byte m_btAiState;

	public PtcC2GReq_UpdateAiState()
		: base(795u)
	{
		m_eMapType = EMapType.EMT_HOME;
		m_btAiState = 0;
	}

	public override string GetName()
	{
		return "PtcC2GReq_UpdateAiState";
	}

	public override ushort GetProfileLevel()
	{
		// Returns 3, where the other requests in this document return 0.
		return 3;
	}

	public override void Clear()
	{
		m_eMapType = EMapType.EMT_HOME;
		m_btAiState = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_UpdateAiState();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The enum comes first and the byte second, and UnMarshal must keep the same order.
		cOctetsStream.Marshal(m_eMapType);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_btAiState);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eMapType);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_btAiState);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)(object)cStringBuilder).Marshal("PtcC2GReq_UpdateAiState{");
		((IStringBuilder)(object)cStringBuilder).Marshal("m_eMapType = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_eMapType.ToString());
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_btAiState = ");
		((IStringBuilder)(object)cStringBuilder).Marshal((int)m_btAiState);
		((IStringBuilder)(object)cStringBuilder).Marshal("}");
		return sb;
	}
}
