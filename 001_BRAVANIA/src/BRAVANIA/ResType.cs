namespace BRAVANIA
{
    /// <summary>
    /// Kind of resource ResMgr loads; it picks the asset type and whether the result is instantiated.
    /// </summary>
    public enum ResType
    {
        ResType_GameObject,
        ResType_Table,
        ResType_Texture,
        ResType_Atlas,
        ResType_UI,
        ResType_Lua,
        ResType_Audio,
    }
}
