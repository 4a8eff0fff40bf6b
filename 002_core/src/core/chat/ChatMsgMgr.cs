/*
 * Plain chat data types: a message record in which only Processed can change, a list that keeps
 * messages in the order they are added, and Message subclasses that carry incoming chat, channel
 * block info, system text and AI text.
 */
using System;
using System.Collections.Generic;
using core.message;

using OBBENOR;

namespace core.chat
{
    public class ChatMessage
    {
        /// <summary>
        /// Processed always starts false, and the voice list reference is kept rather than copied,
        /// so later changes the caller makes to it show through.
        /// </summary>
        public ChatMessage(UInt64 sourceID, string sourceName, ushort sourceLevel, uint sourceIconID, string text, byte viplv, List<byte> voice, uint dwVoiceLen, uint time, bool targetOffline,UInt64 qwTargetID,string strTargetName,uint dwTargetIconID,uint sourceHeadFrameID,uint targetHeadFrameID)
        {
            this.SourceID = sourceID;
            this.SourceName = sourceName;
            this.SourceLevel = sourceLevel;
            SourceIconID = sourceIconID;
            this.SourceHeadFrameID = sourceHeadFrameID;
            this.TargetID = qwTargetID;
            this.TargetName = strTargetName;
            this.TargetIconID = dwTargetIconID;
            this.TargetHeadFrameID = targetHeadFrameID;
            Text = text;
            Voice = voice;
            VoiceLen = dwVoiceLen;
            Time = time;
            TargetOffline = targetOffline;
            Processed = false;
            this.vipLevel = viplv;
        }
        public UInt64 TargetID { get; private set; }
        public string TargetName { get; private set; }
        public uint TargetIconID { get; private set; }
        public uint TargetHeadFrameID { get; private set; }
        public UInt64 SourceID { get; private set; }
        public byte vipLevel { get; private set; }
        public string SourceName { get; private set; }
        public ushort SourceLevel { get; private set; }
        public uint SourceIconID { get; private set; }
        public uint SourceHeadFrameID { get; private set; }
        public string Text { get; private set; }
        public List<byte> Voice { get; private set; }
        public uint VoiceLen { get; private set; }
        public bool Processed { get; set; }
        public uint Time { get; private set; }
        public bool TargetOffline { get; private set; }
    }


    public class ChatMsgList
    {
        public List<ChatMessage> Messages = new List<ChatMessage>();
        /// <summary>
        /// Appends with no size limit or duplicate check and returns the new message so the caller
        /// can pass it on.
        /// </summary>
        public ChatMessage AddMsg(UInt64 sourceID, string sourceName, ushort sourceLevel, uint sourceIconID, string text, byte viplv, List<byte> voice, uint dwVoiceLen, uint time, bool targetOffline, UInt64 qwTargetID, string strTargetName, uint dwTargetIconID, uint sourceHeadFrameID, uint targetHeadFrameID)
        {
            var msg = new ChatMessage(sourceID, sourceName, sourceLevel, sourceIconID, text, viplv, voice, dwVoiceLen, time, targetOffline, qwTargetID, strTargetName, dwTargetIconID, sourceHeadFrameID, targetHeadFrameID);

            Messages.Add(msg);

            return msg;
        }

        public void MarkAsRead()
        {
        }

        public void ClearMessage()
        {
            Messages.Clear();
        }
    }

    public class CChatMsgComingMessage : Message
    {
        /// <summary>
        /// Unlike the other message classes, the caller chooses the message type here.
        /// </summary>
        public CChatMsgComingMessage(MessageType type, EChatChannel channel, ChatMessage msg)
            : base(type)
        {
            Channel = channel;
            Msg = msg;
        }

        public EChatChannel Channel { get; private set; }

        public ChatMessage Msg { get; private set; }
    }

    public class ChannelBlockInfoUpdateMessage : Message
    {
        public ChannelBlockInfo Info;
        public ChannelBlockInfoUpdateMessage(ChannelBlockInfo info) : base(MessageType.ChannelBlockInfoUpdate)
        {
            Info = info;
        }
    }

    public class SystemMsgComingMessage : Message
    {
        /// <summary>
        /// bIsUrgent and bIsSentByGM are stored as Urgent and IsSentByGM.
        /// </summary>
        public SystemMsgComingMessage(string text, bool bIsUrgent, bool bIsSentByGM)
            : base(MessageType.SystemMsgComing)
        {
            Text = text;
            Urgent = bIsUrgent;
            IsSentByGM = bIsSentByGM;
        }

        public string Text { get; private set; }

        public bool Urgent { get; private set; }

        public bool IsSentByGM { get; private set; }
    }

    public class AiTextMessage : Message
    {
        public AiTextMessage(string text, bool isBlue) : base(MessageType.AiText)
        {
            Text = text;
            IsBlue = isBlue;
        }

        public string Text { get; private set; }
        public bool IsBlue { get; private set; }
    }
}
