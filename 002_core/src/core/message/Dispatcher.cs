/*
 * Routes messages to handlers registered per MessageType, with handler lists indexed by the type's
 * integer value. SendMessage calls the handlers at once, while PostMessage queues a message for
 * the next Update. Two queue lists alternate: Update takes the current list and first switches
 * posting to the other one, so messages posted by handlers during dispatch wait for the following
 * Update. Handler removals requested during Update are deferred through a per-type pending set, so
 * the list being walked is not changed mid-iteration.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace core.message
{
    public class Dispatcher
    {
        private const int QueueSize = 2;
        private List<Message>[] msgs = new List<Message>[QueueSize];
        /// <summary>
        /// Slots 0 to 147 exist, so a MessageType whose integer value is 148 or more makes every
        /// lookup here throw.
        /// </summary>
        private List<MessageHandlerDelegate>[] handlers = new List<MessageHandlerDelegate>[148];
        private HashSet<MessageHandlerDelegate>[] handlersToRemoved = new HashSet<MessageHandlerDelegate>[148];

        private int activeQueue;
        /// <summary>
        /// True only while Update runs. RemoveHandler uses it to choose between removing now and
        /// deferring.
        /// </summary>
        private bool updating;

        public Dispatcher()
        {
            for (int i = 0; i < msgs.Length; ++i)
            {
                msgs[i] = new List<Message>();
            }

            for (int i = 0; i < handlers.Length; ++i)
            {
                handlers[i] = new List<MessageHandlerDelegate>();
                handlersToRemoved[i] = new HashSet<MessageHandlerDelegate>();
            }
        }

        public void Print()
        {
        }

        public void PostMessage(Message msg)
        {
            msgs[activeQueue].Add(msg);
        }

        public void SendMessage(Message msg)
        {
            for (int i = 0; i < handlers[(int)msg.Type].Count; ++i)
            {
                handlers[(int)msg.Type][i](msg);
            }
        }

        public void RemoveMessage(MessageType type)
        {
            for (int i = 0; i < msgs.Length; ++i)
            {
                List<Message> lst = msgs[i];
                lst.RemoveAll(m => { return m.Type == type; });
            }
        }

        public void ClearMessage()
        {
            for (int i = 0; i < msgs.Length; ++i)
            {
                List<Message> lst = msgs[i];
                lst.Clear();
            }
        }

        /// <summary>
        /// Clearing a pending removal first means that a remove followed by an add within one
        /// Update keeps the handler. A handler already in the list is not added twice.
        /// </summary>
        public void AddHandler(MessageType type, MessageHandlerDelegate handler)
        {
            handlersToRemoved[(int)type].Remove(handler);
            if (!handlers[(int)type].Contains(handler))
            {
                handlers[(int)type].Add(handler);
            }
        }

        public void RemoveHandler(MessageType type, MessageHandlerDelegate handler)
        {
            if (!updating)
            {
                handlers[(int)type].Remove(handler);
            }
            else
            {
                handlersToRemoved[(int)type].Add(handler);
            }
        }

        /// <summary>
        /// index follows List.Insert rules: 0 up to the current count is allowed, and anything else
        /// throws.
        /// </summary>
        public void InsertHandler(MessageType type, MessageHandlerDelegate handler, int index)
        {
            handlersToRemoved[(int)type].Remove(handler);
            if (!handlers[(int)type].Contains(handler))
            {
                handlers[(int)type].Insert(index, handler);
            }
        }

        public int GetHandlerCount(MessageType type)
        {
            return handlers[(int)type].Count;
        }

        public MessageHandlerDelegate GetFirstHandler(MessageType type)
        {
            if (handlers[(int)type].Count > 0)
            {
                return handlers[(int)type][0];
            }
            return null;
        }

        public void Update()
        {
            updating = true;
            List<Message> curMsgs = msgs[activeQueue];
            // Example: with activeQueue 0, this pass dispatches list 0, while posts made by
            // handlers land in list 1 for the next Update.
            activeQueue = (activeQueue + 1) % QueueSize;
            for (int index = 0; index < curMsgs.Count; ++index)
            {
                Message msg = curMsgs[index];
                for (int i = 0; i < handlers[(int)msg.Type].Count; ++i)
                {
                    MessageHandlerDelegate hander = handlers[(int)msg.Type][i];
                    if (!handlersToRemoved[(int)msg.Type].Contains(hander))
                    {
                        hander(msg);
                    }
                }
                // Deferred removals for a type are applied only after a message of that type is
                // dispatched. Otherwise they stay pending, still skipped by Update but not by
                // SendMessage.
                foreach (MessageHandlerDelegate handler in handlersToRemoved[(int)msg.Type])
                {
                    handlers[(int)msg.Type].Remove(handler);
                }
                handlersToRemoved[(int)msg.Type].Clear();
            }
            curMsgs.Clear();
            updating = false;
        }
    }
}
