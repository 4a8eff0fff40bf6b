namespace BRAVANIA
{
    /// <summary>
    /// Protocols of the elite match and champion top menu (PveTopMenu); each value is the id
    /// CProtocolCfgMgr registers for the class named beside it.
    /// </summary>
    public enum ProtocolID
    {
        G2C_AddEliteMatchScore = 1321,      // PtcG2CNtf_AddEliteMatchScore
        G2C_WatchingChampionInfo = 1391,    // PtcG2CNtf_WatchingChampionInfo
        G2C_OneGameResult = 1437,           // PtcG2CNtf_OneGameResult
        G2C_SyncTeamWinGameCount = 1438,    // PtcG2CNtf_SyncTeamWinGameCount
        G2C_StartNewOneGame = 1439,         // PtcG2CNtf_StartNewOneGame
    }
}
