/*
 * Message of type ChangeEnChou that carries an index and a success flag, both assigned only
 * through its constructor.
 */
using System;
using core.message;

namespace core.scene
{
	
    /// <summary>
    /// 切换遇仇副本消息
    /// </summary>
	public class ChangeEnChouMessage : core.message.Message
	{
		public ChangeEnChouMessage(int index, bool suc):base(core.message.MessageType.ChangeEnChou)
		{
			Index = index;
			Suc = suc;
		}
		
	    public int Index { get; private set; }
	    public bool Suc { get; private set; }
	}
}
