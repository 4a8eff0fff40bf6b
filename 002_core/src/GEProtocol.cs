/*
 * Defines serializable records and protocol messages for champion matches, champion participation
 * and gambling, hero picks, and chat read tags, channel blocking and chat cooldowns. Every class
 * follows one pattern. Marshal writes each field into a COctetsStream in a fixed order, and
 * UnMarshal reads them back in that same order. Clone copies by marshaling into a new stream and
 * unmarshaling into a blank instance from CreateData. MarshalString renders a Name{field = value,
 * ...} text, and Clear restores the constructor defaults. Fields carry no tags, so the Marshal and
 * UnMarshal orders are the stream layout and must stay in step.
 */
using System;
using System.Collections.Generic;
using OBBENOR;


/// <summary>
/// One match between two accounts: a time value, the winner's id and name, the loser's id and name,
/// and a match count, streamed as six fields in declaration order.
/// </summary>
public class PlayerMatchRecord : CData
{
    public uint m_dwTime;
    public UInt64 m_qwWinAccountID;
    public string m_strWinAccountName;
    public UInt64 m_qwLoseAccountID;
    public string m_strLoseAccountName;
    /// <summary>
    /// A 16-bit count, so it holds 0 to 65535.
    /// </summary>
    public UInt16 m_wMatchCount;


    /// <summary>
    /// Strings start as empty strings rather than null, so Marshal and MarshalString get a real
    /// string even before any field is set.
    /// </summary>
    public PlayerMatchRecord() 
	{ 
		m_dwTime = 0; 
		m_qwWinAccountID = 0; 
		m_strWinAccountName = ""; 
		m_qwLoseAccountID = 0; 
		m_strLoseAccountName = ""; 
		m_wMatchCount = 0; 
	}

	
	/// <summary>
	/// Resets to the same values as the constructor, so a reused instance marshals the same way as
	/// a fresh one.
	/// </summary>
	public override void Clear() 
	{ 
		m_dwTime = 0u; 
		m_qwWinAccountID = 0u; 
		m_strWinAccountName = ""; 
		m_qwLoseAccountID = 0u; 
		m_strLoseAccountName = ""; 
		m_wMatchCount = (UInt16)0; 
	}


	public override CData CreateData() { return new PlayerMatchRecord(); }

	/// <summary>
	/// Copies by round trip: Marshal writes all fields into a new stream, then UnMarshal reads them
	/// into the blank instance. The copy is correct only while Marshal and UnMarshal list the
	/// fields identically.
	/// </summary>
	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        
		CData Cloned = CreateData();

        os.Marshal(this); 
		os.UnMarshal(Cloned); 
		
		return Cloned;
    }


	/// <summary>
	/// The cast means any IOctetsStream other than a COctetsStream throws InvalidCastException.
	/// Order is time, winner id, winner name, loser id, loser name, count.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.Marshal(this.m_dwTime);
		so.Marshal(this.m_qwWinAccountID);
		so.Marshal(this.m_strWinAccountName);
		so.Marshal(this.m_qwLoseAccountID);
		so.Marshal(this.m_strLoseAccountName);
		so.Marshal(this.m_wMatchCount);
		
		return os;
    }

	/// <summary>
	/// Fills this instance in place through ref overloads, in exactly Marshal's order; adding a
	/// field here without the matching Marshal change shifts every later field.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.UnMarshal(ref this.m_dwTime);
        so.UnMarshal(ref this.m_qwWinAccountID);
        so.UnMarshal(ref this.m_strWinAccountName);
        so.UnMarshal(ref this.m_qwLoseAccountID);
        so.UnMarshal(ref this.m_strLoseAccountName);
        so.UnMarshal(ref this.m_wMatchCount);
		
		return os;
    }
	/// <summary>
	/// Labels are literal strings written between the values, so renaming a field does not change
	/// this text unless its label is edited too.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb) 
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("PlayerMatchRecord{");
		so.Marshal("m_dwTime = ");
		so.Marshal(this.m_dwTime);
		so.Marshal(", m_qwWinAccountID = ");
		so.Marshal(this.m_qwWinAccountID);
		so.Marshal(", m_strWinAccountName = ");
		so.Marshal(this.m_strWinAccountName);
		so.Marshal(", m_qwLoseAccountID = ");
		so.Marshal(this.m_qwLoseAccountID);
		so.Marshal(", m_strLoseAccountName = ");
		so.Marshal(this.m_strLoseAccountName);
		so.Marshal(", m_wMatchCount = ");
		so.Marshal(this.m_wMatchCount);
		so.Marshal("}");		
		return sb;
	}

};



/// <summary>
/// Request whose whole payload is one UInt64 account id; the base class receives PROTOCOL_TYPE to
/// tag each instance.
/// </summary>
public class PtcC2BReq_ParticipateChampion : CProtocol
{
    /// <summary>
    /// PROTOCOL_TYPE must be a const, which is static, because instance members are not reachable
    /// in the base constructor call.
    /// </summary>
    public PtcC2BReq_ParticipateChampion() : base(PROTOCOL_TYPE) { m_qwAccountID = (UInt64)0; }
    public override string GetName() { return "PtcC2BReq_ParticipateChampion"; }
    public override ushort GetProfileLevel() { return 3; }
	public override void Clear() { m_qwAccountID = (UInt64)0; }

	public override bool IsCanCache() { return true; }

	public override CData CreateData() { return new PtcC2BReq_ParticipateChampion(); }

	/// <summary>
	/// Only m_qwAccountID travels through the stream; the clone gets its protocol type from its own
	/// constructor, not from the stream.
	/// </summary>
	public override CData Clone()
		{	COctetsStream os = new COctetsStream(); 
		    CData Cloned = CreateData(); 
		    os.Marshal(this); os.UnMarshal(Cloned); 
		    return Cloned; }

	public override IOctetsStream Marshal(IOctetsStream os)
	    {
	    COctetsStream so = (COctetsStream)os;
		so.Marshal(this.m_qwAccountID);
		return os;
	    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
	    {
		COctetsStream so = (COctetsStream)os;
		so.UnMarshal(ref this.m_qwAccountID);
		return os;
	    }
	
    /// <summary>
    /// Type id handed to the base constructor; the three message classes here each use a distinct
    /// value.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1374u;
	//! 1 参加冠军竞猜
    public UInt64 m_qwAccountID;		// 返回给UtilityServer的账号ID
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("PtcC2BReq_ParticipateChampion{");
		so.Marshal("m_qwAccountID = ");
		so.Marshal(this.m_qwAccountID);
		so.Marshal("}");		
		return sb;
	}
};


/// <summary>
/// Same shape as the participate request, with one UInt64 payload naming the target account, but
/// with its own PROTOCOL_TYPE and profile level.
/// </summary>
public class PtcC2GReq_GambleChampion : CProtocol
{
    public PtcC2GReq_GambleChampion() : base(PROTOCOL_TYPE) { m_qwTargetAccountID = (UInt64)0; }
    public override string GetName() { return "PtcC2GReq_GambleChampion"; }
    public override ushort GetProfileLevel() { return 0; }
	public override void Clear() { m_qwTargetAccountID = (UInt64)0; }

	public override bool IsCanCache() { return true; }

	public override CData CreateData() { return new PtcC2GReq_GambleChampion(); }

	public override CData Clone()
		{	COctetsStream os = new COctetsStream(); 
		    CData Cloned = CreateData(); 
		    os.Marshal(this); os.UnMarshal(Cloned); 
		    return Cloned; }

	public override IOctetsStream Marshal(IOctetsStream os)
	    {
	    COctetsStream so = (COctetsStream)os;
		so.Marshal(this.m_qwTargetAccountID);
		return os;
	    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
	    {
		COctetsStream so = (COctetsStream)os;
		so.UnMarshal(ref this.m_qwTargetAccountID);
		return os;
	    }
	
    public const uint PROTOCOL_TYPE = 1375u;
	//! 2 参加竞猜
    public UInt64 m_qwTargetAccountID;
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("PtcC2GReq_GambleChampion{");
		so.Marshal("m_qwTargetAccountID = ");
		so.Marshal(this.m_qwTargetAccountID);
		so.Marshal("}");		
		return sb;
	}
};


/// <summary>
/// Request carrying a list of hero ids, so unlike the other two messages its payload length varies
/// with the list.
/// </summary>
public class PtcC2MReq_PickHero : CProtocol
{
    /// <summary>
    /// The list is created here, and no method in this class replaces it, so Clear, Marshal and
    /// UnMarshal all work on this one list object.
    /// </summary>
    public PtcC2MReq_PickHero() : base(PROTOCOL_TYPE) 
	{
		m_oHeroID = new List<uint>();
	}
    public override string GetName() { return "PtcC2MReq_PickHero"; }
    public override ushort GetProfileLevel() { return 0; }
	/// <summary>
	/// Empties the list but keeps the same instance, so any reference held elsewhere sees it become
	/// empty.
	/// </summary>
	public override void Clear() { m_oHeroID.Clear(); }

	public override CData CreateData() { return new PtcC2MReq_PickHero(); }

	/// <summary>
	/// The blank instance from CreateData has its own list from its constructor, so the clone's
	/// hero ids live in a separate list and later edits to either one leave the other alone.
	/// </summary>
	public override CData Clone()
		{	COctetsStream os = new COctetsStream(); 
		    CData Cloned = CreateData(); 
		    os.Marshal(this); os.UnMarshal(Cloned); 
		    return Cloned; }

	public override IOctetsStream Marshal(IOctetsStream os)
	    {
	    COctetsStream so = (COctetsStream)os;
		so.Marshal(this.m_oHeroID);
		return os;
	    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
	    {
		COctetsStream so = (COctetsStream)os;
		// No ref here: the existing list object is passed to be filled, which relies on the
		// constructor having created it.
		so.UnMarshal(this.m_oHeroID);
		return os;
	    }
	
    public const uint PROTOCOL_TYPE = 1361u;

    public List<uint> m_oHeroID;		// 选择的英雄ID
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("PtcC2MReq_PickHero{");
		so.Marshal("m_oHeroID = ");
		so.Marshal(this.m_oHeroID);
		so.Marshal("}");		
		return sb;
	}
};


/// <summary>
/// Two account ids, the requester's own first and the target's second. Both are UInt64, so a reader
/// with the order swapped would silently exchange them.
/// </summary>
public class WatchChampionArg : CData
{
    public UInt64 m_qwSelfAccountID;
    public UInt64 m_qwTargetAccountID;


    public WatchChampionArg() 
	{ 
		m_qwSelfAccountID = 0; 
		m_qwTargetAccountID = 0; 
	}

	
	public override void Clear() 
	{ 
		m_qwSelfAccountID = 0u; 
		m_qwTargetAccountID = 0u; 
	}


	public override CData CreateData() { return new WatchChampionArg(); }

	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        
		CData Cloned = CreateData();

        os.Marshal(this); 
		os.UnMarshal(Cloned); 
		
		return Cloned;
    }


	public override IOctetsStream Marshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.Marshal(this.m_qwSelfAccountID);
		so.Marshal(this.m_qwTargetAccountID);
		
		return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.UnMarshal(ref this.m_qwSelfAccountID);
        so.UnMarshal(ref this.m_qwTargetAccountID);
		
		return os;
    }
	public override IStringBuilder MarshalString(IStringBuilder sb) 
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("WatchChampionArg{");
		so.Marshal("m_qwSelfAccountID = ");
		so.Marshal(this.m_qwSelfAccountID);
		so.Marshal(", m_qwTargetAccountID = ");
		so.Marshal(this.m_qwTargetAccountID);
		so.Marshal("}");		
		return sb;
	}

};


/// <summary>
/// A single result code. The default is ECRC_SUCCESS, so a fresh or cleared instance reports
/// success until it is set.
/// </summary>
public class WatchChampionRes : CData
{
    public ECliRetCode m_eResult;                          // ECliRetCode 


    public WatchChampionRes() 
	{ 
		m_eResult = ECliRetCode.ECRC_SUCCESS; 
	}

	
	public override void Clear() 
	{ 
		m_eResult = ECliRetCode.ECRC_SUCCESS; 
	}


	public override CData CreateData() { return new WatchChampionRes(); }

	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        
		CData Cloned = CreateData();

        os.Marshal(this); 
		os.UnMarshal(Cloned); 
		
		return Cloned;
    }


	public override IOctetsStream Marshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.Marshal(this.m_eResult);
		
		return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.UnMarshal(ref this.m_eResult);
		
		return os;
    }
	public override IStringBuilder MarshalString(IStringBuilder sb) 
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("WatchChampionRes{");
		so.Marshal("m_eResult = ");
		// Enum ToString prints the member name, for example ECRC_SUCCESS for the default; a value
		// with no named member prints as its number.
		so.Marshal(m_eResult.ToString());
		so.Marshal("}");		
		return sb;
	}

};



//! 聊天标记
public class AccountChatTag : CData
{
    /// <summary>
    /// Last read time per channel, keyed by EChatChannel. SortedDictionary keeps the entries
    /// ordered by the enum's value and allows each channel only once.
    /// </summary>
    public SortedDictionary<EChatChannel, uint> m_oLastReadTime;

    public AccountChatTag() 
	{ 
		m_oLastReadTime = new SortedDictionary<EChatChannel, uint>(); 
	}

	
	public override void Clear() 
	{ 
		// Removes every channel entry but keeps the dictionary object itself.
		m_oLastReadTime.Clear(); 
	}


	public override CData CreateData() { return new AccountChatTag(); }

	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        
		CData Cloned = CreateData();

        os.Marshal(this); 
		os.UnMarshal(Cloned); 
		
		return Cloned;
    }


	public override IOctetsStream Marshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.Marshal(this.m_oLastReadTime);
		
		return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		// Fills the existing dictionary rather than replacing it, which relies on the instance the
		// constructor created.
		so.UnMarshal(this.m_oLastReadTime);
		
		return os;
    }
	public override IStringBuilder MarshalString(IStringBuilder sb) 
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("AccountChatTag{");
		so.Marshal("m_oLastReadTime = ");
		so.Marshal(this.m_oLastReadTime);
		so.Marshal("}");		
		return sb;
	}

};


//! 频道屏蔽通知
public class BlockChannelArg : CData
{
    public EChatChannel m_eChannel;            // 屏蔽的频道
    public bool m_bBlock;                      // 屏蔽还是开放


    /// <summary>
    /// Defaults to CC_WORLD with m_bBlock false, the same values that Clear restores.
    /// </summary>
    public BlockChannelArg() 
	{ 
		m_eChannel = EChatChannel.CC_WORLD; 
		m_bBlock = false; 
	}

	
	public override void Clear() 
	{ 
		m_eChannel = EChatChannel.CC_WORLD; 
		m_bBlock = false; 
	}


	public override CData CreateData() { return new BlockChannelArg(); }

	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        
		CData Cloned = CreateData();

        os.Marshal(this); 
		os.UnMarshal(Cloned); 
		
		return Cloned;
    }


	public override IOctetsStream Marshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		// Channel first, then the flag. BlockVoiceArg uses the identical layout, so the stream
		// alone cannot tell the two apart and the receiver must know which type to expect.
		so.Marshal(this.m_eChannel);
		so.Marshal(this.m_bBlock);
		
		return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.UnMarshal(ref this.m_eChannel);
		so.UnMarshal(ref this.m_bBlock);
		
		return os;
    }
	public override IStringBuilder MarshalString(IStringBuilder sb) 
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("BlockChannelArg{");
		so.Marshal("m_eChannel = ");
		so.Marshal(m_eChannel.ToString());
		so.Marshal(", m_bBlock = ");
		so.Marshal(this.m_bBlock);
		so.Marshal("}");		
		return sb;
	}

};


//! 语音频道屏蔽通知
public class BlockVoiceArg : CData
{
    public EChatChannel m_eChannel;            // 屏蔽的频道
    public bool m_bBlock;                      // 屏蔽还是开放


    public BlockVoiceArg() 
	{ 
		m_eChannel = EChatChannel.CC_WORLD; 
		m_bBlock = false; 
	}

	
	public override void Clear() 
	{ 
		m_eChannel = EChatChannel.CC_WORLD; 
		m_bBlock = false; 
	}


	public override CData CreateData() { return new BlockVoiceArg(); }

	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        
		CData Cloned = CreateData();

        os.Marshal(this); 
		os.UnMarshal(Cloned); 
		
		return Cloned;
    }


	public override IOctetsStream Marshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		// Same layout as BlockChannelArg, field for field.
		so.Marshal(this.m_eChannel);
		so.Marshal(this.m_bBlock);
		
		return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.UnMarshal(ref this.m_eChannel);
		so.UnMarshal(ref this.m_bBlock);
		
		return os;
    }
	public override IStringBuilder MarshalString(IStringBuilder sb) 
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("BlockVoiceArg{");
		so.Marshal("m_eChannel = ");
		so.Marshal(m_eChannel.ToString());
		so.Marshal(", m_bBlock = ");
		so.Marshal(this.m_bBlock);
		so.Marshal("}");		
		return sb;
	}

};


//! 频道屏蔽状态
public class ChannelBlockInfo : CData
{
    /// <summary>
    /// Fifteen flags: six text-channel blocks, then the six matching voice blocks in the same
    /// channel order, then all-server text and voice, then m_bShenDiaoTeamBlocked.
    /// </summary>
    public bool m_bWorldBlocked;               //世界频道屏蔽
    public bool m_bSystemBlocked;              //系统频道屏蔽
    public bool m_bGuildBlocked;               //公会频道屏蔽
    public bool m_bPrivateBlocked;             //私聊频道屏蔽
    public bool m_bTeamBlocked;                //队伍频道屏蔽
    public bool m_bGroupBlocked;               //战斗小队频道屏蔽
    public bool m_bWorldVoiceBlocked; 
    public bool m_bSystemVoiceBlocked; 
    public bool m_bGuildVoiceBlocked; 
    public bool m_bPrivateVoiceBlocked; 
    public bool m_bTeamVoiceBlocked; 
    public bool m_bGroupVoiceBlocked; 
    public bool m_bAllServerBlocked; 
    public bool m_bAllServerVoiceBlocked; 
    public bool m_bShenDiaoTeamBlocked; 


    public ChannelBlockInfo() 
	{ 
		m_bWorldBlocked = false; 
		m_bSystemBlocked = false; 
		m_bGuildBlocked = false; 
		m_bPrivateBlocked = false; 
		m_bTeamBlocked = false; 
		m_bGroupBlocked = false; 
		m_bWorldVoiceBlocked = false; 
		m_bSystemVoiceBlocked = false; 
		m_bGuildVoiceBlocked = false; 
		m_bPrivateVoiceBlocked = false; 
		m_bTeamVoiceBlocked = false; 
		m_bGroupVoiceBlocked = false; 
		m_bAllServerBlocked = false; 
		m_bAllServerVoiceBlocked = false; 
		m_bShenDiaoTeamBlocked = false; 
	}

	
	public override void Clear() 
	{ 
		m_bWorldBlocked = false; 
		m_bSystemBlocked = false; 
		m_bGuildBlocked = false; 
		m_bPrivateBlocked = false; 
		m_bTeamBlocked = false; 
		m_bGroupBlocked = false; 
		m_bWorldVoiceBlocked = false; 
		m_bSystemVoiceBlocked = false; 
		m_bGuildVoiceBlocked = false; 
		m_bPrivateVoiceBlocked = false; 
		m_bTeamVoiceBlocked = false; 
		m_bGroupVoiceBlocked = false; 
		m_bAllServerBlocked = false; 
		m_bAllServerVoiceBlocked = false; 
		m_bShenDiaoTeamBlocked = false; 
	}


	public override CData CreateData() { return new ChannelBlockInfo(); }

	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        
		CData Cloned = CreateData();

        os.Marshal(this); 
		os.UnMarshal(Cloned); 
		
		return Cloned;
    }


	/// <summary>
	/// Writes all 15 flags in declaration order. A new flag must go in the same position in the
	/// constructor, Clear, Marshal, UnMarshal and MarshalString. Placed anywhere but last, it
	/// changes how the following flags are read.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.Marshal(this.m_bWorldBlocked);
		so.Marshal(this.m_bSystemBlocked);
		so.Marshal(this.m_bGuildBlocked);
		so.Marshal(this.m_bPrivateBlocked);
		so.Marshal(this.m_bTeamBlocked);
		so.Marshal(this.m_bGroupBlocked);
		so.Marshal(this.m_bWorldVoiceBlocked);
		so.Marshal(this.m_bSystemVoiceBlocked);
		so.Marshal(this.m_bGuildVoiceBlocked);
		so.Marshal(this.m_bPrivateVoiceBlocked);
		so.Marshal(this.m_bTeamVoiceBlocked);
		so.Marshal(this.m_bGroupVoiceBlocked);
		so.Marshal(this.m_bAllServerBlocked);
		so.Marshal(this.m_bAllServerVoiceBlocked);
		so.Marshal(this.m_bShenDiaoTeamBlocked);
		
		return os;
    }

	/// <summary>
	/// Must mirror Marshal flag for flag. For example, if the sixth read were omitted,
	/// m_bWorldVoiceBlocked would receive the value written for m_bGroupBlocked, and every later
	/// flag would shift by one.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.UnMarshal(ref this.m_bWorldBlocked);
		so.UnMarshal(ref this.m_bSystemBlocked);
		so.UnMarshal(ref this.m_bGuildBlocked);
		so.UnMarshal(ref this.m_bPrivateBlocked);
		so.UnMarshal(ref this.m_bTeamBlocked);
		so.UnMarshal(ref this.m_bGroupBlocked);
		so.UnMarshal(ref this.m_bWorldVoiceBlocked);
		so.UnMarshal(ref this.m_bSystemVoiceBlocked);
		so.UnMarshal(ref this.m_bGuildVoiceBlocked);
		so.UnMarshal(ref this.m_bPrivateVoiceBlocked);
		so.UnMarshal(ref this.m_bTeamVoiceBlocked);
		so.UnMarshal(ref this.m_bGroupVoiceBlocked);
		so.UnMarshal(ref this.m_bAllServerBlocked);
		so.UnMarshal(ref this.m_bAllServerVoiceBlocked);
		so.UnMarshal(ref this.m_bShenDiaoTeamBlocked);
		
		return os;
    }
	public override IStringBuilder MarshalString(IStringBuilder sb) 
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("ChannelBlockInfo{");
		so.Marshal("m_bWorldBlocked = ");
		so.Marshal(this.m_bWorldBlocked);
		so.Marshal(", m_bSystemBlocked = ");
		so.Marshal(this.m_bSystemBlocked);
		so.Marshal(", m_bGuildBlocked = ");
		so.Marshal(this.m_bGuildBlocked);
		so.Marshal(", m_bPrivateBlocked = ");
		so.Marshal(this.m_bPrivateBlocked);
		so.Marshal(", m_bTeamBlocked = ");
		so.Marshal(this.m_bTeamBlocked);
		so.Marshal(", m_bGroupBlocked = ");
		so.Marshal(this.m_bGroupBlocked);
		so.Marshal(", m_bWorldVoiceBlocked = ");
		so.Marshal(this.m_bWorldVoiceBlocked);
		so.Marshal(", m_bSystemVoiceBlocked = ");
		so.Marshal(this.m_bSystemVoiceBlocked);
		so.Marshal(", m_bGuildVoiceBlocked = ");
		so.Marshal(this.m_bGuildVoiceBlocked);
		so.Marshal(", m_bPrivateVoiceBlocked = ");
		so.Marshal(this.m_bPrivateVoiceBlocked);
		so.Marshal(", m_bTeamVoiceBlocked = ");
		so.Marshal(this.m_bTeamVoiceBlocked);
		so.Marshal(", m_bGroupVoiceBlocked = ");
		so.Marshal(this.m_bGroupVoiceBlocked);
		so.Marshal(", m_bAllServerBlocked = ");
		so.Marshal(this.m_bAllServerBlocked);
		so.Marshal(", m_bAllServerVoiceBlocked = ");
		so.Marshal(this.m_bAllServerVoiceBlocked);
		so.Marshal(", m_bShenDiaoTeamBlocked = ");
		so.Marshal(this.m_bShenDiaoTeamBlocked);
		so.Marshal("}");		
		return sb;
	}

};


//! 聊天CD时间数据
public class ChatCDCfg : CData
{
    /// <summary>
    /// A VIP level held in one byte, so 0 to 255.
    /// </summary>
    public byte m_btVipLevel;                  // Vip级别
    public uint m_dwChatCD;                    // 聊天 CD 时间
    /// <summary>
    /// A cooldown for all-server chat, kept apart from m_dwChatCD.
    /// </summary>
    public uint m_dwAllServerChatCD;           // 聊天 CD


    public ChatCDCfg() 
	{ 
		m_btVipLevel = 0; 
		m_dwChatCD = 0; 
		m_dwAllServerChatCD = 0; 
	}

	
	public override void Clear() 
	{ 
		m_btVipLevel = (byte)0; 
		m_dwChatCD = 0u; 
		m_dwAllServerChatCD = 0u; 
	}


	public override CData CreateData() { return new ChatCDCfg(); }

	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        
		CData Cloned = CreateData();

        os.Marshal(this); 
		os.UnMarshal(Cloned); 
		
		return Cloned;
    }


	public override IOctetsStream Marshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		// One byte, then two uint cooldowns. UnMarshal reads them through ref fields of the same
		// types, so changing any field's type requires both sides to change.
		so.Marshal(this.m_btVipLevel);
		so.Marshal(this.m_dwChatCD);
		so.Marshal(this.m_dwAllServerChatCD);
		
		return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os) 
	{
		COctetsStream so = (COctetsStream)os;

		so.UnMarshal(ref this.m_btVipLevel);
		so.UnMarshal(ref this.m_dwChatCD);
		so.UnMarshal(ref this.m_dwAllServerChatCD);
		
		return os;
    }
	public override IStringBuilder MarshalString(IStringBuilder sb) 
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("ChatCDCfg{");
		so.Marshal("m_btVipLevel = ");
		// The cast selects the int overload of Marshal, so a level of 5 goes through the integer
		// path rather than any byte overload.
		so.Marshal((int)this.m_btVipLevel);
		so.Marshal(", m_dwChatCD = ");
		so.Marshal(this.m_dwChatCD);
		so.Marshal(", m_dwAllServerChatCD = ");
		so.Marshal(this.m_dwAllServerChatCD);
		so.Marshal("}");		
		return sb;
	}

};
