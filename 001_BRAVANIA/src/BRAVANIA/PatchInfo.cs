namespace BRAVANIA
{
    /// <summary>
    /// One &lt;Patch&gt; entry of patchlist.xml.
    /// </summary>
    public class PatchInfo
    {
        public string Name;
        public long Size;
        public string MD5;
        public int Version;
    }
}
