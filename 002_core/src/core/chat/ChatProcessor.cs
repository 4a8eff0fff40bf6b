/*
 * Keeps the client's chat state: a message list per channel, black-list filtering through the
 * friend processor, and channel block flags stored in the account's main data. Outgoing chat
 * leaves as protocols from SendMessage or SendMessage3v3. Incoming chat arrives through
 * RecvMessage or RecvChatList, is stored, and is posted as two chat-coming messages on the core's
 * dispatcher. It also raises unread notices for private and guild chat, which MarkAsRead clears.
 * Block and voice-block changes update the local flag first and then send an RPC. Most methods
 * that take an int channel ignore values EChatChannel does not define.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using core.message;
using GameCore;

namespace core.chat
{
    public class ChatProcessor
    {
        /// <summary>
        /// Holds one ChatMsgList per channel, and Init creates entries for enum values 0 through
        /// 14. Only GetMessages checks for a missing key before indexing.
        /// </summary>
        Dictionary<EChatChannel, ChatMsgList> msgLists;
        CCore core;
        /// <summary>
        /// Init runs here, so the lists exist as soon as the processor is built. Calling Init again
        /// replaces every list and drops stored messages.
        /// </summary>
        public ChatProcessor(CCore core)
        {
            this.core = core;
            Init();
        }

        public bool Init()
        {
            msgLists = new Dictionary<EChatChannel, ChatMsgList>();
            // Casting i to EChatChannel creates a key for each value from 0 to 14, whether or not
            // the enum names it.
            for(int i = 0; i < 15; i++)
            {
                msgLists.Add((EChatChannel)i, new ChatMsgList());
            }
            return true;
        }

        public void TestFunc(CChatMsgComingMessage msg)
        {

        }

        /// <summary>
        /// Returns null for an undefined channel or one without a list. Private chat, and any
        /// channel while the black list is empty, return the stored Messages directly. Otherwise a
        /// new list is built without messages whose SourceID is black-listed.
        /// </summary>
        public List<ChatMessage> GetMessages(int nChannel)
        {
            // Enum.ToObject accepts any int, so it is the IsDefined check that rejects a value
            // with no named member.
            EChatChannel channel = (EChatChannel)Enum.ToObject(typeof(EChatChannel), nChannel);
            if (!Enum.IsDefined(typeof(EChatChannel), channel))
            {
                return null;
            }

            if (!msgLists.ContainsKey(channel))
                return null;

            if (channel != EChatChannel.CC_PRIVATE && core.FriendProcessor.BlackAccounts.Any())
            {
                List<ChatMessage> list = new List<ChatMessage>();
                for (int i = 0; i < msgLists[channel].Messages.Count; i++)
                {
                    if (!core.FriendProcessor.BlackAccounts.Contains(msgLists[channel].Messages[i].SourceID))
                    {
                        list.Add(msgLists[channel].Messages[i]);
                    }
                }
                return list;
            }
            return msgLists[channel].Messages;
        }

        /// <summary>
        /// Only the 3v3, 2v2 and summon-boss channels pass, and anything else returns silently.
        /// Chat always goes out as PtcC2GReq_Chat, without SendMessage's level gate or its
        /// onSendMessage event.
        /// </summary>
        public void SendMessage3v3(int nChannel, string text, List<byte> voice, ulong targetID, uint dwVoiceLen)
        {
            EChatChannel channel = (EChatChannel)Enum.ToObject(typeof(EChatChannel), nChannel);
            if (!Enum.IsDefined(typeof(EChatChannel), channel) ||
                !(channel == EChatChannel.CC_PK3V3 ||
                 channel == EChatChannel.CC_SUMMON_BOSS ||
                    channel == EChatChannel.CC_PK2V2))
            {
                return;
            }
            if (voice == null)
            {
                voice = new List<byte>();
            }

            PtcC2GReq_Chat msg = new PtcC2GReq_Chat();
            msg.m_eChannel = channel;
            msg.m_strText = text;
            msg.m_oVoice = voice;
            msg.m_dwVoiceLength = dwVoiceLen;
            msg.m_qwTargetID = targetID;
            core.SendProtocol(msg);
        }

        /// <summary>
        /// Validates the channel and gates all-server chat on level or VIP. It then replaces a null
        /// voice with an empty list and picks the protocol by map type.
        /// </summary>
        public void SendMessage(int nChannel, string text, List<byte> voice, ulong targetID, uint dwVoiceLen)
        {
            EChatChannel channel = (EChatChannel)Enum.ToObject(typeof(EChatChannel), nChannel);
            if (!Enum.IsDefined(typeof(EChatChannel), channel))
            {
                return;
            }

            if (channel == EChatChannel.CC_ALL_SERVER)
            {
                GlobalCfg globalCfg = core.TableMgr.GlobalTable.GetGlobalCfg(1);
                // Sending is refused only when both account level and VIP level are below their
                // thresholds; reaching either one is enough. With thresholds of 30 and 2, for
                // example, a level 35 account at VIP 0 may send. When refused, a tip is shown with
                // both thresholds.
                if (core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel < (int)globalCfg.m_wSendChatVoiceAccountLevel
                    && core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel < globalCfg.m_wSendChatVoiceVIPLevel)
                {
                    core.ClientCallBack.ShowTip("玩家等级满{0}或至尊{1}开启聊天", 3f, globalCfg.m_wSendChatVoiceAccountLevel, globalCfg.m_wSendChatVoiceVIPLevel);
                    return;
                }
            }

            if (voice == null)
            {
                voice = new List<byte>();
            }

            // On elite-match and champion maps, PtcC2GReq_Chat is sent and onSendMessage is not
            // raised. Everywhere else, PtcC2MReq_Chat is sent and subscribers then receive that
            // same message object.
            if (core.Scene.MapCfg.MapType == EMapType.EMT_ELITE_MATCH || core.Scene.MapCfg.MapType == EMapType.EMT_CHAMPION)
            {
                PtcC2GReq_Chat g = new PtcC2GReq_Chat();
                g.m_eChannel = channel;
                g.m_strText = text;
                g.m_oVoice = voice;
                g.m_dwVoiceLength = dwVoiceLen;
                g.m_qwTargetID = targetID;
                core.SendProtocol(g);
            }
            else
            {
                PtcC2MReq_Chat msg = new PtcC2MReq_Chat();
                msg.m_eChannel = channel;
                msg.m_strText = text;
                msg.m_oVoice = voice;
                msg.m_dwVoiceLength = dwVoiceLen;
                msg.m_qwTargetID = targetID;
                core.SendProtocol(msg);
                if (onSendMessage != null)
                    onSendMessage(msg);
            }
        }

        /// <summary>
        /// Drops the message if its channel is blocked in ChannelBlockInfo, or if it is not private
        /// and the sender is black-listed. Otherwise it is appended to the channel list, and the
        /// resulting ChatMessage is posted twice, as ChatMsgComing and as ChatMsgComing2.
        /// </summary>
        public void RecvMessage(EChatChannel channel, ulong sourceID, string sourceName, ushort sourceLevel, uint sourceIconID, string text, byte viplv,
            List<byte> voice, uint dwVoiceLen, uint time, bool targetOffline, ulong qwTargetID, string strTargetName, uint dwTargetIconID, uint sourceHeadFrameID, uint targetHeadFrameID)
        {
            // Only these five channels have a block check; messages on any other channel are never
            // dropped here.
            switch (channel)
            {
                case EChatChannel.CC_ALL_SERVER:
                    if (ChannelBlockInfo.m_bAllServerBlocked)
                        return;
                    break;
                case EChatChannel.CC_WORLD:
                    if (ChannelBlockInfo.m_bWorldBlocked)
                        return;
                    break;
                case EChatChannel.CC_SYSTEM:
                    if (ChannelBlockInfo.m_bSystemBlocked)
                        return;
                    break;
                case EChatChannel.CC_GUILD:
                    if (ChannelBlockInfo.m_bGuildBlocked)
                        return;
                    break;
                case EChatChannel.CC_PRIVATE:
                    if (ChannelBlockInfo.m_bPrivateBlocked)
                        return;
                    break;
                default:
                    break;
            }
            // Private chat is exempt from the black list. Any() short-circuits before the Contains
            // lookup when the list is empty.
            if (channel != EChatChannel.CC_PRIVATE && core.FriendProcessor.BlackAccounts.Any() && core.FriendProcessor.BlackAccounts.Contains(sourceID))
                return;
            ChatMessage msg = msgLists[channel].AddMsg(sourceID, sourceName, sourceLevel, sourceIconID, text, viplv, voice, dwVoiceLen, time, targetOffline, qwTargetID, strTargetName, dwTargetIconID
                , sourceHeadFrameID, targetHeadFrameID);
            CChatMsgComingMessage message = new CChatMsgComingMessage(MessageType.ChatMsgComing, channel, msg);
            CChatMsgComingMessage message2 = new CChatMsgComingMessage(MessageType.ChatMsgComing2, channel, msg);
            core.MessageDispatcher.PostMessage(message);
            core.MessageDispatcher.PostMessage(message2);

            //通知未读消息
            if (sourceID != core.Account.AccountInfo.m_qwAccountID)
            {
                // Unread notices come only from messages sent by another account, so the player's
                // own messages raise none.
                if (channel == EChatChannel.CC_PRIVATE)
                {
                    core.NoticeProcessor.UpdatePrivateChat(true);
                }
                else if (channel == EChatChannel.CC_GUILD)
                {
                    core.NoticeProcessor.UpdateGuildChat(true);
                }
            }
        }

        /// <summary>
        /// Loads a batch into one channel under the same block rules as RecvMessage, but with no
        /// black-list filtering and no voice data. Each entry from another account raises the
        /// private or guild unread notice.
        /// </summary>
        public void RecvChatList(EChatChannel channel, List<ChatMessageData> chatList)
        {
            switch (channel)
            {
                case EChatChannel.CC_ALL_SERVER:
                    if (ChannelBlockInfo.m_bAllServerBlocked)
                        return;
                    break;
                case EChatChannel.CC_WORLD:
                    if (ChannelBlockInfo.m_bWorldBlocked)
                        return;
                    break;
                case EChatChannel.CC_SYSTEM:
                    if (ChannelBlockInfo.m_bSystemBlocked)
                        return;
                    break;
                case EChatChannel.CC_GUILD:
                    if (ChannelBlockInfo.m_bGuildBlocked)
                        return;
                    break;
                case EChatChannel.CC_PRIVATE:
                    if (ChannelBlockInfo.m_bPrivateBlocked)
                        return;
                    break;
                default:
                    break;
            }
            for (int i = 0; i < chatList.Count; i++)
            {
                msgLists[channel].AddMsg(chatList[i].m_qwSourceID, chatList[i].m_strSourceName, chatList[i].m_wSourceLevel, chatList[i].m_dwSourceIconID, chatList[i].m_strText, chatList[i].m_btSourceVipLevel,
                    null, 0, chatList[i].m_dwTime, false, chatList[i].m_qwTargetID, chatList[i].m_strTargetName, chatList[i].m_dwTargetIconID, chatList[i].m_dwSourceHeadFrameID, chatList[i].m_dwTargetHeadFrameID);
                if (channel == EChatChannel.CC_PRIVATE)
                {
                    if (chatList[i].m_qwSourceID != core.Account.AccountInfo.m_qwAccountID)
                    {
                        core.NoticeProcessor.UpdatePrivateChat(true);
                    }
                }
                else if (channel == EChatChannel.CC_GUILD)
                {
                    if (chatList[i].m_qwSourceID != core.Account.AccountInfo.m_qwAccountID)
                    {
                        core.NoticeProcessor.UpdateGuildChat(true);
                    }
                }
            }
            // A single pair of messages is posted after the whole batch, even when chatList is
            // empty. These carry a null ChatMessage, unlike RecvMessage, which passes the stored
            // message.
            CChatMsgComingMessage message = new CChatMsgComingMessage(MessageType.ChatMsgComing, channel, null);
            core.MessageDispatcher.PostMessage(message);
            CChatMsgComingMessage message2 = new CChatMsgComingMessage(MessageType.ChatMsgComing2, channel, null);
            core.MessageDispatcher.PostMessage(message2);
        }

        //清除某个频道的所有消息
        public void ClearChannel(int channelValue)
        {
            EChatChannel channel = (EChatChannel)Enum.ToObject(typeof(EChatChannel), channelValue);
            if (!Enum.IsDefined(typeof(EChatChannel), channel))
            {
                return;
            }

            msgLists[channel].ClearMessage();
        }

        //设置频道是否可用
        public void SetChannelBlocked(EChatChannel channel, bool blocked)
        {
            // Only the world, private, guild and all-server flags can be set here. The system flag
            // checked in RecvMessage, and any other channel, are left unchanged.
            switch (channel)
            {
                case EChatChannel.CC_WORLD:
                    ChannelBlockInfo.m_bWorldBlocked = blocked;
                    break;
                case EChatChannel.CC_PRIVATE:
                    ChannelBlockInfo.m_bPrivateBlocked = blocked;
                    break;
                case EChatChannel.CC_GUILD:
                    ChannelBlockInfo.m_bGuildBlocked = blocked;
                    break;
                case EChatChannel.CC_ALL_SERVER:
                    ChannelBlockInfo.m_bAllServerBlocked = blocked;
                    break;
            }
        }

        public void SetChannelVoiceBlocked(EChatChannel channel, bool voiceBlocked)
        {
            // Covers the same four channels as SetChannelBlocked, but sets the voice flags.
            switch (channel)
            {
                case EChatChannel.CC_WORLD:
                    ChannelBlockInfo.m_bWorldVoiceBlocked = voiceBlocked;
                    break;
                case EChatChannel.CC_PRIVATE:
                    ChannelBlockInfo.m_bPrivateVoiceBlocked = voiceBlocked;
                    break;
                case EChatChannel.CC_GUILD:
                    ChannelBlockInfo.m_bGuildVoiceBlocked = voiceBlocked;
                    break;
                case EChatChannel.CC_ALL_SERVER:
                    ChannelBlockInfo.m_bAllServerVoiceBlocked = voiceBlocked;
                    break;
            }
        }

        //屏蔽会消息到MObj
        public void BlockChannel(int channelValue)
        {
            EChatChannel channel = (EChatChannel)Enum.ToObject(typeof(EChatChannel), channelValue);
            if (!Enum.IsDefined(typeof(EChatChannel), channel))
            {
                return;
            }

            // The local flag is set before the RPC, so messages on this channel are dropped from
            // now on without waiting for a reply. UnBlockChannel, BlockVoice and UnBlockVoice
            // follow the same order, each with its own RPC ID.
            SetChannelBlocked(channel, true);

            BlockChannelArg arg = new BlockChannelArg();
            arg.m_eChannel = channel;
            arg.m_bBlock = true;
            core.CallRpc(313u, arg);
        }

        public void UnBlockChannel(int channelValue)
        {
            EChatChannel channel = (EChatChannel)Enum.ToObject(typeof(EChatChannel), channelValue);
            if (!Enum.IsDefined(typeof(EChatChannel), channel))
            {
                return;
            }

            SetChannelBlocked(channel, false);

            BlockChannelArg arg = new BlockChannelArg();
            arg.m_eChannel = channel;
            arg.m_bBlock = false;
            core.CallRpc(313u, arg);
        }

        public void BlockVoice(int channelValue)
        {
            EChatChannel channel = (EChatChannel)Enum.ToObject(typeof(EChatChannel), channelValue);
            if (!Enum.IsDefined(typeof(EChatChannel), channel))
            {
                return;
            }

            SetChannelVoiceBlocked(channel, true);

            BlockVoiceArg arg = new BlockVoiceArg();
            arg.m_eChannel = channel;
            arg.m_bBlock = true;
            core.CallRpc(314u, arg);
        }

        public void UnBlockVoice(int channelValue)
        {
            EChatChannel channel = (EChatChannel)Enum.ToObject(typeof(EChatChannel), channelValue);
            if (!Enum.IsDefined(typeof(EChatChannel), channel))
            {
                return;
            }

            SetChannelVoiceBlocked(channel, false);

            BlockVoiceArg arg = new BlockVoiceArg();
            arg.m_eChannel = channel;
            arg.m_bBlock = false;
            core.CallRpc(314u, arg);
        }

        //频道屏蔽信息
        public ChannelBlockInfo ChannelBlockInfo
        {
            // Every read goes through the account's main data. Replacing that data, or calling
            // UpdateChannelBlockInfo, changes what all block checks here see.
            get
            {
                return core.Account.AccountInfo.m_oAccountMainData.m_oChatChannelBlockInfo;
            }
            private set
            {
                core.Account.AccountInfo.m_oAccountMainData.m_oChatChannelBlockInfo = value;
            }
        }

        public void UpdateChannelBlockInfo(ChannelBlockInfo info)
        {
            // Replaces the whole block-info object, then posts ChannelBlockInfoUpdateMessage
            // carrying that same object.
            ChannelBlockInfo = info;
            ChannelBlockInfoUpdateMessage message = new ChannelBlockInfoUpdateMessage(info);
            core.MessageDispatcher.PostMessage(message);
        }

        //告诉MObj此频道消息已读
        public void MarkAsRead(int channelValue)
        {
            // Unlike the other int entry points, the channel is not checked with IsDefined, so any
            // value is sent in the notification. Only private and guild chat then clear a local
            // unread notice.
            EChatChannel channel = (EChatChannel)Enum.ToObject(typeof(EChatChannel), channelValue);
            PtcC2MNtf_ChatMsgRead ntf = new PtcC2MNtf_ChatMsgRead();
            ntf.m_eChannel = channel;
            core.SendProtocol(ntf);

            //通知未读消息
            if (channel == EChatChannel.CC_PRIVATE)
            {
                core.NoticeProcessor.UpdatePrivateChat(false);
            }
            if (channel == EChatChannel.CC_GUILD)
            {
                core.NoticeProcessor.UpdateGuildChat(false);
            }
        }

        public void Forbid(ulong qwID)
        {
            // Sends a ForbidTalkArg with the given ID over RPC 699; no local state changes.
            ForbidTalkArg arg = new ForbidTalkArg();
            arg.m_qwObjectID = qwID;
            core.CallRpc(699u, arg);
        }

        /// <summary>
        /// Raised only from SendMessage, after a PtcC2MReq_Chat has been sent.
        /// </summary>
        public event Action<PtcC2MReq_Chat> onSendMessage;
    }
}
