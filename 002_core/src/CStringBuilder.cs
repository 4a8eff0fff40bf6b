/*
 * Writes typed lists into the builder as a count-prefixed sequence: each list overload issues the
 * pieces "[", the element count, "](", the elements separated by ",", then ")". Record-list
 * overloads cast every element to CData and pass it to Marshal, so the way one element is written
 * is decided outside these loops. Enum-list overloads instead write each value's ToString() text
 * through the same string Marshal that writes the brackets. Every overload appends to this
 * instance in call order and returns it, so list writes chain with the other Marshal calls on one
 * builder. Create lets code holding only an IStringBuilder obtain another builder of this concrete
 * type.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public partial class CStringBuilder : IStringBuilder
{
	/// <summary>
	/// Overrides the base factory: each call constructs a distinct new CStringBuilder, returned as
	/// the base type so callers need not name the concrete class.
	/// </summary>
	public override IStringBuilder Create()
	{
		return new CStringBuilder();
	}

	/// <summary>
	/// With two entries the calls run "[", 2, "](", first, ",", second, ")". An empty list gives
	/// only "[", 0, "](", ")". A null list throws NullReferenceException at ot.Count after "[" has
	/// already been appended, leaving a partial frame on the builder.
	/// </summary>
	public CStringBuilder Marshal(List<AccountBriefInfo> ot)
	{
		Marshal("[");
		// The count is read once, before enumeration. Adding or removing entries through the List
		// API during the loop makes the enumerator throw InvalidOperationException.
		Marshal(ot.Count);
		Marshal("](");
		// _i only records whether an element has been written yet. This puts the separator between
		// elements and never before the first or after the last.
		int _i = 0;
		// Declaring the loop variable as CData makes foreach insert an explicit cast per element,
		// so overload resolution sees every element as CData. An element whose runtime type is not
		// a CData would throw InvalidCastException here.
		foreach (CData _o in ot)
		{
			// The test is on _i rather than on the element, so equal or repeated entries still
			// each get their own separator.
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		// The closing parenthesis is written even when the loop body never ran, so a completed
		// call always leaves a balanced frame.
		Marshal(")");
		// Returning this allows further Marshal calls to be chained onto the same builder.
		return this;
	}

	/// <summary>
	/// Same framing as the AccountBriefInfo overload. Three AcupointData entries yield "[", 3,
	/// "](", the entries with two "," calls between them, then ")".
	/// </summary>
	public CStringBuilder Marshal(List<AcupointData> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// Separators number one fewer than Count. A single AiTimeInfo produces no "," at all, because
	/// _i is still 0 on its only pass.
	/// </summary>
	public CStringBuilder Marshal(List<AiTimeInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// Entries are written in List index order, and nothing here sorts or filters them, so the
	/// order the caller built is the order written.
	/// </summary>
	public CStringBuilder Marshal(List<AnswerQuestionRankItem> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// Each battle record is handed whole to Marshal as CData. Its text therefore depends on that
	/// overload, not on anything in this loop.
	/// </summary>
	public CStringBuilder Marshal(List<ArenaBattleInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// Null entries are not skipped: casting null to CData succeeds, so a null slot still reaches
	/// Marshal and is included in Count.
	/// </summary>
	public CStringBuilder Marshal(List<AttachGoods> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<AttackBoss> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// Because the builder is returned, Marshal(first).Marshal(second) writes both framed lists
	/// back to back into the same instance.
	/// </summary>
	public CStringBuilder Marshal(List<AttributeData> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// Unlike the enum overloads further down, which write names via ToString, this overload
	/// delegates each element to the CData path.
	/// </summary>
	public CStringBuilder Marshal(List<BattleDropInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<BossSummaryInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<BreakThoughInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<BuffInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// For five entries the loop runs five times and writes four separators, since "," is skipped
	/// only while _i is 0.
	/// </summary>
	public CStringBuilder Marshal(List<CQueueTeamInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<CampWarRankItem> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<ChampionCandidate> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<ChargeLog> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<ChargeRankData> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// The list is enumerated directly, not copied, so it must stay unchanged until this method
	/// returns. Otherwise the next MoveNext throws InvalidOperationException partway through the
	/// output.
	/// </summary>
	public CStringBuilder Marshal(List<ChatMessageDBNode> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<ChatMessageData> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<ClientFriendNode> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<ClientStranger> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<CollectionClientMember> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<CollectionInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<CollectionInviteInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<ConstructMsg> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<DailyPayRewardItemCfg> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<DamageData> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<DianJinInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<DropItemConf> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// In the enum overloads the loop variable keeps its enum type. Each value is written as
	/// _o.ToString(), which gives the member name for a defined value and its numeric text for an
	/// undefined one.
	/// </summary>
	public CStringBuilder Marshal(List<EAttribute> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (EAttribute _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o.ToString());
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// An empty EEliteMatchType list writes the frame with count 0 and nothing between the
	/// parentheses, the same as the record overloads.
	/// </summary>
	public CStringBuilder Marshal(List<EEliteMatchType> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (EEliteMatchType _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o.ToString());
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<EEnChouType> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (EEnChouType _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o.ToString());
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<EGuildConstructType> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (EGuildConstructType _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o.ToString());
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// Names rather than numbers are written here, so renaming an EMapType member changes the text
	/// this method emits for that value.
	/// </summary>
	public CStringBuilder Marshal(List<EMapType> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (EMapType _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o.ToString());
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// Duplicates are written once per occurrence: a list holding the same EOpenFeature value twice
	/// gives count 2 and its text twice.
	/// </summary>
	public CStringBuilder Marshal(List<EOpenFeature> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (EOpenFeature _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o.ToString());
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<EUnitType> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (EUnitType _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o.ToString());
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// From here the overloads return to record types and again cast each element to CData, as in
	/// the first group.
	/// </summary>
	public CStringBuilder Marshal(List<EliteMatchGameResult> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<EliteMatchHistory> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<EliteMatchPlayerInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<EliteMatchQualifierInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<EliteMatchRegisterInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<EliteMatchResult> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<EliteMatchRoundResult> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// Ranking entries are written exactly as the list holds them. Any rank ordering must already
	/// be present in the list passed in.
	/// </summary>
	public CStringBuilder Marshal(List<EliteWatchingBattleRankInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<FriendDamage> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<FriendshipsCfg> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GMInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GemstoneAttrBoundCfg> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GemstoneData> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GemstoneHeroSuitCfg> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GodblessItem> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GodblessWeaponAndItem> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// The framing is identical to the other overloads, so output for a GodcastAttrLine list
	/// differs from an AcupointData list only in how Marshal renders each element.
	/// </summary>
	public CStringBuilder Marshal(List<GodcastAttrLine> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GrabInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GroupBriefInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GroupMemberDetail> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GuildApplierData> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GuildBossRankItem> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GuildBossTopRankItem> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// Exceptions from an element's Marshal are not caught here. They propagate to the caller with
	/// the frame still open and without the closing ")".
	/// </summary>
	public CStringBuilder Marshal(List<GuildFightingInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GuildForApplyData> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GuildMemberClientData> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GuildMsg> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GuildWarHistory> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<GuildWarRankItem> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// One HeroInfo writes "[", 1, "](", the single entry, ")" with no separator call.
	/// </summary>
	public CStringBuilder Marshal(List<HeroInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<HeroLevelInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<HeroQueueData> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<HeroRankInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<HeroTeamInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// The count prefix is the List's Count at entry, which for an unmodified list equals the
	/// number of entries the loop writes.
	/// </summary>
	public CStringBuilder Marshal(List<HistoryRankInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<HistoryRankRewardInfo> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	public CStringBuilder Marshal(List<HitBack> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}

	/// <summary>
	/// The final overload follows the same rules as all the record-list overloads above: the count
	/// comes first, "," goes only between entries, and ")" is written only after the loop finishes.
	/// </summary>
	public CStringBuilder Marshal(List<HitFly> ot)
	{
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int _i = 0;
		foreach (CData _o in ot)
		{
			if (_i != 0)
			{
				Marshal(",");
			}
			Marshal(_o);
			++_i;
		}
		Marshal(")");
		return this;
	}
}
