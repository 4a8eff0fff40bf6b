// Part of the game-server stand-in: the arena's revenge (ArenaProcessor.StartRevenge, FinishRevenge), on the arena's own
// enter and result (GameServer.Scene.cs):
//   PtcC2GReq_EnterScene     of an EMT_OFFLINE_ARENA map naming an enemy account (m_qwEnemyAccountID): entered against
//                          that entrant, the enter notice a revenge (m_bIsRevenge); none is entered against the account
//                          itself or an account the arena doesn't hold (refused, PtcX2CNtf_ErrorMessage
//                          ECRC_ARENA_ILLEGAL_RANK, as a rank no entrant holds)
//   PtcC2GReq_FinishRevenge  answered as PtcC2GReq_FinishArena: a win over an entrant ranked above takes its rank, and
//                          PtcM2CNtf_UpdateArenaRankInfo sends the account's arena data and rank
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class CGameServer
    {
        private void RegisterArenaHandlers(CServerProtocolCfgMgr oCfgMgr)
        {
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_FinishRevenge.PROTOCOL_TYPE, (id, p, r) => OnFinishArena(id, new PtcC2GReq_FinishArena { m_bResult = ((PtcC2GReq_FinishRevenge)p).m_bResult }, r));
        }

        // The heroes an entrant fights with: its defence team (acc.ArenaMgr:SetArenaTeamReq), else its first four heroes.
        private static IEnumerable<HeroInfo> ArenaTeam(AccountInfo oEntrant)
        {
            SortedDictionary<uint, HeroInfo> oHeroes = oEntrant.m_oAccountSummary.m_oHeroList;
            List<uint> oTeam = oEntrant.m_oAccountSummary.m_oArenaData.m_oArenaDefenceHeros;
            return oTeam.Count > 0 ? oTeam.Where(oHeroes.ContainsKey).Select(id => oHeroes[id]) : oHeroes.Values.Take(4);
        }

        // The arena's enemy: a revenge's account, else the entrant at the rank asked for; never the account itself.
        private AccountInfo ArenaEnemy(ulong qwAccountID, EnterSceneInfo oInfo)
        {
            return ArenaEntrants().FirstOrDefault(a => a.m_qwAccountID != qwAccountID
                && (oInfo.m_qwEnemyAccountID != 0 ? a.m_qwAccountID == oInfo.m_qwEnemyAccountID : a.m_oAccountSummary.m_oArenaData.m_dwArenaRank == oInfo.m_dwRank));
        }
    }
}
