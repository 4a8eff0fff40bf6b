/*
 * Message types posted through core.message for guild data changes and for the results of guild
 * requests. Each passes its own MessageType to the base and exposes its payload through a property
 * with a private setter. CMyGuildUpdatedMessage also holds a static comparison that orders guild
 * members for display.
 */
using System.Collections.Generic;

namespace core.guild
{
    public class CMyGuildUpdatedMessage : core.message.Message
    {
        /// <summary>
        /// Negative puts lhs first. Equal account IDs compare as 0. After that, members not
        /// awaiting approval come before those awaiting approval. Then leader, then vice leader,
        /// then higher contribution, then higher level, and finally lower account ID. Example: two
        /// ordinary approved members with contributions 500 and 300 give -1, so the 500 member is
        /// listed first.
        /// </summary>
        public static int MemberDisplayPriorityCompare(GuildMemberClientData lhs, GuildMemberClientData rhs)
        {
            if (lhs.m_qwAccountID == rhs.m_qwAccountID)
            {
                return 0;
            }

            if (lhs.m_eMemberState == EGuildMemberState.EGMS_WAIT_APPROVAL && rhs.m_eMemberState != EGuildMemberState.EGMS_WAIT_APPROVAL)
            {
                return 1;
            }
            else if (lhs.m_eMemberState != EGuildMemberState.EGMS_WAIT_APPROVAL && rhs.m_eMemberState == EGuildMemberState.EGMS_WAIT_APPROVAL)
            {
                return -1;
            }

            // A leader on the left returns -1 before the right side's title is checked.
            if (lhs.m_eTitle == EGuildTitleType.EGTT_LEADER)
            {
                return -1;
            }
            else if (rhs.m_eTitle == EGuildTitleType.EGTT_LEADER)
            {
                return 1;
            }

            if (lhs.m_eTitle == EGuildTitleType.EGTT_VICE_LEADER && rhs.m_eTitle != EGuildTitleType.EGTT_VICE_LEADER)
            {
                return -1;
            }
            else if (rhs.m_eTitle == EGuildTitleType.EGTT_VICE_LEADER && lhs.m_eTitle != EGuildTitleType.EGTT_VICE_LEADER)
            {
                return 1;
            }

            if (lhs.m_dwContribution < rhs.m_dwContribution)
            {
                return 1;
            }
            else if (lhs.m_dwContribution > rhs.m_dwContribution)
            {
                return -1;
            }

            if (lhs.m_dwLevel < rhs.m_dwLevel)
            {
                return 1;
            }
            else if (lhs.m_dwLevel > rhs.m_dwLevel)
            {
                return -1;
            }

            // The account ID is the last tiebreak, so two distinct members never compare as 0.
            if (lhs.m_qwAccountID > rhs.m_qwAccountID)
            {
                return 1;
            }
            return -1;
        }
        
        public CMyGuildUpdatedMessage(GuildClientData data) : base(core.message.MessageType.MyGuildDataUpdated)
        {
            // Stores the caller's object itself. The private setter stops reassignment from
            // outside, not changes to the object's contents.
            MyGuild = data;
        }

        public GuildClientData MyGuild 
        { 
            get;
            private set;
        }
    }

    public class CGuildListForApplyUpdatedMessage : core.message.Message
    {
        /// <summary>
        /// The list is kept by reference, not copied, so receivers see later changes the sender
        /// makes to it.
        /// </summary>
        public CGuildListForApplyUpdatedMessage(List<GuildForApplyData> list) : base(core.message.MessageType.GuildListForApplyUpdated)
        {
            ApplyList = list;
        }

        public List<GuildForApplyData> ApplyList 
        { 
            get;
            private set; 
        }
    }
    
    public class CGuildMsgListUpdatedMessage : core.message.Message
    {
        public CGuildMsgListUpdatedMessage(List<GuildMsg> list) : base(core.message.MessageType.GuildMsgListUpdated)
        {
            MsgList = list;
        }

        public List<GuildMsg> MsgList 
        { 
            get;
            private set;
        }
    }

    public class CGuildApplierListUpdatedMessage : core.message.Message
    {
        public CGuildApplierListUpdatedMessage(List<GuildApplierData> list) : base(core.message.MessageType.GuildApplierListUpdated)
        {
            ApplierList = list;
        }

        public List<GuildApplierData> ApplierList 
        { 
            get;
            private set;
        }
    }

    /// <summary>
    /// Success carries only a flag; error detail is not part of this message.
    /// </summary>
    public class CApplyForGuildFinishMessage : core.message.Message
    {
        public CApplyForGuildFinishMessage(bool success) : base(core.message.MessageType.ApplyForGuildFinish)
        {
            Success = success;
        }

        public bool Success
        {
            get; private set;
        }
    }

    public class CGuildForApplyByNameReturnMessage : core.message.Message
    {
        public CGuildForApplyByNameReturnMessage(List<GuildForApplyData> data) : base(core.message.MessageType.GuildForApplyByNameReturn)
        {
            Data = data;
        }

        public List<GuildForApplyData> Data
        {
            get;
            private set;
        }
    }

    public class CCreateGuildReturnMessage : core.message.Message
    {
        /// <summary>
        /// ErrCode carries the server's ECliRetCode for the create request as received.
        /// </summary>
        public CCreateGuildReturnMessage(ECliRetCode ret) : base(core.message.MessageType.CreateGuildReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CApplyForGuildReturnMessage : core.message.Message
    {
        public CApplyForGuildReturnMessage(ECliRetCode ret) : base(core.message.MessageType.ApplyForGuildReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CProcessApplicationForGuildReturnMessage : core.message.Message
    {
        public CProcessApplicationForGuildReturnMessage(ECliRetCode ret) : base(core.message.MessageType.ProcessApplicationForGuildReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CKickoutGuildMemberReturnMessage : core.message.Message
    {
        public CKickoutGuildMemberReturnMessage(ECliRetCode ret) : base(core.message.MessageType.KickoutGuildMemberReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CLeaveGuildReturnMessage : core.message.Message
    {
        public CLeaveGuildReturnMessage(ECliRetCode ret) : base(core.message.MessageType.LeaveGuildReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }
}
