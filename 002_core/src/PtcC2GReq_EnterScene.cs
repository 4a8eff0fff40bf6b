/*
 * PtcC2GReq_EnterScene is protocol type 139 and carries a map ID and a nested EnterSceneInfo. The
 * nested object is created once in the constructor, emptied by Clear, and filled in place by
 * UnMarshal. Marshal writes the map ID before the nested object, and UnMarshal reads them in that
 * same order.
 */
using OBBENOR;

public class PtcC2GReq_EnterScene : CProtocol
{
	public const uint PROTOCOL_TYPE = 139u;

	public ushort m_wMapID;

	/// <summary>
	/// This field is never reassigned after the constructor. Clear and UnMarshal both work on this
	/// same instance.
	/// </summary>
	public EnterSceneInfo m_oEnterSceneInfo;

	public PtcC2GReq_EnterScene()
		: base(139u)
	{
		m_wMapID = 0;
		m_oEnterSceneInfo = new EnterSceneInfo();
	}

	public override string GetName()
	{
		return "PtcC2GReq_EnterScene";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_wMapID = 0;
		// The nested object clears itself instead of being replaced, so a reference to it taken
		// elsewhere stays valid.
		m_oEnterSceneInfo.Clear();
	}

	/// <summary>
	/// This type does not override IsCanCache, unlike every other protocol in this set, so it uses
	/// the base class behaviour.
	/// </summary>
	public override CData CreateData()
	{
		return new PtcC2GReq_EnterScene();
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
		cOctetsStream.Marshal(m_wMapID);
		// The nested object's own Marshal decides its bytes. They follow the two bytes of the
		// ushort map ID.
		cOctetsStream.Marshal(m_oEnterSceneInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_wMapID);
		cOctetsStream.UnMarshal(m_oEnterSceneInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_EnterScene{");
		cStringBuilder.Marshal("m_wMapID = ");
		cStringBuilder.Marshal(m_wMapID);
		cStringBuilder.Marshal(", m_oEnterSceneInfo = ");
		cStringBuilder.Marshal(m_oEnterSceneInfo);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
