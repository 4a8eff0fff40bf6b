/*
 * A configuration record made of ids, strings, flags, counters and three id lists. As with the
 * other records, Marshal and UnMarshal walk all twenty-four fields in declaration order. Clone
 * copies the record by a round trip through a stream into a fresh instance. MarshalString prints
 * each field by name.
 */
using System.Collections.Generic;
using OBBENOR;

public class SShopTypeConf : CData
{
	public ushort m_wShopTypeID;
	public bool m_bIsThemeShop;
	/// <summary>
	/// Both strings start as "" rather than null, in the constructor and again in Clear. A freshly
	/// built or cleared record therefore never holds null in these fields.
	/// </summary>
	public string m_strShopName;
	public string m_strThemeShopDesc;
	/// <summary>
	/// The three lists (this one, m_oRefreshHour and m_oCurrencyItemID) are allocated once and are
	/// only emptied by Clear. UnMarshal receives them without ref and fills the existing objects.
	/// </summary>
	public List<uint> m_oMainSellItemID;
	public uint m_dwShopIcon;
	public ushort m_wGoodsCount;
	/// <summary>
	/// The per-category minimums are stored as read. This class never compares them with each other
	/// or with m_wGoodsCount.
	/// </summary>
	public ushort m_wFragmentMinCount;
	public ushort m_wWuXueMinCount;
	public ushort m_wEquipMinCount;
	public ushort m_wGoldItemMinCount;
	public ushort m_wMedicineMinCount;
	public ushort m_wOtherMinCount;
	public List<ushort> m_oRefreshHour;
	public ushort m_wRefreshCount;
	/// <summary>
	/// The two byte fields (this one and m_btShowRemain) are passed as bytes to Marshal and
	/// UnMarshal, but MarshalString casts them to int.
	/// </summary>
	public byte m_btVipLevelReq;
	public bool m_bCanManualRefersh;
	public ushort m_wLivingTime;
	public ushort m_wApprearNeedTili;
	public ushort m_wCampaignID;
	public uint m_dwChangeCost;
	public uint m_dwRefreshItemID;
	public List<uint> m_oCurrencyItemID;
	public byte m_btShowRemain;

	public SShopTypeConf ()
	{
		m_wShopTypeID = (ushort)0;
		m_bIsThemeShop = false;
		m_strShopName = "";
		m_strThemeShopDesc = "";
		m_oMainSellItemID = new List<uint> ();
		m_dwShopIcon = (uint)0;
		m_wGoodsCount = (ushort)0;
		m_wFragmentMinCount = (ushort)0;
		m_wWuXueMinCount = (ushort)0;
		m_wEquipMinCount = (ushort)0;
		m_wGoldItemMinCount = (ushort)0;
		m_wMedicineMinCount = (ushort)0;
		m_wOtherMinCount = (ushort)0;
		m_oRefreshHour = new List<ushort> ();
		m_wRefreshCount = (ushort)0;
		m_btVipLevelReq = (byte)0;
		m_bCanManualRefersh = false;
		m_wLivingTime = (ushort)0;
		m_wApprearNeedTili = (ushort)0;
		m_wCampaignID = (ushort)0;
		m_dwChangeCost = (uint)0;
		m_dwRefreshItemID = (uint)0;
		m_oCurrencyItemID = new List<uint> ();
		m_btShowRemain = (byte)0;
	}

	public override void Clear ()
	{
		m_wShopTypeID = (ushort)0;
		m_bIsThemeShop = false;
		m_strShopName = "";
		m_strThemeShopDesc = "";
		m_oMainSellItemID.Clear ();
		m_dwShopIcon = (uint)0;
		m_wGoodsCount = (ushort)0;
		m_wFragmentMinCount = (ushort)0;
		m_wWuXueMinCount = (ushort)0;
		m_wEquipMinCount = (ushort)0;
		m_wGoldItemMinCount = (ushort)0;
		m_wMedicineMinCount = (ushort)0;
		m_wOtherMinCount = (ushort)0;
		m_oRefreshHour.Clear ();
		m_wRefreshCount = (ushort)0;
		m_btVipLevelReq = (byte)0;
		m_bCanManualRefersh = false;
		m_wLivingTime = (ushort)0;
		m_wApprearNeedTili = (ushort)0;
		m_wCampaignID = (ushort)0;
		m_dwChangeCost = (uint)0;
		m_dwRefreshItemID = (uint)0;
		m_oCurrencyItemID.Clear ();
		m_btShowRemain = (byte)0;
	}

	public override CData CreateData ()
	{
		return new SShopTypeConf ();
	}

	public override CData Clone ()
	{
		COctetsStream os = new COctetsStream ();
		CData clone = CreateData ();
		os.Marshal (this);
		os.UnMarshal (clone);
		return clone;
	}

	public override IOctetsStream Marshal (IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		// The order here is the serialized layout. Inserting or moving a field must be mirrored at
		// the same position in UnMarshal, or every later field is read from the wrong place.
		os.Marshal (m_wShopTypeID);
		os.Marshal (m_bIsThemeShop);
		os.Marshal (m_strShopName);
		os.Marshal (m_strThemeShopDesc);
		os.Marshal (m_oMainSellItemID);
		os.Marshal (m_dwShopIcon);
		os.Marshal (m_wGoodsCount);
		os.Marshal (m_wFragmentMinCount);
		os.Marshal (m_wWuXueMinCount);
		os.Marshal (m_wEquipMinCount);
		os.Marshal (m_wGoldItemMinCount);
		os.Marshal (m_wMedicineMinCount);
		os.Marshal (m_wOtherMinCount);
		os.Marshal (m_oRefreshHour);
		os.Marshal (m_wRefreshCount);
		os.Marshal (m_btVipLevelReq);
		os.Marshal (m_bCanManualRefersh);
		os.Marshal (m_wLivingTime);
		os.Marshal (m_wApprearNeedTili);
		os.Marshal (m_wCampaignID);
		os.Marshal (m_dwChangeCost);
		os.Marshal (m_dwRefreshItemID);
		os.Marshal (m_oCurrencyItemID);
		os.Marshal (m_btShowRemain);
		return _os_;
	}

	public override IOctetsStream UnMarshal (IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal (ref m_wShopTypeID);
		os.UnMarshal (ref m_bIsThemeShop);
		// The strings are passed by ref, so the stream can assign a new string to each field. The
		// lists below are passed by value and filled in place.
		os.UnMarshal (ref m_strShopName);
		os.UnMarshal (ref m_strThemeShopDesc);
		os.UnMarshal (m_oMainSellItemID);
		os.UnMarshal (ref m_dwShopIcon);
		os.UnMarshal (ref m_wGoodsCount);
		os.UnMarshal (ref m_wFragmentMinCount);
		os.UnMarshal (ref m_wWuXueMinCount);
		os.UnMarshal (ref m_wEquipMinCount);
		os.UnMarshal (ref m_wGoldItemMinCount);
		os.UnMarshal (ref m_wMedicineMinCount);
		os.UnMarshal (ref m_wOtherMinCount);
		os.UnMarshal (m_oRefreshHour);
		os.UnMarshal (ref m_wRefreshCount);
		os.UnMarshal (ref m_btVipLevelReq);
		os.UnMarshal (ref m_bCanManualRefersh);
		os.UnMarshal (ref m_wLivingTime);
		os.UnMarshal (ref m_wApprearNeedTili);
		os.UnMarshal (ref m_wCampaignID);
		os.UnMarshal (ref m_dwChangeCost);
		os.UnMarshal (ref m_dwRefreshItemID);
		os.UnMarshal (m_oCurrencyItemID);
		os.UnMarshal (ref m_btShowRemain);
		return _os_;
	}

	public override IStringBuilder MarshalString (IStringBuilder _os_)
	{
		CStringBuilder os = (CStringBuilder)_os_;
		os.Marshal ("SShopTypeConf{");
		os.Marshal ("m_wShopTypeID = ");
		os.Marshal (m_wShopTypeID);
		os.Marshal (", m_bIsThemeShop = ");
		os.Marshal (m_bIsThemeShop);
		os.Marshal (", m_strShopName = ");
		os.Marshal (m_strShopName);
		os.Marshal (", m_strThemeShopDesc = ");
		os.Marshal (m_strThemeShopDesc);
		os.Marshal (", m_oMainSellItemID = ");
		os.Marshal (m_oMainSellItemID);
		os.Marshal (", m_dwShopIcon = ");
		os.Marshal (m_dwShopIcon);
		os.Marshal (", m_wGoodsCount = ");
		os.Marshal (m_wGoodsCount);
		os.Marshal (", m_wFragmentMinCount = ");
		os.Marshal (m_wFragmentMinCount);
		os.Marshal (", m_wWuXueMinCount = ");
		os.Marshal (m_wWuXueMinCount);
		os.Marshal (", m_wEquipMinCount = ");
		os.Marshal (m_wEquipMinCount);
		os.Marshal (", m_wGoldItemMinCount = ");
		os.Marshal (m_wGoldItemMinCount);
		os.Marshal (", m_wMedicineMinCount = ");
		os.Marshal (m_wMedicineMinCount);
		os.Marshal (", m_wOtherMinCount = ");
		os.Marshal (m_wOtherMinCount);
		os.Marshal (", m_oRefreshHour = ");
		os.Marshal (m_oRefreshHour);
		os.Marshal (", m_wRefreshCount = ");
		os.Marshal (m_wRefreshCount);
		os.Marshal (", m_btVipLevelReq = ");
		// The cast to int hands the value to the overload that accepts int, rather than one picked
		// for byte.
		os.Marshal ((int)m_btVipLevelReq);
		os.Marshal (", m_bCanManualRefersh = ");
		os.Marshal (m_bCanManualRefersh);
		os.Marshal (", m_wLivingTime = ");
		os.Marshal (m_wLivingTime);
		os.Marshal (", m_wApprearNeedTili = ");
		os.Marshal (m_wApprearNeedTili);
		os.Marshal (", m_wCampaignID = ");
		os.Marshal (m_wCampaignID);
		os.Marshal (", m_dwChangeCost = ");
		os.Marshal (m_dwChangeCost);
		os.Marshal (", m_dwRefreshItemID = ");
		os.Marshal (m_dwRefreshItemID);
		os.Marshal (", m_oCurrencyItemID = ");
		os.Marshal (m_oCurrencyItemID);
		os.Marshal (", m_btShowRemain = ");
		// This uses the same int cast as m_btVipLevelReq. The closing brace then ends the text
		// form SShopTypeConf{m_wShopTypeID = ..., ..., m_btShowRemain = ...}.
		os.Marshal ((int)m_btShowRemain);
		os.Marshal ("}");
		return _os_;
	}
}
