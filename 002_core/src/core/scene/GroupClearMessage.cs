/*
 * Message of type GroupClear that carries a room index and a group index. The constructor takes
 * the room index first, and both setters are private.
 */
using core.message;

namespace core.scene
{
	/// <summary>
	/// 一小关结束的消息
	/// </summary>
	public class GroupClearMessage : core.message.Message
	{
		public GroupClearMessage(int roomIndex, int groupIndex ) : base( core.message.MessageType.GroupClear )
		{
			GroupIndex = groupIndex;
			RoomIndex = roomIndex;
		}
		
		public int RoomIndex { get; private set; }
		
	    public int GroupIndex { get; private set; }
	}
}
