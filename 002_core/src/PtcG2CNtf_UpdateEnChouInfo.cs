/*
 * Pushes updated EnChouInfo to the core's EnChou processor. Process fetches the processor and
 * returns without effect when it is null; otherwise it calls UpdateEnChouInfo with the received
 * data and then debug(). The info object is created once in the constructor, filled by UnMarshal
 * and reset by its own Clear.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_UpdateEnChouInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 395u;

	public EnChouInfo m_oEnChouInfo;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = pNetworkCallBack as CCore;
		EnChouProcessor encho = cCore.GetEnChou();
		if (encho == null)
		{
			return;
		}
		// The processor receives this message's EnChouInfo object itself; whether it keeps or
		// copies it is up to UpdateEnChouInfo.
		encho.UpdateEnChouInfo(m_oEnChouInfo);
		encho.debug();
	}

	public PtcG2CNtf_UpdateEnChouInfo()
		: base(395u)
	{
		m_oEnChouInfo = new EnChouInfo();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_UpdateEnChouInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_oEnChouInfo.Clear();
	}

	public override CData CreateData()
	{
		return (CData)(object)new PtcG2CNtf_UpdateEnChouInfo();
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
		((IOctetsStream)(object)cOctetsStream).Marshal(m_oEnChouInfo);
		return os;
	}

	/// <summary>
	/// UnMarshal writes into the existing m_oEnChouInfo instead of allocating a new object, so this
	/// method never replaces the field's object.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).UnMarshal((CData)(object)m_oEnChouInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_UpdateEnChouInfo{");
		((IStringBuilder)cStringBuilder).Marshal("m_oEnChouInfo = ");
		((IStringBuilder)cStringBuilder).Marshal(m_oEnChouInfo);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
