/// <summary>
/// Carries an error code and a card ID string from one side to the other as protocol type 513.
/// Marshal and UnMarshal write and read the two fields in the same fixed order, and Clone reuses
/// that pair to build a copy. The constructor and Clear reset both fields to success and an empty
/// ID.
/// </summary>
public class PtcM2CNtf_NewbieCard : OBBENOR.CProtocol
{
	/// <summary>
	/// Must equal the value passed to the base constructor.
	/// </summary>
	public const uint PROTOCOL_TYPE = 513u;

	public ECliRetCode m_eErrCode;

	public string m_strCardID;

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// Throws InvalidCastException if the callback is not a GameCore.CCore.
		GameCore.CCore pServer = (GameCore.CCore)(object)pNetworkCallBack;
	}

	public PtcM2CNtf_NewbieCard()
		: base(513u)
	{
		// Same defaults as Clear, so a new instance and a cleared one match.
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_strCardID = "";
	}

	public override string GetName()
	{
		return "PtcM2CNtf_NewbieCard";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_strCardID = "";
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_NewbieCard();
	}

	public override OBBENOR.CData Clone()
	{
		// Writes this instance into a fresh stream and reads it back into a new empty instance, so
		// the copy's fields come from the serialized bytes.
		COctetsStream cOctetsStream = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal((OBBENOR.CData)(object)this);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)(object)os;
		// UnMarshal reads in this same order, error code first and then card ID; changing one side
		// alone misreads the stream.
		cOctetsStream.Marshal(m_eErrCode);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_strCardID);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)(object)os;
		cOctetsStream.UnMarshal(ref m_eErrCode);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_strCardID);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
		((OBBENOR.IStringBuilder)cStringBuilder).Marshal("PtcM2CNtf_NewbieCard{");
		((OBBENOR.IStringBuilder)cStringBuilder).Marshal("m_eErrCode = ");
		((OBBENOR.IStringBuilder)cStringBuilder).Marshal(m_eErrCode.ToString());
		((OBBENOR.IStringBuilder)cStringBuilder).Marshal(", m_strCardID = ");
		((OBBENOR.IStringBuilder)cStringBuilder).Marshal(m_strCardID);
		((OBBENOR.IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
