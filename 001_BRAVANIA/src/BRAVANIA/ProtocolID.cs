namespace BRAVANIA
{
    /// <summary>
    /// Protocols of the elite match and champion top menu (PveTopMenu); each value is the id of its protocol class.
    /// </summary>
    public enum ProtocolID
    {
        G2C_AddEliteMatchScore = (int)PtcG2CNtf_AddEliteMatchScore.PROTOCOL_TYPE,
        G2C_WatchingChampionInfo = (int)PtcG2CNtf_WatchingChampionInfo.PROTOCOL_TYPE,
        G2C_OneGameResult = (int)PtcG2CNtf_OneGameResult.PROTOCOL_TYPE,
        G2C_SyncTeamWinGameCount = (int)PtcG2CNtf_SyncTeamWinGameCount.PROTOCOL_TYPE,
        G2C_StartNewOneGame = (int)PtcG2CNtf_StartNewOneGame.PROTOCOL_TYPE,
    }
}
