using System;

/// <summary>
/// Marks an AI action or condition with its place in the editor's tree ("ActionCode_脚本代码/Name").
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class GEClassAttribute : Attribute
{
    public string m_strPath;

    public GEClassAttribute(string strPath)
    {
        m_strPath = strPath;
    }
}
