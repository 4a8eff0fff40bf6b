namespace BRAVANIA
{
    /// <summary>
    /// One &lt;Res&gt; entry of reslist.xml: an asset bundle and the zip it comes in.
    /// </summary>
    public class PackageInfo
    {
        public string AbName;
        public long AbSize;
        public string AbMD5;
        public string ZipName;
        public long ZipSize;
        public string ZipMD5;
    }
}
