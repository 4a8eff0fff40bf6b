/*
 * Message of type NewNpcWave that carries a room index and a group index, passed to the
 * constructor in that order and read-only outside.
 */
using core.message;

namespace core.scene
{
	/// <summary>
	/// 新一波npc到来的消息
	/// </summary>
	public class NewNpcWaveMessage : core.message.Message
	{
		public NewNpcWaveMessage(int roomIndex, int groupIndex):base(core.message.MessageType.NewNpcWave)
		{
            RoomIndex = roomIndex;
			GroupIndex = groupIndex;
		}
		
		public int RoomIndex { get; private set; }
	    public int GroupIndex { get; private set; }
	}
}
