/*
 * Keeps an account's elite-match values in eight plain fields and gives them the same lifecycle as
 * the other CData types. The constructor and Clear share one set of defaults. Marshal and
 * UnMarshal do a fixed-order binary write and read, Clone is built from that round trip, and
 * MarshalString produces a labelled text dump.
 */
using OBBENOR;

/// <summary>
/// 帐号竞技赛信息
/// </summary>
public class AccountEliteMatchInfo : CData
{
	public uint m_dwRespect;
	/// <summary>
	/// Held in a byte, so the count ranges from 0 to 255, and arithmetic on it wraps past 255 in
	/// C#'s default unchecked context.
	/// </summary>
	public byte m_btPayRespectCount;
	public uint m_dwPayRespectTime;
	public ushort m_wTitleID;
	public uint m_dwChooseTitleTime;
	public uint m_dwSeason;
	public bool m_bRegistered;
	public uint m_dwHeroID;

	public AccountEliteMatchInfo()
	{
		m_dwRespect = 0;
		m_btPayRespectCount = 0;
		m_dwPayRespectTime = 0;
		m_wTitleID = 0;
		m_dwChooseTitleTime = 0;
		m_dwSeason = 0;
		m_bRegistered = false;
		m_dwHeroID = 0;
	}

	public override void Clear()
	{
		m_dwRespect = 0;
		m_btPayRespectCount = 0;
		m_dwPayRespectTime = 0;
		m_wTitleID = 0;
		m_dwChooseTitleTime = 0;
		m_dwSeason = 0;
		m_bRegistered = false;
		m_dwHeroID = 0;
	}

	public override CData CreateData()
	{
		AccountEliteMatchInfo ret = new AccountEliteMatchInfo();
		return ret;
	}

	/// <summary>
	/// Every field handled by both Marshal and UnMarshal reaches the new object; anything else
	/// keeps its constructor default.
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
		objStream.Marshal(this.m_dwRespect);
		objStream.Marshal(this.m_btPayRespectCount);
		objStream.Marshal(this.m_dwPayRespectTime);
		objStream.Marshal(this.m_wTitleID);
		objStream.Marshal(this.m_dwChooseTitleTime);
		objStream.Marshal(this.m_dwSeason);
		objStream.Marshal(this.m_bRegistered);
		objStream.Marshal(this.m_dwHeroID);
		return os;
	}

	/// <summary>
	/// Mirrors Marshal field for field; the registered flag sits between the season and the hero
	/// ID, so its position must match on both sides or the hero ID is read from the wrong bytes.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream objStream = (COctetsStream)os;
		objStream.UnMarshal(ref this.m_dwRespect);
		objStream.UnMarshal(ref this.m_btPayRespectCount);
		objStream.UnMarshal(ref this.m_dwPayRespectTime);
		objStream.UnMarshal(ref this.m_wTitleID);
		objStream.UnMarshal(ref this.m_dwChooseTitleTime);
		objStream.UnMarshal(ref this.m_dwSeason);
		objStream.UnMarshal(ref this.m_bRegistered);
		objStream.UnMarshal(ref this.m_dwHeroID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder objSb = (CStringBuilder)sb;
		objSb.Marshal("AccountEliteMatchInfo{");
		objSb.Marshal("m_dwRespect = ");
		objSb.Marshal(this.m_dwRespect);
		objSb.Marshal(", m_btPayRespectCount = ");
		// The count is widened to int before it is appended.
		objSb.Marshal((int)this.m_btPayRespectCount);
		objSb.Marshal(", m_dwPayRespectTime = ");
		objSb.Marshal(this.m_dwPayRespectTime);
		objSb.Marshal(", m_wTitleID = ");
		objSb.Marshal(this.m_wTitleID);
		objSb.Marshal(", m_dwChooseTitleTime = ");
		objSb.Marshal(this.m_dwChooseTitleTime);
		objSb.Marshal(", m_dwSeason = ");
		objSb.Marshal(this.m_dwSeason);
		objSb.Marshal(", m_bRegistered = ");
		objSb.Marshal(this.m_bRegistered);
		objSb.Marshal(", m_dwHeroID = ");
		objSb.Marshal(this.m_dwHeroID);
		objSb.Marshal("}");
		return sb;
	}

}
