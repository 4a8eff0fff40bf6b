/*
 * Defines four CData types: GodblessArg and GodblessWeaponAndItem each carry two uint IDs,
 * GodblessItem carries a GUID, an item ID, a uint m_dwExpire and a new flag, and GodblessRes pairs
 * an ECliRetCode with a nested GodcastInfo. Every class writes and reads its fields in the same
 * fixed order on a COctetsStream, clones by round-tripping through a new stream, and prints itself
 * through CStringBuilder. GodblessRes is the only one here that holds another CData object, which
 * it creates once and then fills or clears in place.
 */
using OBBENOR;

public class GodblessArg : CData
{
	public uint m_dwWeaponID;
	public uint m_dwGUID;

	public GodblessArg()
	{
		m_dwWeaponID = 0;
		m_dwGUID = 0;	
	}

	public override void Clear()
	{
		m_dwWeaponID = 0;
		m_dwGUID = 0;
	}

	public override CData CreateData() { return new GodblessArg(); }
	/// <summary>
	/// Writes this object into a new stream and reads it back into a fresh instance from
	/// CreateData.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// The weapon ID comes first, then the GUID, and UnMarshal reads them in that order.
		o.Marshal(m_dwWeaponID);
		o.Marshal(m_dwGUID);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwWeaponID);
		o.UnMarshal(ref m_dwGUID);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GodblessArg{");
		o.Marshal("m_dwWeaponID = "); o.Marshal(m_dwWeaponID);
		o.Marshal(", m_dwGUID = "); o.Marshal(m_dwGUID);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}

public class GodblessItem : CData
{
	public uint m_dwGUID;
	public uint m_dwItemID;
	public uint m_dwExpire;
	public bool m_bNew;

	public GodblessItem()
	{
		m_dwGUID = 0;
		m_dwItemID = 0;
		m_dwExpire = 0;
		m_bNew = false;	
	}

	public override void Clear()
	{
		m_dwGUID = 0;
		m_dwItemID = 0;
		m_dwExpire = 0;
		m_bNew = false;
	}

	public override CData CreateData() { return new GodblessItem(); }
	/// <summary>
	/// Round-trips all four fields into a new instance through a fresh stream.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// GUID, item ID, m_dwExpire, then the flag; changing this sequence requires the same
		// change in UnMarshal.
		o.Marshal(m_dwGUID);
		o.Marshal(m_dwItemID);
		o.Marshal(m_dwExpire);
		o.Marshal(m_bNew);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwGUID);
		o.UnMarshal(ref m_dwItemID);
		o.UnMarshal(ref m_dwExpire);
		o.UnMarshal(ref m_bNew);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GodblessItem{");
		o.Marshal("m_dwGUID = "); o.Marshal(m_dwGUID);
		o.Marshal(", m_dwItemID = "); o.Marshal(m_dwItemID);
		o.Marshal(", m_dwExpire = "); o.Marshal(m_dwExpire);
		o.Marshal(", m_bNew = "); o.Marshal(m_bNew);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}

public class GodblessRes : CData
{
	public ECliRetCode m_eErrCode;
	public GodcastInfo m_oGodcastInfo;

	public GodblessRes()
	{
		// A new or cleared instance reports ECRC_SUCCESS until a different code is set.
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		// The nested object is created here, and the shown methods never reassign it; Clear and
		// UnMarshal both operate on this instance.
		m_oGodcastInfo = new GodcastInfo();	
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		// Resets the nested object in place, so references to it held elsewhere stay valid.
		m_oGodcastInfo.Clear();
	}

	public override CData CreateData() { return new GodblessRes(); }
	/// <summary>
	/// CreateData runs the constructor, so the copy gets its own GodcastInfo, which UnMarshal then
	/// fills from the stream.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// The error code is written before the nested object, and UnMarshal reads them in the same
		// order.
		o.Marshal(m_eErrCode);
		o.Marshal(m_oGodcastInfo);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_eErrCode);
		// Reads into the existing m_oGodcastInfo, so the field must not be null when this runs.
		o.UnMarshal(m_oGodcastInfo);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GodblessRes{");
		// Enum ToString writes the member name, such as ECRC_SUCCESS, rather than its numeric
		// value.
		o.Marshal("m_eErrCode = "); o.Marshal(m_eErrCode.ToString());
		o.Marshal(", m_oGodcastInfo = "); o.Marshal(m_oGodcastInfo);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}

public class GodblessWeaponAndItem : CData
{
	public uint m_dwWeaponID;
	public uint m_dwGodblessID;

	public GodblessWeaponAndItem()
	{
		m_dwWeaponID = 0;
		m_dwGodblessID = 0;	
	}

	public override void Clear()
	{
		m_dwWeaponID = 0;
		m_dwGodblessID = 0;
	}

	public override CData CreateData() { return new GodblessWeaponAndItem(); }
	/// <summary>
	/// Round-trips both IDs into a fresh instance through a new stream.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// The weapon ID is written before m_dwGodblessID; the read order in UnMarshal must match.
		o.Marshal(m_dwWeaponID);
		o.Marshal(m_dwGodblessID);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// Reads back in the order Marshal writes, the weapon ID first.
		o.UnMarshal(ref m_dwWeaponID);
		o.UnMarshal(ref m_dwGodblessID);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GodblessWeaponAndItem{");
		o.Marshal("m_dwWeaponID = "); o.Marshal(m_dwWeaponID);
		o.Marshal(", m_dwGodblessID = "); o.Marshal(m_dwGodblessID);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}
