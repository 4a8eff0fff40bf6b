/*
 * Declares the empty public class CCommonDefine, which has no members.
 */
namespace GameCore
{
    public class CCommonDefine
    {
    }
}
