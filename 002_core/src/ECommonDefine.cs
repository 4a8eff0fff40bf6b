using System.ComponentModel;
/// <summary>
/// 服务器常量
/// </summary>
public enum ECommonDefine
{
    /// <summary>
    /// This is an id constant, not an enum value; it starts at 1, so there is no zero member here.
    /// </summary>
    [Description("家地图id")]
    ECD_HOME_MAP_ID = 1,
}
