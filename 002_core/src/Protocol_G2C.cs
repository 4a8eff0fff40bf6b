/*
 * Client-side handlers for server acknowledgements about hero development. Each class is a
 * CProtocol with a fixed type number, its wire fields and a Process method that casts the network
 * callback to CCore and applies the reply to the account. The replies update hero kungfu slots,
 * skill levels, awakening levels, clothes or the daily skill-point purchase count. All of them
 * except the clothes reply then refresh hero notices or post a message. Marshal and UnMarshal
 * write and read the fields in one fixed order. Clone copies through that round trip, and Clear
 * restores constructor defaults so an instance can be reused.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

// 请求自动分配武功
public class PtcG2CAck_AutoAddKungfu : CProtocol
{
    /// <summary>
    /// Same value as the 607 passed to the base constructor below; the two are written separately
    /// and have to agree.
    /// </summary>
    public const uint PROTOCOL_TYPE = 607U; // 协议类型

    /// <summary>
    /// Written first on the wire; Process below applies the kungfu map without reading it.
    /// </summary>
    public ECliRetCode m_eErrCode;
    public uint m_dwTemplateID; // 武将唯一ID
    /// <summary>
    /// Kungfu entries keyed by slot; SortedDictionary enumerates them in EKungfuPos order
    /// regardless of insertion order.
    /// </summary>
    public SortedDictionary<EKungfuPos, uint> m_oKungfuInfo;
    /// <summary>
    /// Passes the received map reference itself to HeroDevelop for this hero, then refreshes that
    /// hero's notice; the notice step runs after the data update so it sees the new slots.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
        pCore.GetAccount().HeroDevelop.UpdateKungfuInfo(m_dwTemplateID, this.m_oKungfuInfo);
        pCore.NoticeProcessor.UpdateHeroNotice(m_dwTemplateID, true);
    }
	public PtcG2CAck_AutoAddKungfu()
		: base(607)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwTemplateID = 0;
		// Created here so UnMarshal, which fills it without ref, always has an existing dictionary
		// to write into.
		m_oKungfuInfo = new SortedDictionary<EKungfuPos,uint>( );
	}

	public override string GetName()
	{
		return "PtcG2CAck_AutoAddKungfu";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwTemplateID = 0;
		// Empties the dictionary instead of replacing it, keeping the instance that UnMarshal
		// fills.
		m_oKungfuInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_AutoAddKungfu();
	}

	public override CData Clone()
	{
		// Copies by serialization: this object is written into a new stream and read back into a
		// fresh instance from CreateData, so the copy gets its own dictionary filled with the same
		// entries.
		COctetsStream oStream = new COctetsStream();
		CData pNewProtocol = this.CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(pNewProtocol);

		return pNewProtocol;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast throws InvalidCastException if a stream of another type is passed in.
		COctetsStream cs = (COctetsStream)os;

		// Order is error code, template id, map; UnMarshal reads in exactly this order, so
		// reordering one side without the other misreads every following field.
		cs.Marshal(this.m_eErrCode);
		cs.Marshal(this.m_dwTemplateID);
		cs.Marshal(this.m_oKungfuInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.UnMarshal(ref this.m_eErrCode);
		cs.UnMarshal(ref this.m_dwTemplateID);
		// No ref here: entries are added to the existing m_oKungfuInfo, which is why the
		// constructor and Clear never leave it null.
		cs.UnMarshal(this.m_oKungfuInfo);
		return os;
	}

// Utility/MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Builds a one-line debug text of the form PtcG2CAck_AutoAddKungfu{m_eErrCode = <enum
		// name>, m_dwTemplateID = <id>, m_oKungfuInfo = <map>}; the enum goes through ToString, so
		// its name is printed, not its number.
		CStringBuilder csb = (CStringBuilder)sb;

		// 封包头
		csb.Marshal("PtcG2CAck_AutoAddKungfu{");

		// 封包体
		csb.Marshal("m_eErrCode = ");
		csb.Marshal(m_eErrCode.ToString());
		csb.Marshal(", m_dwTemplateID = ");
		csb.Marshal(this.m_dwTemplateID);
		csb.Marshal(", m_oKungfuInfo = ");
		csb.Marshal( this.m_oKungfuInfo );
		
		// 封包尾
		csb.Marshal("}");

		return sb;
	}
}

// 请求发送提升武功熟练度 
public class PtcG2CAck_AutoSkillLevelup : CProtocol
{
    public const uint PROTOCOL_TYPE = 603U; // 协议类型

    public ECliRetCode m_eErrCode;
    public uint m_dwTemplateID; // 武将唯一ID
    public List<SkillInfo> m_oSkillLevel; // 当前武将-Key/技能ID-Value/熟练度
    /// <summary>
    /// Same flow as the kungfu reply: the skill list reference goes to HeroDevelop for this hero,
    /// then the hero notice is refreshed, without reading m_eErrCode.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
        pCore.GetAccount().HeroDevelop.UpdateSkillLevel(m_dwTemplateID, this.m_oSkillLevel);
        pCore.NoticeProcessor.UpdateHeroNotice(m_dwTemplateID, true);
    }
	public PtcG2CAck_AutoSkillLevelup()
		: base(603)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwTemplateID = 0;
		// Created here because UnMarshal fills this list in place rather than assigning a new one.
		m_oSkillLevel = new List<SkillInfo>( );
	}

	public override string GetName()
	{
		return "PtcG2CAck_AutoSkillLevelup";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwTemplateID = 0;
		// Clears the list in place so later unmarshalling reuses the same object.
		m_oSkillLevel.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_AutoSkillLevelup();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pNewProtocol = this.CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(pNewProtocol);

		return pNewProtocol;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.Marshal(this.m_eErrCode);
		cs.Marshal(this.m_dwTemplateID);
		// Same order as UnMarshal: error code, template id, skill list.
		cs.Marshal(this.m_oSkillLevel);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.UnMarshal(ref this.m_eErrCode);
		cs.UnMarshal(ref this.m_dwTemplateID);
		cs.UnMarshal(this.m_oSkillLevel);
		return os;
	}

// Utility/MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;

		// 封包头
		csb.Marshal("PtcG2CAck_AutoSkillLevelup{");

		// 封包体
		csb.Marshal("m_eErrCode = ");
		csb.Marshal(m_eErrCode.ToString());
		csb.Marshal(", m_dwTemplateID = ");
		csb.Marshal(this.m_dwTemplateID);
		csb.Marshal(", m_oSkillLevel = ");
		csb.Marshal( this.m_oSkillLevel );
		
		// 封包尾
		csb.Marshal("}");

		return sb;
	}
}

// 宠物神器觉醒
public class PtcG2CAck_AwakeEquip : CProtocol
{
    public const uint PROTOCOL_TYPE = 879U; // 协议类型

    public ECliRetCode m_eErrCode;
    public uint m_dwHeroID;
    /// <summary>
    /// Returns without any change unless the code is ECRC_SUCCESS and the account knows the hero; a
    /// reply for an unknown hero id is dropped silently.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
        if (m_eErrCode != ECliRetCode.ECRC_SUCCESS)
            return;

        HeroInfo pHero = pCore.Account.GetSingleHero(m_dwHeroID);
        if (pHero == null)
            return;

        // Assigns 1 rather than incrementing, so a repeated reply for the same hero still leaves
        // the level at 1.
        pHero.m_wExclusiveEquipLevel = 1;

        // Runs only after the level has been set, so the awake notice reflects the new value.
        pCore.NoticeProcessor.UpdateHeroAwakeNotice(m_dwHeroID);
    }
	public PtcG2CAck_AwakeEquip()
		: base(879)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwHeroID = 0;
	}

	public override string GetName()
	{
		return "PtcG2CAck_AwakeEquip";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwHeroID = 0;
	}

	/// <summary>
	/// Returns true; AutoAddKungfu and AutoSkillLevelup in this file do not override IsCanCache.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_AwakeEquip();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pNewProtocol = this.CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(pNewProtocol);

		return pNewProtocol;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.Marshal(this.m_eErrCode);
		cs.Marshal(this.m_dwHeroID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.UnMarshal(ref this.m_eErrCode);
		cs.UnMarshal(ref this.m_dwHeroID);
		return os;
	}

// Utility/MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;

		// 封包头
		csb.Marshal("PtcG2CAck_AwakeEquip{");

		// 封包体
		csb.Marshal("m_eErrCode = ");
		csb.Marshal(m_eErrCode.ToString());
		csb.Marshal(", m_dwHeroID = ");
		csb.Marshal(this.m_dwHeroID);
		
		// 封包尾
		csb.Marshal("}");

		return sb;
	}
}

// 宠物绝学觉醒
public class PtcG2CAck_AwakeKungfu : CProtocol
{
    public const uint PROTOCOL_TYPE = 881U; // 协议类型

    public ECliRetCode m_eErrCode;
    public uint m_dwHeroID; // 武将唯一ID
    /// <summary>
    /// Same guards as the equip reply: failure codes and unknown heroes end here with no state
    /// change.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
        if (m_eErrCode != ECliRetCode.ECRC_SUCCESS)
            return;

        HeroInfo pHero = pCore.Account.GetSingleHero(m_dwHeroID);
        if (pHero == null)
            return;

        // Fixed value 1, not an increment, so duplicate replies are harmless to the level.
        pHero.m_wExclusiveKungfuLevel = 1;
        pCore.NoticeProcessor.UpdateHeroAwakeNotice(m_dwHeroID);
    }
	public PtcG2CAck_AwakeKungfu()
		: base(881)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwHeroID = 0;
	}

	public override string GetName()
	{
		return "PtcG2CAck_AwakeKungfu";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwHeroID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_AwakeKungfu();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pNewProtocol = this.CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(pNewProtocol);

		return pNewProtocol;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.Marshal(this.m_eErrCode);
		cs.Marshal(this.m_dwHeroID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.UnMarshal(ref this.m_eErrCode);
		cs.UnMarshal(ref this.m_dwHeroID);
		return os;
	}

// Utility/MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;

		// 封包头
		csb.Marshal("PtcG2CAck_AwakeKungfu{");

		// 封包体
		csb.Marshal("m_eErrCode = ");
		csb.Marshal(m_eErrCode.ToString());
		csb.Marshal(", m_dwHeroID = ");
		csb.Marshal(this.m_dwHeroID);
		
		// 封包尾
		csb.Marshal("}");

		return sb;
	}
}

// 发送提升武学阅历请求的应答
public class PtcG2CAck_BuySkillPoint : CProtocol
{
    public const uint PROTOCOL_TYPE = 161U; // 协议类型

    public ECliRetCode m_eErrCode; // 错误码
    public ushort m_wBuySkillPointTimes; // 已经购买次数
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
        // The count is stored first, whatever the error code says; the error code itself reaches
        // other code only through the posted BuySkillPointMessage.
        pCore.Account.UpdateTodaySkillBuyCount(m_wBuySkillPointTimes);
        BuySkillPointMessage msg = new BuySkillPointMessage(m_eErrCode);
        pCore.MessageDispatcher.PostMessage(msg);
    }
	public PtcG2CAck_BuySkillPoint()
		: base(161)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wBuySkillPointTimes = 0;
	}

	public override string GetName()
	{
		return "PtcG2CAck_BuySkillPoint";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wBuySkillPointTimes = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_BuySkillPoint();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pNewProtocol = this.CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(pNewProtocol);

		return pNewProtocol;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.Marshal(this.m_eErrCode);
		cs.Marshal(this.m_wBuySkillPointTimes);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.UnMarshal(ref this.m_eErrCode);
		cs.UnMarshal(ref this.m_wBuySkillPointTimes);
		return os;
	}

// Utility/MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;

		// 封包头
		csb.Marshal("PtcG2CAck_BuySkillPoint{");

		// 封包体
		csb.Marshal("m_eErrCode = ");
		csb.Marshal(m_eErrCode.ToString());
		csb.Marshal(", m_wBuySkillPointTimes = ");
		csb.Marshal(this.m_wBuySkillPointTimes);
		
		// 封包尾
		csb.Marshal("}");

		return sb;
	}
}

// 换装返回
public class PtcG2CAck_ChangeClothesID : CProtocol
{
    public const uint PROTOCOL_TYPE = 913U; // 协议类型

    public uint m_dwHeroID;
    public ushort m_wClothesID;
    public ECliRetCode m_eErrCode;
    /// <summary>
    /// On success for a known hero, copies the clothes id onto the hero; unlike the other replies
    /// here, no notice is refreshed and no message posted.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
        if (m_eErrCode != ECliRetCode.ECRC_SUCCESS)
            return;

        HeroInfo pHero = pCore.Account.GetSingleHero(m_dwHeroID);
        if (pHero == null)
            return;

        // Overwrites with the server's value, so a reply carrying 0 sets the hero's clothes id to
        // 0.
        pHero.m_wClothesID = m_wClothesID;
    }
	public PtcG2CAck_ChangeClothesID()
		: base(913)
	{
		m_dwHeroID = 0;
		m_wClothesID = 0;
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override string GetName()
	{
		return "PtcG2CAck_ChangeClothesID";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_dwHeroID = 0;
		m_wClothesID = 0;
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_ChangeClothesID();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pNewProtocol = this.CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(pNewProtocol);

		return pNewProtocol;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		// Unlike the other classes in this file, the error code comes last; Marshal, UnMarshal and
		// MarshalString all keep hero id, clothes id, error code.
		cs.Marshal(this.m_dwHeroID);
		cs.Marshal(this.m_wClothesID);
		cs.Marshal(this.m_eErrCode);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.UnMarshal(ref this.m_dwHeroID);
		cs.UnMarshal(ref this.m_wClothesID);
		cs.UnMarshal(ref this.m_eErrCode);
		return os;
	}

// Utility/MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;

		// 封包头
		csb.Marshal("PtcG2CAck_ChangeClothesID{");

		// 封包体
		csb.Marshal("m_dwHeroID = ");
		csb.Marshal(this.m_dwHeroID);
		csb.Marshal(", m_wClothesID = ");
		csb.Marshal(this.m_wClothesID);
		csb.Marshal(", m_eErrCode = ");
		csb.Marshal(m_eErrCode.ToString());
		
		// 封包尾
		csb.Marshal("}");

		return sb;
	}
}
