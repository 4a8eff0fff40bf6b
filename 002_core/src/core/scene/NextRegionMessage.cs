/*
 * Message of type NextRegion that carries a single integer index, which the constructor sets and
 * outside code can only read.
 */
using System;
using core.message;

namespace core.scene
{
	/// <summary>
	/// 积极请求跳转到下一个区域的消息
	/// </summary>
	public class NextRegionMessage : core.message.Message
	{
		public NextRegionMessage(int index):base(core.message.MessageType.NextRegion)
		{
			Index = index;
		}
		
	    public int Index { get; private set; }
	}
	
}
