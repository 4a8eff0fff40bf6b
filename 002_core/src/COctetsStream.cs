/*
 * Converts enum values and typed lists to and from the octet stream by reducing them to operations
 * the stream already has. Each enum overload casts to int and reuses the int overload. Each list
 * overload writes a compact unsigned 32-bit count, then every element through the matching
 * per-element overload. Reading mirrors writing: the list is cleared, its count is popped, and
 * that many fresh elements are decoded and appended in stream order. Nothing in the encoding names
 * a type, so a reader must call the UnMarshal overloads in exactly the order and with exactly the
 * types the writer used for Marshal.
 */
using System;
using System.Collections.Generic;
using  OBBENOR;

public partial class COctetsStream : IOctetsStream
{
	/// <summary>
	/// Enums travel as their int value, so this writes the same thing as marshalling (int)e
	/// directly. Renumbering EAccountValuesType members changes what previously written data
	/// decodes to.
	/// </summary>
	public IOctetsStream Marshal(EAccountValuesType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EAccountValuesType e)
	{
		// The current value is copied into v only because C# requires a ref argument to be
		// definitely assigned. The value the int overload leaves in v is what ends up in e.
		int v = (int)e;
		UnMarshal(ref v);
		// The cast is unchecked: an int with no matching EAccountValuesType member is stored as is
		// rather than rejected, so code that switches on e can meet unnamed values.
		e = (EAccountValuesType)v;
		// Returns this rather than the int overload's result, so calls can be chained on the same
		// stream.
		return this;
	}
	/// <summary>
	/// No type tag is written, so an EBattleRelation at this position is indistinguishable on the
	/// wire from an int or any other enum marshalled the same way.
	/// </summary>
	public IOctetsStream Marshal(EBattleRelation e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EBattleRelation e)
	{
		int v = (int)e;
		UnMarshal(ref v);
		// For example, if the stream holds 2, e becomes (EBattleRelation)2 whether or not a member
		// has that value.
		e = (EBattleRelation)v;
		return this;
	}
	public IOctetsStream Marshal(ERandMode e)
	{
		return Marshal((int)e);
	}
	/// <summary>
	/// The stream position advances exactly as far as the int overload reads, so the next UnMarshal
	/// continues at the field that follows.
	/// </summary>
	public IOctetsStream UnMarshal(ref ERandMode e)
	{
		int v = (int)e;
		UnMarshal(ref v);
		e = (ERandMode)v;
		return this;
	}
	/// <summary>
	/// ECellCamp and ECellType follow the same pattern. Writing an ECellCamp and reading it back as
	/// an ECellType would still succeed, because both are plain ints at this level.
	/// </summary>
	public IOctetsStream Marshal(ECellCamp e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref ECellCamp e)
	{
		int v = (int)e;
		UnMarshal(ref v);
		e = (ECellCamp)v;
		return this;
	}
	public IOctetsStream Marshal(ECellType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref ECellType e)
	{
		int v = (int)e;
		UnMarshal(ref v);
		e = (ECellType)v;
		return this;
	}
	public IOctetsStream Marshal(EHeroStatus e)
	{
		return Marshal((int)e);
	}
	/// <summary>
	/// Like the other enum readers, this overwrites e even though its incoming value only served to
	/// satisfy the ref rule.
	/// </summary>
	public IOctetsStream UnMarshal(ref EHeroStatus e)
	{
		int v = (int)e;
		UnMarshal(ref v);
		e = (EHeroStatus)v;
		return this;
	}
	/// <summary>
	/// EChatChannel is the last single-enum pair here. The enum lists further down reach their
	/// elements through per-enum overloads of this same shape.
	/// </summary>
	public IOctetsStream Marshal(EChatChannel e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EChatChannel e)
	{
		int v = (int)e;
		UnMarshal(ref v);
		e = (EChatChannel)v;
		return this;
	}

	/// <summary>
	/// Lets code holding only an IOctetsStream obtain a new COctetsStream from the parameterless
	/// constructor, so the typed overloads in this class are available on the result.
	/// </summary>
	public override IOctetsStream Create() { return new COctetsStream(); }

	// vector methods

	public COctetsStream Marshal(List<AccountBriefInfo> ot) {
		// Count is never negative, so the uint cast keeps its value. A null list throws
		// NullReferenceException here, before anything is written.
		PushBackCompactUint32((uint)ot.Count);
		// Elements are written in index order, which is the order UnMarshal appends them, so list
		// order survives the round trip.
		foreach(AccountBriefInfo _it in ot)
			Marshal(_it);
		return this;
    }
	/// <summary>
	/// The caller supplies a non-null list, which is reused and refilled rather than replaced, so
	/// existing references to it see the decoded entries.
	/// </summary>
	public COctetsStream UnMarshal(List<AccountBriefInfo> ot) {
		// Clearing first makes the result independent of the list's previous contents. Without it,
		// decoded entries would be appended after stale ones.
		ot.Clear();
		// Initialized because a ref argument must be definitely assigned; the popped count
		// replaces the 0.
		uint len = 0;
		PopFrontCompactUint32(ref len);
		// The loop runs exactly len times. With len 0 the list stays empty; with len 2 it decodes
		// the entries for i 0 and 1.
		for(uint i = 0; i < len; ++i) {
			// A new object is built for each entry, so each list slot holds its own instance
			// instead of every slot sharing one object that is overwritten on each pass.
			AccountBriefInfo _it = new AccountBriefInfo();
			// Without ref, this depends on the element overload filling in the object it is
			// handed. The enum lists further down must pass ref, because an enum is a value type.
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// AcupointData lists use the same count-then-elements layout. The count goes through
	/// PushBackCompactUint32, so its size in bytes depends on that method and not on the element
	/// type.
	/// </summary>
	public COctetsStream Marshal(List<AcupointData> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(AcupointData _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<AcupointData> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			AcupointData _it = new AcupointData();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// Both halves must stay symmetric. Writing the count with one method and reading it with
	/// another of a different width would shift every later field in the stream.
	/// </summary>
	public COctetsStream Marshal(List<AiTimeInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(AiTimeInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<AiTimeInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			AiTimeInfo _it = new AiTimeInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// Neither side sorts or removes duplicates: AnswerQuestionRankItem entries come back in the
	/// order and multiplicity the caller wrote them.
	/// </summary>
	public COctetsStream Marshal(List<AnswerQuestionRankItem> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(AnswerQuestionRankItem _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<AnswerQuestionRankItem> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			AnswerQuestionRankItem _it = new AnswerQuestionRankItem();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// Marshalling only enumerates ot and never changes it; only the UnMarshal overloads modify the
	/// list they are given.
	/// </summary>
	public COctetsStream Marshal(List<ArenaBattleInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(ArenaBattleInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<ArenaBattleInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			ArenaBattleInfo _it = new ArenaBattleInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// For example, a list of two AttachGoods writes the count 2, then the first entry's encoding,
	/// then the second's. UnMarshal reads 2 and rebuilds them at indexes 0 and 1.
	/// </summary>
	public COctetsStream Marshal(List<AttachGoods> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(AttachGoods _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<AttachGoods> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			AttachGoods _it = new AttachGoods();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// The list must not be modified while this foreach runs: List's enumerator throws
	/// InvalidOperationException once the list changes underneath it.
	/// </summary>
	public COctetsStream Marshal(List<AttackBoss> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(AttackBoss _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<AttackBoss> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			AttackBoss _it = new AttackBoss();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<AttributeData> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(AttributeData _it in ot)
			Marshal(_it);
		return this;
    }
	/// <summary>
	/// Returns this only after all len entries are read, so a chained call starts at the field
	/// right after the last AttributeData.
	/// </summary>
	public COctetsStream UnMarshal(List<AttributeData> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			AttributeData _it = new AttributeData();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<BattleDropInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(BattleDropInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<BattleDropInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			BattleDropInfo _it = new BattleDropInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<BossSummaryInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(BossSummaryInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<BossSummaryInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			BossSummaryInfo _it = new BossSummaryInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<BreakThoughInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(BreakThoughInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<BreakThoughInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			BreakThoughInfo _it = new BreakThoughInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<BuffInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(BuffInfo _it in ot)
			Marshal(_it);
		return this;
    }
	/// <summary>
	/// Because each BuffInfo is decoded fully before the next begins, the count read at the start
	/// is all the reader needs to know where this list ends.
	/// </summary>
	public COctetsStream UnMarshal(List<BuffInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			BuffInfo _it = new BuffInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<CQueueTeamInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(CQueueTeamInfo _it in ot)
			Marshal(_it);
		return this;
    }
	/// <summary>
	/// CQueueTeamInfo lists are rebuilt from scratch: the entries added here are new objects, not
	/// the ones that were marshalled.
	/// </summary>
	public COctetsStream UnMarshal(List<CQueueTeamInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			CQueueTeamInfo _it = new CQueueTeamInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<CampWarRankItem> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(CampWarRankItem _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<CampWarRankItem> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			CampWarRankItem _it = new CampWarRankItem();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<ChampionCandidate> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(ChampionCandidate _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<ChampionCandidate> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			ChampionCandidate _it = new ChampionCandidate();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<ChargeLog> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(ChargeLog _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<ChargeLog> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			ChargeLog _it = new ChargeLog();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// ChargeRankData uses the same contract as every list here; only the element type, and
	/// therefore the element overload called, differs between these pairs.
	/// </summary>
	public COctetsStream Marshal(List<ChargeRankData> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(ChargeRankData _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<ChargeRankData> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			ChargeRankData _it = new ChargeRankData();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<ChatMessageDBNode> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(ChatMessageDBNode _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<ChatMessageDBNode> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			ChatMessageDBNode _it = new ChatMessageDBNode();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<ChatMessageData> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(ChatMessageData _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<ChatMessageData> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			ChatMessageData _it = new ChatMessageData();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// An empty ClientFriendNode list and a list that had just been cleared produce the same bytes,
	/// a count of 0, and decode to the same empty list.
	/// </summary>
	public COctetsStream Marshal(List<ClientFriendNode> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(ClientFriendNode _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<ClientFriendNode> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			ClientFriendNode _it = new ClientFriendNode();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<ClientStranger> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(ClientStranger _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<ClientStranger> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			ClientStranger _it = new ClientStranger();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<CollectionClientMember> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(CollectionClientMember _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<CollectionClientMember> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			CollectionClientMember _it = new CollectionClientMember();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<CollectionInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(CollectionInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<CollectionInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			CollectionInfo _it = new CollectionInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<CollectionInviteInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(CollectionInviteInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<CollectionInviteInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			CollectionInviteInfo _it = new CollectionInviteInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// ConstructMsg entries are written with no per-element length, so if the element writer and
	/// reader ever disagree, every later entry and field is misread.
	/// </summary>
	public COctetsStream Marshal(List<ConstructMsg> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(ConstructMsg _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<ConstructMsg> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			ConstructMsg _it = new ConstructMsg();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<DailyPayRewardItemCfg> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(DailyPayRewardItemCfg _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<DailyPayRewardItemCfg> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			DailyPayRewardItemCfg _it = new DailyPayRewardItemCfg();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<DamageData> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(DamageData _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<DamageData> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			DamageData _it = new DamageData();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<DianJinInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(DianJinInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<DianJinInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			DianJinInfo _it = new DianJinInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// DropItemConf lists are the last object lists before the enum lists, which keep the count
	/// prefix but pass each element by ref.
	/// </summary>
	public COctetsStream Marshal(List<DropItemConf> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(DropItemConf _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<DropItemConf> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			DropItemConf _it = new DropItemConf();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// Enum lists share the same count prefix; each element then goes through the per-enum Marshal
	/// overload.
	/// </summary>
	public COctetsStream Marshal(List<EAttribute> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EAttribute _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EAttribute> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0;i < len; ++i) {
			// new EAttribute() is the enum's zero value. It serves only as a definitely assigned
			// variable for the ref call that follows.
			EAttribute _it = new EAttribute();
			// ref is required here because an enum is a value type; a by-value call could not
			// change _it.
			UnMarshal(ref _it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EEliteMatchType> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EEliteMatchType _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EEliteMatchType> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0;i < len; ++i) {
			// Same placeholder-then-ref pattern as the EAttribute list: each EEliteMatchType
			// starts at its zero value before the ref call that follows.
			EEliteMatchType _it = new EEliteMatchType();
			UnMarshal(ref _it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EEnChouType> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EEnChouType _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EEnChouType> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0;i < len; ++i) {
			EEnChouType _it = new EEnChouType();
			UnMarshal(ref _it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EGuildConstructType> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EGuildConstructType _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EGuildConstructType> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0;i < len; ++i) {
			EGuildConstructType _it = new EGuildConstructType();
			UnMarshal(ref _it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// Writing an EMapType list and reading it as a different enum list would not fail at this
	/// level: both sides see only a count followed by per-enum encodings.
	/// </summary>
	public COctetsStream Marshal(List<EMapType> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EMapType _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EMapType> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0;i < len; ++i) {
			EMapType _it = new EMapType();
			UnMarshal(ref _it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EOpenFeature> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EOpenFeature _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EOpenFeature> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0;i < len; ++i) {
			EOpenFeature _it = new EOpenFeature();
			UnMarshal(ref _it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EUnitType> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EUnitType _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EUnitType> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0;i < len; ++i) {
			EUnitType _it = new EUnitType();
			UnMarshal(ref _it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// From here the element types are objects again, so the readers go back to the new-object,
	/// no-ref pattern used by the first lists.
	/// </summary>
	public COctetsStream Marshal(List<EliteMatchGameResult> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EliteMatchGameResult _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EliteMatchGameResult> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			EliteMatchGameResult _it = new EliteMatchGameResult();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EliteMatchHistory> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EliteMatchHistory _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EliteMatchHistory> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			EliteMatchHistory _it = new EliteMatchHistory();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	/// <summary>
	/// The count written for EliteMatchPlayerInfo must match the number of element encodings that
	/// follow. The reader trusts it to decide how many entries to decode.
	/// </summary>
	public COctetsStream Marshal(List<EliteMatchPlayerInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EliteMatchPlayerInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EliteMatchPlayerInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			EliteMatchPlayerInfo _it = new EliteMatchPlayerInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EliteMatchQualifierInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EliteMatchQualifierInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EliteMatchQualifierInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			EliteMatchQualifierInfo _it = new EliteMatchQualifierInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EliteMatchRegisterInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EliteMatchRegisterInfo _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EliteMatchRegisterInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			EliteMatchRegisterInfo _it = new EliteMatchRegisterInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EliteMatchResult> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EliteMatchResult _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EliteMatchResult> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			EliteMatchResult _it = new EliteMatchResult();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EliteMatchRoundResult> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EliteMatchRoundResult _it in ot)
			Marshal(_it);
		return this;
    }
	public COctetsStream UnMarshal(List<EliteMatchRoundResult> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			EliteMatchRoundResult _it = new EliteMatchRoundResult();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
	public COctetsStream Marshal(List<EliteWatchingBattleRankInfo> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach(EliteWatchingBattleRankInfo _it in ot)
			Marshal(_it);
		return this;
    }
	/// <summary>
	/// The final pair follows the common contract: clear, pop the count, then decode, append and
	/// return this.
	/// </summary>
	public COctetsStream UnMarshal(List<EliteWatchingBattleRankInfo> ot) {
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for(uint i = 0; i < len; ++i) {
			EliteWatchingBattleRankInfo _it = new EliteWatchingBattleRankInfo();
			UnMarshal(_it);
			ot.Add(_it);
		} 
		return this;
	}
}
