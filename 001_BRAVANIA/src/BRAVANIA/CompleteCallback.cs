namespace BRAVANIA
{
    /// <summary>
    /// Called when AutoPatch.Patch ends; isUpdateData is true when patches were applied.
    /// </summary>
    public delegate void CompleteCallback(bool result, bool isUpdateData, string msg);
}
