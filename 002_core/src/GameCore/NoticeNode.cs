/*
 * Holds a ushort notice value, starting at 0, and a link to a parent node, starting at null.
 */
namespace GameCore
{
    public class NoticeNode
    {
        public NoticeNode()
        {
            NoticeValue = 0;
            ParentNode = null;
        }

        public ushort NoticeValue { get; set;}
        public NoticeNode ParentNode { get; set;}
    }
}
