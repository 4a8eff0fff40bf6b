/*
 * Concrete octets stream whose Create override returns a new COctetsStream instance.
 */
namespace OBBENOR
{
    public class COctetsStream : IOctetsStream
    {
        public override IOctetsStream Create() { return new COctetsStream(); }
    }
}
