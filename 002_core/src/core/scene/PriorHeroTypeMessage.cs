/*
 * Message of type PriorHero that carries a hero type. Its setter is public, so holders of the
 * message can change it.
 */
using core.message;

namespace core.scene
{
	/// <summary>
	/// 优先英雄类型的消息
	/// </summary>
	public class PriorHeroTypeMessage : core.message.Message
	{
		public PriorHeroTypeMessage(EHeroType tp):base(core.message.MessageType.PriorHero)
		{
			heroType = tp;
		}
		
	    public EHeroType heroType { get; set; }
	}
}
