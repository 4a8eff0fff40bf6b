/*
 * Defines the serializable records for a 2v2 mode: buff key sets, season result statistics, a hero
 * entry, an aggregate per-player record, and a hero-pick request and response pair. Every class
 * derives from CData and overrides the same six members. Clone always copies through the
 * serializer: it marshals the instance into a fresh COctetsStream and unmarshals it into a new
 * object from CreateData. Marshal and UnMarshal must therefore write and read the same fields in
 * the same order, or a copy or a stored record comes back shifted. PK2V2Data nests a buff record
 * and a result record and serializes them inline between its own counters.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Holds three pairs of UInt16 key-ID sets, one temporary and one standing set in each pair, plus
/// four counters and an ordered list.
/// </summary>
public class PK2V2BuffData : CData
{
	//临时加成的天地属性
	public OBBENOR.SortedSet<UInt16>	m_oTempTianDiKeyIDs = new OBBENOR.SortedSet<UInt16>(); 
	//临时加成的万物属性
	public OBBENOR.SortedSet<UInt16>	m_oTempWanWuKeyIDs = new OBBENOR.SortedSet<UInt16>();
	//临时加成的英雄属性
	public OBBENOR.SortedSet<UInt16>	m_oTempHeroKeyIDs = new OBBENOR.SortedSet<UInt16>();
	
	//天地属性
	public OBBENOR.SortedSet<UInt16> 	m_oTianDiKeyIDs	= new OBBENOR.SortedSet<UInt16>();
	public OBBENOR.SortedSet<UInt16> 	m_oWanWuKeyIDs	= new OBBENOR.SortedSet<UInt16>();
	public OBBENOR.SortedSet<UInt16>	m_oHeroKeyIDs	= new OBBENOR.SortedSet<UInt16>();	

	public UInt16 m_wTianDiBuffTimes = 0;
	public UInt16 m_wWanWuBuffTimes = 0;
	public UInt16 m_wHeroTimes = 0;//英雄奖励次数
	public UInt16 m_wHeroIndex = 0;
	
	/// <summary>
	/// Being a List rather than a set, this keeps insertion order and allows repeated IDs, and it
	/// is serialized last.
	/// </summary>
	public List<UInt16>		m_oHeroSortKeyIDs = new List<UInt16>();

	public PK2V2BuffData()
	{
	}
	
	/// <summary>
	/// Resets in place: the same collection instances are emptied rather than replaced, so any
	/// other reference to them sees the cleared contents.
	/// </summary>
	public override void Clear()
	{
		m_oTempTianDiKeyIDs.Clear();
		m_oTempWanWuKeyIDs.Clear();
		m_oTempHeroKeyIDs.Clear();
		
		m_oTianDiKeyIDs.Clear();
		m_oWanWuKeyIDs.Clear();
		m_oHeroKeyIDs.Clear();
		
		m_wTianDiBuffTimes = 0;
		m_wWanWuBuffTimes = 0;
		m_wHeroTimes = 0;
		m_wHeroIndex = 0;
		
		m_oHeroSortKeyIDs.Clear();
	}
	
	public override CData CreateData()
	{
		return new PK2V2BuffData();
	}

	/// <summary>
	/// The copy is only as deep as the serialized form. A field left out of Marshal would come back
	/// at its default value in the clone.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os 	= new COctetsStream();
		CData dataClone 	= CreateData();

		os.Marshal(this);		
		os.UnMarshal(dataClone);
		
		return dataClone;
	}

	/// <summary>
	/// The write order is six sets, four counters, then the list; UnMarshal mirrors it exactly. The
	/// `as` cast yields null for any IOctetsStream that is not a COctetsStream, and the first
	/// collection call would then throw, so callers must pass a COctetsStream.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream csos = os as COctetsStream;
		
		csos.Marshal(m_oTempTianDiKeyIDs);
		csos.Marshal(m_oTempWanWuKeyIDs);
		csos.Marshal(m_oTempHeroKeyIDs);
		
		csos.Marshal(m_oTianDiKeyIDs);
		csos.Marshal(m_oWanWuKeyIDs);
		csos.Marshal(m_oHeroKeyIDs);
		
		// Scalar counters go through the interface overloads, while the collections above need the
		// concrete stream type.
		os.Marshal(m_wTianDiBuffTimes);
		os.Marshal(m_wWanWuBuffTimes);
		os.Marshal(m_wHeroTimes);
		os.Marshal(m_wHeroIndex);
		
		csos.Marshal(m_oHeroSortKeyIDs);
		
		return os;
	}

	/// <summary>
	/// Reads into the existing collection objects and counters in the same sequence Marshal wrote
	/// them, so inserting a field means changing both methods at the same position.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream csos = os as COctetsStream;
		
		csos.UnMarshal(m_oTempTianDiKeyIDs);
		csos.UnMarshal(m_oTempWanWuKeyIDs);
		csos.UnMarshal(m_oTempHeroKeyIDs);
		
		csos.UnMarshal(m_oTianDiKeyIDs);
		csos.UnMarshal(m_oWanWuKeyIDs);
		csos.UnMarshal(m_oHeroKeyIDs);
		
		// The ref parameters let the stream write the decoded value straight into each field.
		os.UnMarshal(ref m_wTianDiBuffTimes);
		os.UnMarshal(ref m_wWanWuBuffTimes);
		os.UnMarshal(ref m_wHeroTimes);
		os.UnMarshal(ref m_wHeroIndex);
		
		csos.UnMarshal(m_oHeroSortKeyIDs);
		
		return os;
	}

	/// <summary>
	/// Builds a readable dump such as "PK2V2BuffData{m_oTempTianDiKeyIDs = ..., m_wHeroIndex = 0,
	/// ...}". The cast to CStringBuilder is needed only for the collection overloads.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csos = sb as CStringBuilder;
		
		sb.Marshal("PK2V2BuffData{");
		sb.Marshal("m_oTempTianDiKeyIDs = "); csos.Marshal(m_oTempTianDiKeyIDs);
		sb.Marshal(", m_oTempWanWuKeyIDs = "); csos.Marshal(m_oTempWanWuKeyIDs);
		sb.Marshal(", m_oTempHeroKeyIDs = "); csos.Marshal(m_oTempHeroKeyIDs);
		sb.Marshal(", m_oTianDiKeyIDs = "); csos.Marshal(m_oTianDiKeyIDs);
		sb.Marshal(", m_oWanWuKeyIDs = "); csos.Marshal(m_oWanWuKeyIDs);
		sb.Marshal(", m_oHeroKeyIDs = "); csos.Marshal(m_oHeroKeyIDs);
		sb.Marshal(", m_wTianDiBuffTimes = "); sb.Marshal(m_wTianDiBuffTimes);
		sb.Marshal(", m_wWanWuBuffTimes = "); sb.Marshal(m_wWanWuBuffTimes);
		sb.Marshal(", m_wHeroTimes = "); sb.Marshal(m_wHeroTimes);
		sb.Marshal(", m_wHeroIndex = "); sb.Marshal(m_wHeroIndex);
		sb.Marshal(", m_oHeroSortKeyIDs = "); csos.Marshal(m_oHeroSortKeyIDs);
		sb.Marshal("}");

		return sb;
	}
};

/// <summary>
/// Season and round win/loss statistics, streak counters, a season start stamp, a reward flag,
/// frequently used hero tables and three score values.
/// </summary>
public class NewPK2V2ResultData : CData
{
	public UInt16 m_wSeasonAllCount = 0;
	public UInt16 m_wSeasonWinCount = 0;
	public UInt16 m_wRoundAllCount = 0;
	public UInt16 m_wRoundWinCount = 0;
	public UInt16 m_wSeasonMaxWinStreakCount = 0;
	public UInt16 m_wSeasonCurWinStreakCount = 0;
	public UInt16 m_wSeasonCurLoseStreakCount = 0;
	/// <summary>
	/// This stamp is a UInt32, unlike the UInt16 counters above it.
	/// </summary>
	public UInt32 m_dwSeasonStartTime = 0;
	//是否已经发了赛季奖励
	public bool   m_bHasGiveRankReward = false;
	//最常用英雄(key存排序的值, value存英雄ID)
	public SortedDictionary<UInt32, UInt16> m_oFrequentUsedHeroIDs = new SortedDictionary<UInt32, UInt16>();
	//最常用的十大英雄ID
	public List<UInt32> m_oTopFrequentUsedHeroIDs = new List<UInt32>();
	//积分
	public UInt32	m_dwScore = 0;
	//最高积分
	public UInt32	m_dwMaxScore = 0;
	//旧积分
	public UInt32	m_dwOldScore = 0;

	public NewPK2V2ResultData()
	{
	}
	
	/// <summary>
	/// Resets all fourteen fields, including the reward flag and both hero collections, which are
	/// emptied in place.
	/// </summary>
	public override void Clear()
	{
		m_wSeasonAllCount = 0;
		m_wSeasonWinCount = 0;
		m_wRoundAllCount = 0;
		m_wRoundWinCount = 0;
		m_wSeasonMaxWinStreakCount = 0;
		m_wSeasonCurWinStreakCount = 0;
		m_wSeasonCurLoseStreakCount = 0;
		m_dwSeasonStartTime = 0;
		m_bHasGiveRankReward = false;
		m_oFrequentUsedHeroIDs.Clear();
		m_oTopFrequentUsedHeroIDs.Clear();
		m_dwScore = 0;
		m_dwMaxScore = 0;
		m_dwOldScore = 0;
	}
	
	public override CData CreateData()
	{
		return new NewPK2V2ResultData();
	}

	public override CData Clone()
	{
		COctetsStream os 	= new COctetsStream();
		CData dataClone 	= CreateData();

		os.Marshal(this);		
		os.UnMarshal(dataClone);
		
		return dataClone;
	}

	/// <summary>
	/// Writes fourteen values: seven UInt16 counters, the UInt32 start stamp, the bool flag, the
	/// dictionary, the list, and three UInt32 scores. Only the dictionary and the list use the
	/// COctetsStream cast.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream csos = os as COctetsStream;

		os.Marshal(m_wSeasonAllCount);
		os.Marshal(m_wSeasonWinCount);
		os.Marshal(m_wRoundAllCount);
		os.Marshal(m_wRoundWinCount);
		os.Marshal(m_wSeasonMaxWinStreakCount);
		os.Marshal(m_wSeasonCurWinStreakCount);
		os.Marshal(m_wSeasonCurLoseStreakCount);
		os.Marshal(m_dwSeasonStartTime);
		os.Marshal(m_bHasGiveRankReward);
		// The dictionary is keyed by the sort value, so two heroes with the same UInt32 key cannot
		// both be stored, and iteration runs in ascending key order.
		csos.Marshal(m_oFrequentUsedHeroIDs);
		csos.Marshal(m_oTopFrequentUsedHeroIDs);
		os.Marshal(m_dwScore);
		os.Marshal(m_dwMaxScore);
		os.Marshal(m_dwOldScore);

		return os;
	}

	/// <summary>
	/// Restores the fields in the same fourteen-step order as Marshal. Reordering either method
	/// without the other misreads every field after the change.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream csos = os as COctetsStream;

		os.UnMarshal(ref m_wSeasonAllCount);
		os.UnMarshal(ref m_wSeasonWinCount);
		os.UnMarshal(ref m_wRoundAllCount);
		os.UnMarshal(ref m_wRoundWinCount);
		os.UnMarshal(ref m_wSeasonMaxWinStreakCount);
		os.UnMarshal(ref m_wSeasonCurWinStreakCount);
		os.UnMarshal(ref m_wSeasonCurLoseStreakCount);
		os.UnMarshal(ref m_dwSeasonStartTime);
		os.UnMarshal(ref m_bHasGiveRankReward);
		csos.UnMarshal(m_oFrequentUsedHeroIDs);
		csos.UnMarshal(m_oTopFrequentUsedHeroIDs);
		os.UnMarshal(ref m_dwScore);
		os.UnMarshal(ref m_dwMaxScore);
		os.UnMarshal(ref m_dwOldScore);

		return os;
	}

	/// <summary>
	/// The three scores come last in the text, matching their serialization order.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csos = sb as CStringBuilder;

		sb.Marshal("NewPK2V2ResultData{");
		sb.Marshal("m_wSeasonAllCount = "); sb.Marshal(m_wSeasonAllCount);
		sb.Marshal(", m_wSeasonWinCount = "); sb.Marshal(m_wSeasonWinCount);
		sb.Marshal(", m_wRoundAllCount = "); sb.Marshal(m_wRoundAllCount);
		sb.Marshal(", m_wRoundWinCount = "); sb.Marshal(m_wRoundWinCount);
		sb.Marshal(", m_wSeasonMaxWinStreakCount = "); sb.Marshal(m_wSeasonMaxWinStreakCount);
		sb.Marshal(", m_wSeasonCurWinStreakCount = "); sb.Marshal(m_wSeasonCurWinStreakCount);
		sb.Marshal(", m_wSeasonCurLoseStreakCount = "); sb.Marshal(m_wSeasonCurLoseStreakCount);
		sb.Marshal(", m_dwSeasonStartTime = "); sb.Marshal(m_dwSeasonStartTime);
		sb.Marshal(", m_bHasGiveRankReward = "); sb.Marshal(m_bHasGiveRankReward);
		sb.Marshal(", m_oFrequentUsedHeroIDs = "); csos.Marshal(m_oFrequentUsedHeroIDs);
		sb.Marshal(", m_oTopFrequentUsedHeroIDs = "); csos.Marshal(m_oTopFrequentUsedHeroIDs);
		sb.Marshal(", m_dwScore = "); sb.Marshal(m_dwScore);
		sb.Marshal(", m_dwMaxScore = "); sb.Marshal(m_dwMaxScore);
		sb.Marshal(", m_dwOldScore = "); sb.Marshal(m_dwOldScore);
		sb.Marshal("}");

		return sb;
	}
};

/// <summary>
/// A single hero entry: a 32-bit hero ID and a status, with EVHS_NORMAL as both the initial and the
/// cleared state.
/// </summary>
public class PK2V2Hero : CData
{
	public UInt32 m_dwHeroID = 0;
	public E2V2HeroStatus m_eHeroStatus = E2V2HeroStatus.EVHS_NORMAL;
	
	public PK2V2Hero()
	{
	}
	
	public override void Clear()
	{
		m_dwHeroID = 0;
		m_eHeroStatus = E2V2HeroStatus.EVHS_NORMAL;
	}
	
	public override CData CreateData()
	{
		return new PK2V2Hero();
	}

	public override CData Clone()
	{
		COctetsStream os 	= new COctetsStream();
		CData dataClone 	= CreateData();

		os.Marshal(this);		
		os.UnMarshal(dataClone);
		
		return dataClone;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream csos = os as COctetsStream;
	
		os.Marshal(m_dwHeroID);
		// The enum goes through the COctetsStream overload, so this method also requires the
		// concrete stream type.
		csos.Marshal(m_eHeroStatus);
		
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream csos = os as COctetsStream;
	
		os.UnMarshal(ref m_dwHeroID);
		csos.UnMarshal(ref m_eHeroStatus);
		
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csos = sb as CStringBuilder;
	
		sb.Marshal("PK2V2Hero{");
		sb.Marshal("m_dwHeroID = "); sb.Marshal(m_dwHeroID);
		// The status is written through ToString, so the dump shows the member name, or the bare
		// number for a value the enum does not define.
		sb.Marshal(", m_eHeroStatus = "); sb.Marshal(m_eHeroStatus.ToString());
		sb.Marshal("}");

		return sb;
	}
};

/// <summary>
/// Aggregates one player's buff record and result record with separate initial, bought and used
/// counters for two consumables.
/// </summary>
public class PK2V2Data : CData
{
	public PK2V2BuffData m_oBuffData = new PK2V2BuffData();
	
	public UInt16		 m_wChangeRandInitCount = 0;
	public UInt16		 m_wChangeRandBuyCount = 0;
	
	/// <summary>
	/// This field's type is PK2V2ResultData, which is a different class from NewPK2V2ResultData
	/// above.
	/// </summary>
	public PK2V2ResultData m_oResultData = new PK2V2ResultData();
	
	public UInt16		 m_wBaoBoxInitCount = 0;
	public UInt16		 m_wBaoBoxBuyCount = 0;
	
	public UInt16		m_wChangeRandUsedCount = 0;    
	public UInt16		m_wBaoBoxUsedCount = 0;   
	
	public PK2V2Data()
	{
	}
	
	/// <summary>
	/// Delegates to the nested records' own Clear, so they reset in place and keep their identity.
	/// </summary>
	public override void Clear()
	{
		m_oBuffData.Clear();
		m_wChangeRandInitCount = 0;
		m_wChangeRandBuyCount = 0;
		
		m_oResultData.Clear();
		
		m_wBaoBoxInitCount = 0;
		m_wBaoBoxBuyCount = 0;
		
		m_wChangeRandUsedCount = 0;
		m_wBaoBoxUsedCount = 0;
	}
	
	public override CData CreateData()
	{
		return new PK2V2Data();
	}

	public override CData Clone()
	{
		COctetsStream os 	= new COctetsStream();
		CData dataClone 	= CreateData();

		os.Marshal(this);		
		os.UnMarshal(dataClone);
		
		return dataClone;
	}

	/// <summary>
	/// The order is the buff record, two counters, the result record, two counters, then the two
	/// used counters. Each nested record's bytes sit between the scalars, so the nested layouts are
	/// part of this record's layout. No cast is needed here because only the interface overloads
	/// are used.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		os.Marshal( m_oBuffData );
		os.Marshal( m_wChangeRandInitCount );
		os.Marshal( m_wChangeRandBuyCount );
		
		os.Marshal( m_oResultData );
		
		os.Marshal( m_wBaoBoxInitCount );
		os.Marshal( m_wBaoBoxBuyCount );
		
		os.Marshal( m_wChangeRandUsedCount );
		os.Marshal( m_wBaoBoxUsedCount );
		
		return os;
	}

	/// <summary>
	/// Fills the existing nested instances rather than creating new ones, following the Marshal
	/// sequence step for step.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		os.UnMarshal( m_oBuffData );
		os.UnMarshal( ref m_wChangeRandInitCount );
		os.UnMarshal( ref m_wChangeRandBuyCount );
		
		os.UnMarshal( m_oResultData );
		
		os.UnMarshal( ref m_wBaoBoxInitCount );
		os.UnMarshal( ref m_wBaoBoxBuyCount );
		
		os.UnMarshal( ref m_wChangeRandUsedCount );
		os.UnMarshal( ref m_wBaoBoxUsedCount );
		
		return os;
	}

	/// <summary>
	/// The nested records print inside this record's braces, giving output like
	/// "PK2V2Data{m_oBuffData = PK2V2BuffData{...}, ...}".
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{		
		sb.Marshal("PK2V2Data{" );
		sb.Marshal("m_oBuffData = "); sb.Marshal( m_oBuffData );
		sb.Marshal(", m_wChangeRandInitCount = "); sb.Marshal( m_wChangeRandInitCount ); 
		sb.Marshal(", m_wChangeRandBuyCount = "); sb.Marshal( m_wChangeRandBuyCount );
		
		sb.Marshal(", m_oResultData = "); sb.Marshal( m_oResultData ); 
		
		sb.Marshal(", m_wBaoBoxInitCount = "); sb.Marshal( m_wBaoBoxInitCount );
		sb.Marshal(", m_wBaoBoxBuyCount = "); sb.Marshal( m_wBaoBoxBuyCount );
		
		sb.Marshal(", m_wChangeRandUsedCount = "); sb.Marshal( m_wChangeRandUsedCount );
		sb.Marshal(", m_wBaoBoxUsedCount = "); sb.Marshal( m_wBaoBoxUsedCount );
	    sb.Marshal("}");
		
		return sb; 
	}
};

/// <summary>
/// Request arguments for picking a hero: a match ID, a 64-bit account ID and a signed 32-bit
/// position.
/// </summary>
public class Pick2V2HeroArg : CData
{
	public UInt32 m_dwMatchID = 0;
	public UInt64 m_qwAccountID = 0;
	public Int32  m_nPosition = 0;

	public Pick2V2HeroArg()
	{
	}
	
	public override void Clear()
	{
		m_dwMatchID = 0;
		m_qwAccountID = 0;
		m_nPosition = 0;
	}
	
	public override CData CreateData()
	{
		return new Pick2V2HeroArg();
	}

	public override CData Clone()
	{
		COctetsStream os 	= new COctetsStream();
		CData dataClone 	= CreateData();

		os.Marshal( this );		
		os.UnMarshal( dataClone );
		
		return dataClone;
	}

	/// <summary>
	/// The three scalars are written through the interface in declaration order. The csos cast is
	/// taken but not used.
	/// </summary>
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream csos = os as COctetsStream;

		os.Marshal( m_dwMatchID );
		os.Marshal( m_qwAccountID );
		os.Marshal( m_nPosition );
		
		return os;
	}

	/// <summary>
	/// Reads the match ID, then the account ID, then the position, the same order Marshal writes
	/// them.
	/// </summary>
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream csos = os as COctetsStream;

		os.UnMarshal( ref m_dwMatchID );
		os.UnMarshal( ref m_qwAccountID );
		os.UnMarshal( ref m_nPosition );
		
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder csos = sb as CStringBuilder;

		sb.Marshal( "Pick2V2HeroArg{" );
		sb.Marshal( "m_dwMatchID = " ); sb.Marshal( m_dwMatchID );
		sb.Marshal( ", m_qwAccountID = " ); sb.Marshal( m_qwAccountID );
		sb.Marshal( ", m_nPosition = " ); sb.Marshal( m_nPosition );
		sb.Marshal( "}" );

		return sb;
	}
};

/// <summary>
/// A freshly constructed or cleared response reports ECRC_SUCCESS until a result code is assigned.
/// </summary>
public class Pick2V2HeroRes : CData
{
	public ECliRetCode m_eResult = ECliRetCode.ECRC_SUCCESS;

	public Pick2V2HeroRes()
	{
	}
	
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	
	public override CData CreateData()
	{
		return new Pick2V2HeroRes();
	}

	public override CData Clone()
	{
		COctetsStream os 	= new COctetsStream();
		CData dataClone 	= CreateData();

		os.Marshal( this );		
		os.UnMarshal( dataClone );
		
		return dataClone;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream csos = os as COctetsStream;

		// The return code is an enum and is written through the COctetsStream overload.
		csos.Marshal( m_eResult );
		
		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream csos = os as COctetsStream;

		// The return code is read back through the same concrete-stream overload, so a
		// non-COctetsStream argument would throw here.
		csos.UnMarshal( ref m_eResult );
		
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder csos = sb as CStringBuilder;

		sb.Marshal( "Pick2V2HeroRes{" );
		// The code is printed by name through ToString rather than as its numeric value.
		sb.Marshal( "m_eResult = " ); sb.Marshal( m_eResult.ToString() );
		sb.Marshal( "}" );

		return sb;
	}
};
