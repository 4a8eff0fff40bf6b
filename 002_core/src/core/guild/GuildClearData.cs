/*
 * Defines the messages that report the outcome of guild and red-packet operations. Each
 * constructor passes one fixed core.message.MessageType to the base Message. Most copy their
 * arguments into properties that only the constructor can set, so a message's contents stay as
 * built. Most carry an ECliRetCode result alongside the values the operation applied, such as the
 * new title, notice or settings.
 */
namespace core.guild
{
    public class CChangeGuildMemberTitleMessage : core.message.Message
    {
        public CChangeGuildMemberTitleMessage(ECliRetCode ret, ulong memberID, EGuildTitleType newTitle) : base(core.message.MessageType.ChangeGuildMemberTitleReturn)
        {
            this.ErrCode = ret;
            this.MemberID = memberID;
            this.NewTitle = newTitle;
        }

        public ECliRetCode ErrCode { get; private set; }

        public ulong MemberID { get; private set; }

        public EGuildTitleType NewTitle { get; private set; }
    }

    public class CChangeGuildNoticeReturnMessage : core.message.Message
    {
        public CChangeGuildNoticeReturnMessage(ECliRetCode ret, string notice) : base(core.message.MessageType.ChangeGuildNoticeReturn)
        {
            this.ErrCode = ret;
            this.Notice = notice;
        }

        public ECliRetCode ErrCode { get; private set; }

        public string Notice { get; private set; }
    }

    public class CChangeGuildSettingReturnMessage : core.message.Message
    {
        /// <summary>
        /// The applied settings travel with ret, so a receiver reads the icon, access type, minimum
        /// level and AD text from this one message.
        /// </summary>
        public CChangeGuildSettingReturnMessage(ECliRetCode ret, uint iconID, EGuildAccessType accessType, uint minMemberLevel, string ad) : base(core.message.MessageType.ChangeGuildSettingReturn)
        {
            this.ErrCode = ret;
            this.IconID = iconID;
            this.AccessType = accessType;
            this.MinMemberLevel = minMemberLevel;
            this.AD = ad;
        }

        public EGuildAccessType AccessType { get; private set; }

        public string AD { get; private set; }

        public ECliRetCode ErrCode { get; private set; }

        public uint IconID { get; private set; }

        public uint MinMemberLevel { get; private set; }
    }

    public class CDismissGuildReturnMessage : core.message.Message
    {
        public CDismissGuildReturnMessage(ECliRetCode ret) : base(core.message.MessageType.DismissGuildReturn)
        {
            this.ErrCode = ret;
        }

        public ECliRetCode ErrCode { get; private set; }
    }

    public class CRedPacketCountChangeMessage : core.message.Message
    {
        /// <summary>
        /// Carries no payload; the message type alone is the signal.
        /// </summary>
        public CRedPacketCountChangeMessage() : base(core.message.MessageType.RedPacketCountChange)
        {
        }
    }

    public class CRedPacketUpdateMessage : core.message.Message
    {
        /// <summary>
        /// Unlike the other messages here, the ID is a public field that any holder can reassign
        /// after construction.
        /// </summary>
        public ulong rpID;

        public CRedPacketUpdateMessage(ulong _rpID) : base(core.message.MessageType.RedPacketUpdate)
        {
            this.rpID = _rpID;
        }
    }

    public class CTransferGuildLeaderReturnMessage : core.message.Message
    {
        /// <summary>
        /// Only the result code is carried; the message does not name a new leader.
        /// </summary>
        public CTransferGuildLeaderReturnMessage(ECliRetCode ret) : base(core.message.MessageType.TransferGuildLeaderReturn)
        {
            this.ErrCode = ret;
        }

        public ECliRetCode ErrCode { get; private set; }
    }
}
