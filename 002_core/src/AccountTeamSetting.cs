/*
 * Holds an account's team state: a list of HeroQueueData, three bool flags, a ushort queue config
 * ID and a nested CollectionClientMember. It moves that state to and from a COctetsStream. Marshal
 * and UnMarshal visit the six fields in the same order. Clone relies on that order when it writes
 * this object into a fresh stream and reads it back into a new instance.
 */
using OBBENOR;
using System.Security.Cryptography;

public class AccountTeamSetting : CData
{
	public System.Collections.Generic.List<HeroQueueData> m_oVecHeroQueueData;
	public bool m_bIsReady;
	public bool m_bIsInBattle;
	/// <summary>
	/// Same ushort width as m_wQueueCfgID in PtcC2BReq_FindMapCopyTeam.
	/// </summary>
	public ushort m_wMaxQueueCfgID;
	public CollectionClientMember m_oCollectionClientMember;
	public bool m_bIsPK2V2Ready;

	public AccountTeamSetting()
	{
		m_oVecHeroQueueData = new  System.Collections.Generic.List<HeroQueueData>();
		m_bIsReady = false;
		m_bIsInBattle = false;
		m_wMaxQueueCfgID = (ushort)0;
		m_oCollectionClientMember = new CollectionClientMember();
		m_bIsPK2V2Ready = false;
	}

	/// <summary>
	/// Sets the same defaults as the constructor, but empties the existing list and
	/// CollectionClientMember in place rather than replacing them, so references held elsewhere
	/// stay valid.
	/// </summary>
	public override void Clear()
	{
		m_oVecHeroQueueData.Clear();
		m_bIsReady = false;
		m_bIsInBattle = false;
		m_wMaxQueueCfgID = (ushort)0;
		m_oCollectionClientMember.Clear();
		m_bIsPK2V2Ready = false;
	}




	public override CData CreateData()
	{
		return new AccountTeamSetting();
	}
	/// <summary>
	/// The copy comes from CreateData, so it owns its own list and member object; only what Marshal
	/// writes reaches it.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData oData = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(oData);
		return oData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
		oCOctetsStream.Marshal(m_oVecHeroQueueData);
		oCOctetsStream.Marshal((bool)m_bIsReady);
		oCOctetsStream.Marshal((bool)m_bIsInBattle);
		oCOctetsStream.Marshal((ushort)m_wMaxQueueCfgID);
		oCOctetsStream.Marshal((CData)m_oCollectionClientMember);
		oCOctetsStream.Marshal((bool)m_bIsPK2V2Ready);
		return os;
	}
	/// <summary>
	/// The list and nested member are filled in place without ref, so they must be non-null, as the
	/// constructor ensures; the cast throws InvalidCastException for any other IOctetsStream.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
		oCOctetsStream.UnMarshal(m_oVecHeroQueueData);
		oCOctetsStream.UnMarshal(ref m_bIsReady);
		oCOctetsStream.UnMarshal(ref m_bIsInBattle);
		oCOctetsStream.UnMarshal(ref m_wMaxQueueCfgID);
		oCOctetsStream.UnMarshal((CData)m_oCollectionClientMember);
		oCOctetsStream.UnMarshal(ref m_bIsPK2V2Ready);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder oCStringBuilder = (CStringBuilder)sb;
		oCStringBuilder.Marshal("AccountTeamSetting{");
		oCStringBuilder.Marshal("m_oVecHeroQueueData = ");
		oCStringBuilder.Marshal(m_oVecHeroQueueData);
		oCStringBuilder.Marshal(", m_bIsReady = ");
		oCStringBuilder.Marshal(m_bIsReady);
		oCStringBuilder.Marshal(", m_bIsInBattle = ");
		oCStringBuilder.Marshal(m_bIsInBattle);
		oCStringBuilder.Marshal(", m_wMaxQueueCfgID = ");
		oCStringBuilder.Marshal(m_wMaxQueueCfgID);
		oCStringBuilder.Marshal(", m_oCollectionClientMember = ");
		oCStringBuilder.Marshal((CData)m_oCollectionClientMember);
		oCStringBuilder.Marshal(", m_bIsPK2V2Ready = ");
		oCStringBuilder.Marshal(m_bIsPK2V2Ready);
		oCStringBuilder.Marshal("}");
		return sb;
	}
}
