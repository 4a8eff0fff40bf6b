/*
 * Holds one account's identity and profile values and carries them through the byte stream and
 * text builder that the other CData types also use. The constructor and Clear set the same
 * defaults. Marshal and UnMarshal walk the fields in one fixed order, and Clone chains the two
 * through a fresh stream into a blank instance from CreateData.
 */
using OBBENOR;

public class AccountBriefInfo : CData
{
	public ulong m_qwAccountID;
	public ushort m_wSrcZoneID;
	public ushort m_wBirthZoneID;
	public string m_strUserIdentity;
	public string m_strActivateCode;
	public string m_strAccountName;
	public uint m_dwHeadImageID;
	public ESex m_eSex;
	public ushort m_wLevel;
	public byte m_btVipLevel;
	public uint m_dwFrozenTime;

	/// <summary>
	/// Strings start empty rather than null, and the sex starts as ESEX_INVALIDE; Clear repeats
	/// these exact values, so a change to one default belongs in both places.
	/// </summary>
	public AccountBriefInfo()
	{
		m_qwAccountID = 0;
		m_wSrcZoneID = 0;
		m_wBirthZoneID = 0;
		m_strUserIdentity = "";
		m_strActivateCode = "";
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_eSex = ESex.ESEX_INVALIDE;
		m_wLevel = 0;
		m_btVipLevel = 0;
		m_dwFrozenTime = 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0;
		m_wSrcZoneID = 0;
		m_wBirthZoneID = 0;
		m_strUserIdentity = "";
		m_strActivateCode = "";
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_eSex = ESex.ESEX_INVALIDE;
		m_wLevel = 0;
		m_btVipLevel = 0;
		m_dwFrozenTime = 0;
	}

	public override CData CreateData()
	{
		AccountBriefInfo ret = new AccountBriefInfo();
		return ret;
	}

	/// <summary>
	/// The copy is a round trip: this object is written to a new stream and read back into the
	/// blank one from CreateData, so any field missing from Marshal or UnMarshal keeps its default
	/// in the clone.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);

		CData ret = this.CreateData();
		os.UnMarshal(ret);

		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream objStream = (COctetsStream)os;
		objStream.Marshal(this.m_qwAccountID);
		objStream.Marshal(this.m_wSrcZoneID);
		objStream.Marshal(this.m_wBirthZoneID);
		objStream.Marshal(this.m_strUserIdentity);
		objStream.Marshal(this.m_strActivateCode);
		objStream.Marshal(this.m_strAccountName);
		objStream.Marshal(this.m_dwHeadImageID);
		objStream.Marshal(this.m_eSex);
		objStream.Marshal(this.m_wLevel);
		objStream.Marshal(this.m_btVipLevel);
		objStream.Marshal(this.m_dwFrozenTime);
		return os;
	}

	/// <summary>
	/// Reads fields by position in the order Marshal writes them, account ID first and frozen time
	/// last; adding, dropping or moving a field on only one side shifts every later read. Any
	/// stream that is not a COctetsStream fails at the cast.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream objStream = (COctetsStream)os;
		objStream.UnMarshal(ref this.m_qwAccountID);
		objStream.UnMarshal(ref this.m_wSrcZoneID);
		objStream.UnMarshal(ref this.m_wBirthZoneID);
		objStream.UnMarshal(ref this.m_strUserIdentity);
		objStream.UnMarshal(ref this.m_strActivateCode);
		objStream.UnMarshal(ref this.m_strAccountName);
		objStream.UnMarshal(ref this.m_dwHeadImageID);
		objStream.UnMarshal(ref this.m_eSex);
		objStream.UnMarshal(ref this.m_wLevel);
		objStream.UnMarshal(ref this.m_btVipLevel);
		objStream.UnMarshal(ref this.m_dwFrozenTime);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder objSb = (CStringBuilder)sb;
		objSb.Marshal("AccountBriefInfo{");
		objSb.Marshal("m_qwAccountID = ");
		objSb.Marshal(this.m_qwAccountID);
		objSb.Marshal(", m_wSrcZoneID = ");
		objSb.Marshal(this.m_wSrcZoneID);
		objSb.Marshal(", m_wBirthZoneID = ");
		objSb.Marshal(this.m_wBirthZoneID);
		objSb.Marshal(", m_strUserIdentity = ");
		objSb.Marshal(this.m_strUserIdentity);
		objSb.Marshal(", m_strActivateCode = ");
		objSb.Marshal(this.m_strActivateCode);
		objSb.Marshal(", m_strAccountName = ");
		objSb.Marshal(this.m_strAccountName);
		objSb.Marshal(", m_dwHeadImageID = ");
		objSb.Marshal(this.m_dwHeadImageID);
		objSb.Marshal(", m_eSex = ");
		// ToString puts the enum's member name in the text, or its number when the value matches
		// no member.
		objSb.Marshal(this.m_eSex.ToString());
		objSb.Marshal(", m_wLevel = ");
		objSb.Marshal(this.m_wLevel);
		objSb.Marshal(", m_btVipLevel = ");
		objSb.Marshal((int)this.m_btVipLevel);
		objSb.Marshal(", m_dwFrozenTime = ");
		objSb.Marshal(this.m_dwFrozenTime);
		objSb.Marshal("}");
		return sb;
	}

}
