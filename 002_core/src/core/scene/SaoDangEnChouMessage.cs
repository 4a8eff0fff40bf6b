/*
 * Message of type SaoDangEnChou that carries a SaoDangRes value, exposed as SDReason and set only
 * in the constructor.
 */
using core.message;

namespace core.scene
{
	public class SaoDangEnChouMessage : core.message.Message
	{
        public SaoDangEnChouMessage(SaoDangRes sdr)
            : base(core.message.MessageType.SaoDangEnChou) 
        {
            SDReason = sdr;
		}
		
        public SaoDangRes SDReason { get; private set; }
	}
}
