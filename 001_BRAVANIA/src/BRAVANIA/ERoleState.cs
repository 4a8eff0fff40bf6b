namespace BRAVANIA
{
    /// <summary>
    /// CUnit.GetCanOperate() values: ERS_NONE means nothing blocks the role's operation.
    /// </summary>
    public enum ERoleState
    {
        ERS_NONE = 0,
    }
}
