/*
 * Message of type NextGroup that carries one integer index, assigned by the constructor.
 */
using System;
using core.message;

namespace core.scene
{   
	public class NextGroupMessage : core.message.Message
	{
		public NextGroupMessage(int index):base(core.message.MessageType.NextGroup)
		{
			Index = index;
		}
		
	    public int Index { get; private set; }
	}
}
