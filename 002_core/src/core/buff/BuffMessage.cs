/*
 * Message types sent for buff events. Each derives from core.message.Message and tags itself by
 * passing its own MessageType to the base constructor. Every payload is set once in the
 * constructor and read through properties with private setters.
 */
namespace core.buff
{
	/// <summary>
	/// Start, stop and reset messages carry only the buff wrapper.
	/// </summary>
	public class BuffStartMessage : core.message.Message
    {
        public BuffStartMessage(IBuffWrapper bw) : base(message.MessageType.BuffStart)
        {
            this.BuffWrapper = bw;
        }

        public IBuffWrapper BuffWrapper { get; private set; }
    }

    public class BuffStopMessage : core.message.Message
    {
        public BuffStopMessage(IBuffWrapper bw) : base(message.MessageType.BuffStop)
        {
            this.BuffWrapper = bw;
        }

        public IBuffWrapper BuffWrapper { get; private set; }
    }

    /// <summary>
    /// Carries one damage-over-time hit: the damage amount, its EDamageType, the PresentID value
    /// and the ESkillResult, along with the buff wrapper.
    /// </summary>
    public class BuffDOTMessage : core.message.Message
    {
        public BuffDOTMessage(IBuffWrapper bw, int damage, EDamageType type, int presentID, ESkillResult result)
            : base(message.MessageType.BuffDOT)
        {
            this.BuffWrapper = bw;
            this.Damage = damage;
            this.DamageType = type;
            this.PresentID = presentID;
            this.Result = result;
        }

        public IBuffWrapper BuffWrapper { get; private set; }
        public int Damage { get; private set; }
        public EDamageType DamageType { get; private set; }
        public int PresentID { get; private set; }
        public ESkillResult Result { get; private set; }
    }

    /// <summary>
    /// Unlike the other messages, this one carries the Buff itself rather than an IBuffWrapper,
    /// together with the CUnit passed as owner.
    /// </summary>
    public class BuffImmunizeMessage : core.message.Message
    {
        public BuffImmunizeMessage(Buff bw, GameCore.CUnit owner)
            : base(message.MessageType.BuffImmunize)
        {
            this.Buff = bw;
            this.Owner = owner;
        }

        public GameCore.CUnit Owner { get; private set; }
        public Buff Buff { get; private set; }

    }

    public class BuffResetMessage : core.message.Message
    {
        public BuffResetMessage(IBuffWrapper bw) : base(message.MessageType.BuffReset)
        {
            this.BuffWrapper = bw;
        }

        public IBuffWrapper BuffWrapper { get; private set; }
    }
}
