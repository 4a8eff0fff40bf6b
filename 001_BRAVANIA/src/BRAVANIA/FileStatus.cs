namespace BRAVANIA
{
    /// <summary>
    /// Result of AutoPatch.CheckFileStatus.
    /// </summary>
    public enum FileStatus
    {
        OK,
        NotExist,
        NotComplete,
        Md5Error,
    }
}
