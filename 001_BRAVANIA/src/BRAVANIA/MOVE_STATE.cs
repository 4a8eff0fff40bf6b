namespace BRAVANIA
{
    /// <summary>
    /// Move request state of RoleMove.RequestMoveState.
    /// </summary>
    public enum MOVE_STATE
    {
        MS_NULL,
        MS_REQUEST_ONE,
        MS_REQUEST_TWO,
    }
}
