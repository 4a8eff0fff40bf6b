/*
 * Declares the abstract operations concrete data types must implement: creating, copying,
 * clearing, marshalling to and from octet streams, and building strings.
 */
namespace OBBENOR
{
    public abstract class CData
    {
        public abstract CData CreateData();
        public abstract CData Clone();
        public abstract IOctetsStream Marshal(IOctetsStream os);
        public abstract IOctetsStream UnMarshal(IOctetsStream os);
        public abstract void Clear();
        public abstract IStringBuilder MarshalString(IStringBuilder sb);
    }
}
