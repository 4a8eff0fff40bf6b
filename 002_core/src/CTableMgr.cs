public partial class CTableMgr
{
    private OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Public field, so any code can read or change it directly.
    /// </summary>
    public string m_strTableFileNameSuffix;
    private COctetsStream m_os;
};
