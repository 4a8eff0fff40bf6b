// Part of the game-server stand-in: the guild war's and the guild boss's heroes and their revive, answered from the
// enter notice the account was sent, the account's held heroes and the shipped tables:
//   an EMT_GUILD_WAR or EMT_GUILD_BOSS map   PtcG2CNtf_SyncAllUnitInfo names the entered heroes (the held HeroInfo, the
//                          Role table's HP) as the account's units, numbered by their place in the enter notice from 1:
//                          before PtcG2CNtf_AfterEnterScene (the battle UI lists them), and again a moment (200 ms) after
//                          PtcG2CNtf_StartScene with the first on the field at the map's birth position (PVEState then
//                          hears it come). The client's own code takes these maps' units from the server
//                          (CUnitAiMgr's online maps, GuildProcessor.GetUnits, PtcG2CNtf_AttributeChanged's HP), so
//                          MapLogic.txt makes no local hero there, and PtcG2CNtf_ReviveUnit names the unit by that number
//   PtcC2GReq_ReviveHero   a hero of the enter notice revived: PtcG2CNtf_ReviveUnit with its unit and the hero counted
//                          (the account's guild war or guild boss hero list, as the client counts it); the dead unit
//                          stays on the field and the client's revive makes it whole there (CUnit.Revive). The war's
//                          are refused past global.txt's GuildWarMaxReviveCount (WarUI's slot offers no more), the
//                          boss's paid in yuan bao at guild/GuildBossHeroRevive.txt's row of the revive, the last past
//                          its rows (BossControllerUI.SetCostToRevive), else refused.
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // The enter's heroes as units on the field; a moment (200 ms) later, once the scene has started, they are taken off
        // and put back, so that the battle's view, which hears of units only from then on, makes them (not in the start's
        // frame, where the view would make a first unit and take it off before its role had started).
        private void SendGuildHeroUnits(uint dwTcpLinkID, ulong qwAccountID, PtcR2CNtf_EnterScene oEnter, bool bStarted)
        {
            MapCfg oMapCfg = m_oTableMgr.MapCfgTable.GetMapCfg(oEnter.m_wMapID);
            if (oMapCfg == null || (oMapCfg.m_eMapType != EMapType.EMT_GUILD_WAR && oMapCfg.m_eMapType != EMapType.EMT_GUILD_BOSS))
            {
                return;
            }
            AccountInfo oAccount = m_oMapAccountInfo[qwAccountID];
            List<uint> oVecHeroID = oEnter.m_oNtfEnterSceneInfo.m_oVecHeroID;
            PtcG2CNtf_SyncAllUnitInfo oSync = new PtcG2CNtf_SyncAllUnitInfo();
            for (int i = 0; i < oVecHeroID.Count; i++)
            {
                HeroInfo oHero;
                if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oVecHeroID[i], out oHero))
                {
                    continue;
                }
                if (bStarted)
                {
                    m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_RemoveUnitFromScene { m_dwUnitID = (uint)i + 1 }, 0, true);
                }
                int nHP = m_oTableMgr.RoleTable.GetRoleTableCfg(oVecHeroID[i]).m_nHP;
                oSync.m_oVecUnitInfo.Add(new UnitInfo
                {
                    m_dwUnitID = (uint)i + 1, m_bIsInScene = true, m_qwAccountID = qwAccountID, m_dwRoleTemplateID = oVecHeroID[i], m_oHeroInfo = oHero,
                    m_oPos = oMapCfg.BornPosition, m_fFaceTo = oMapCfg.m_fBornFaceTo, m_nMaxHP = nHP, m_nHP = nHP
                });
            }
            m_pNetServerProcessor.Send(dwTcpLinkID, oSync, 0, true);
            if (!bStarted)
            {
                m_oTimerMgr.SetTimer(new CSendLater { m_fSend = () => SendGuildHeroUnits(dwTcpLinkID, qwAccountID, oEnter, true) }, "units", 200, 1);
            }
        }

        // A send put off by a timer.
        private class CSendLater : CTimer
        {
            public Action m_fSend;

            public override void OnTimer() { m_fSend(); }
        }

        private void OnReviveHero(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ulong qwAccountID = CurAccountID();
            AccountInfo oAccount;
            PtcR2CNtf_EnterScene oEnter;
            if (!m_oMapAccountInfo.TryGetValue(qwAccountID, out oAccount) || !m_oMapAccountScene.TryGetValue(qwAccountID, out oEnter))
            {
                return;
            }
            uint dwRoleID = ((PtcC2GReq_ReviveHero)oProtocol).m_dwRoleID;
            int nIndex = oEnter.m_oNtfEnterSceneInfo.m_oVecHeroID.IndexOf(dwRoleID);
            MapCfg oMapCfg = m_oTableMgr.MapCfgTable.GetMapCfg(oEnter.m_wMapID);
            if (nIndex < 0 || oMapCfg == null)
            {
                return;
            }
            SortedDictionary<uint, ushort> oRevives;
            ushort wRevived;
            if (oMapCfg.m_eMapType == EMapType.EMT_GUILD_WAR)
            {
                oRevives = oAccount.m_oAccountMainData.m_oGuildWarHeroList.m_oReviveCount;
                oRevives.TryGetValue(dwRoleID, out wRevived);
                if (wRevived >= m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_dwGuildWarMaxReviveCount)
                {
                    Log("account {0}: hero {1} has no guild war revive left", qwAccountID, dwRoleID);
                    return;
                }
            }
            else if (oMapCfg.m_eMapType == EMapType.EMT_GUILD_BOSS)
            {
                oRevives = oAccount.m_oAccountMainData.m_oGuildBossHeroList.m_oReviveCount;
                oRevives.TryGetValue(dwRoleID, out wRevived);
                SortedDictionary<ushort, GuildBossHeroReviveCfg> oRows = m_oTableMgr.GuildBossHeroReviveTable.GetAllGuildBossHeroReviveCfg();
                ushort wRow = (ushort)System.Math.Min(wRevived + 1, oRows.Count);
                if (oRows.Count == 0 || PayYuanBao(m_dwCurTcpLinkID, oAccount, oRows[wRow].m_dwCostYuanbao) != ECliRetCode.ECRC_SUCCESS)
                {
                    Log("account {0}: guild boss revive of hero {1} unpaid", qwAccountID, dwRoleID);
                    return;
                }
            }
            else
            {
                return;
            }
            oRevives[dwRoleID] = (ushort)(wRevived + 1);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_ReviveUnit { m_dwUnitOrRoleID = (uint)nIndex + 1 }, 0, true);
            Log("account {0}: hero {1} revived in map {2} ({3} revives)", qwAccountID, dwRoleID, oEnter.m_wMapID, wRevived + 1);
        }
    }
}
