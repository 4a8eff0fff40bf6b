/*
 * Handles a revive notice whose single ID is used as a unit ID on most maps and as a role ID on
 * summon-boss maps. On other maps, the unit factory revives the unit. If the account has that unit
 * as a battle hero, its role's stored HP entry is dropped and its revive count is raised, for
 * guild-boss and guild-war maps only. On summon-boss maps no unit is revived: the ID goes straight
 * to the guild-boss hero list, where HP and hero attributes are removed and the revive count is
 * raised. The remaining methods serialize that one ID.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;
using core.unit;



public class PtcG2CNtf_ReviveUnit : CProtocol
{
	public const uint PROTOCOL_TYPE = 775;

	/// <summary>
	/// Read as a unit ID or as a role ID, depending on the map type checked in Process.
	/// </summary>
	public uint m_dwUnitOrRoleID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore ptr = (CCore)pNetworkCallBack;
		if (ptr.Scene.MapCfg.m_eMapType != EMapType.EMT_SUMMON_BOSS)
		{
			ptr.UnitFactory.ReviveUnit(m_dwUnitOrRoleID, true, false);
			// Maps the unit ID to a battle hero unit, so that its role item ID can key the
			// account's per-hero tables. A null result skips all bookkeeping.
			CUnit battleHeroUnitByUnitID = ptr.Account.GetBattleHeroUnitByUnitID(m_dwUnitOrRoleID);
			if (battleHeroUnitByUnitID != null)
			{
				// Map types other than guild boss and guild war get no bookkeeping after the
				// revive.
				switch (ptr.Scene.MapCfg.m_eMapType)
				{
				case EMapType.EMT_GUILD_BOSS:
				{
					// Removes the stored HP entry keyed by role item ID. The revive count table
					// below uses the same key.
					ptr.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHP.Remove(battleHeroUnitByUnitID.RoleItem.ID);
					SortedDictionary<uint, ushort> oReviveCount = ptr.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oReviveCount;
					if (oReviveCount.ContainsKey(battleHeroUnitByUnitID.RoleItem.ID))
					{
						// Counts are ushort, so a count of 65535 becomes 65536 here and truncates
						// to 0.
						oReviveCount[battleHeroUnitByUnitID.RoleItem.ID] = (ushort)(oReviveCount[battleHeroUnitByUnitID.RoleItem.ID] + 1);
					}
					else
					{
						// A role's first revive starts its count at 1.
						oReviveCount.Add(battleHeroUnitByUnitID.RoleItem.ID, (ushort)1);
					}
					break;
				}
				case EMapType.EMT_GUILD_WAR:
				{
					// Same steps as the guild-boss case, but applied to the guild-war hero list.
					ptr.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oHP.Remove(battleHeroUnitByUnitID.RoleItem.ID);
					SortedDictionary<uint, ushort> oReviveCount = ptr.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oReviveCount;
					if (oReviveCount.ContainsKey(battleHeroUnitByUnitID.RoleItem.ID))
					{
						oReviveCount[battleHeroUnitByUnitID.RoleItem.ID] = (ushort)(oReviveCount[battleHeroUnitByUnitID.RoleItem.ID] + 1);
					}
					else
					{
						oReviveCount.Add(battleHeroUnitByUnitID.RoleItem.ID, (ushort)1);
					}
					break;
				}
				}
			}
		}
		else
		{
			// Here the ID is used directly as the key, with no unit lookup. Hero attributes are
			// removed as well, which the map-typed branches above do not do.
			ptr.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHP.Remove(m_dwUnitOrRoleID);
			ptr.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHeroAttributes.Remove(m_dwUnitOrRoleID);
			SortedDictionary<uint, ushort> oReviveCount = ptr.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oReviveCount;
			if (oReviveCount.ContainsKey(m_dwUnitOrRoleID))
			{
				oReviveCount[m_dwUnitOrRoleID] = (ushort)(oReviveCount[m_dwUnitOrRoleID] + 1);
			}
			else
			{
				oReviveCount.Add(m_dwUnitOrRoleID, (ushort)1);
			}
		}
	}

	public PtcG2CNtf_ReviveUnit() : base(775u)
	{
		m_dwUnitOrRoleID = 0u;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_ReviveUnit";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_dwUnitOrRoleID = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_ReviveUnit();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal((CData)this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The one field is written and read alone, so the wire form is just this ID.
		cOctetsStream.Marshal(m_dwUnitOrRoleID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwUnitOrRoleID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_ReviveUnit{");
		cStringBuilder.Marshal("m_dwUnitOrRoleID = ");
		cStringBuilder.Marshal(m_dwUnitOrRoleID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
