namespace BRAVANIA
{
    /// <summary>
    /// Inspector option of GameManager: Default keeps the platform's asset bundle setting.
    /// </summary>
    public enum AssetBundleOption
    {
        Default,
        ForceOn,
        ForceOff,
    }
}
