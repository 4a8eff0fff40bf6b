namespace BRAVANIA
{
    /// <summary>
    /// State of Player.gameState.
    /// </summary>
    public enum EGameState
    {
        Login,
    }
}
