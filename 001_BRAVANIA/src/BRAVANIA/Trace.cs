/*
 * Story-file container placed under a Group that holds an ordered list of events and the index of
 * the one now running. Add, Insert and Delete keep the list and each event's parent link in step,
 * and reject anything that is not an Event. Reset rewinds the index and every event. End skips the
 * rest by firing whatever callbacks the remaining events have not yet fired.
 */
using System;
using System.Collections.Generic;

namespace BRAVANIA
{
    /// <summary>
    /// 演员和角色的概念
    /// 演员通过事件来可以操作到一部分角色
    /// 剧本可以操作一部分演员，也不会操作到另一部分演员。
    /// 故事概念：为一个playmaker，这个概念目前是implict的
    /// </summary>
    [StoryFileElement(typeof(Group))]
    public class Trace : Element
    {
        public Trace(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
        }

        public override Element New()
        {
            return new Trace(onBegin, onUpdate, onEnd, onClick);
        }

        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            Trace e = element as Trace;
            if (e == null)
                return false;

            e.currentEventIndex = this.currentEventIndex;

            // Each event is cloned and appended with AddElement, which sets its parent to the new
            // Trace. Events already in the target stay, so copying into a non-empty Trace adds to
            // them.
            foreach (Event ev in this.eventList)
            {
                e.AddElement(ev.Clone());
            }
            return true;
        }
        public override bool AddElement(Element element)
        {
            Event _event = element as Event;
            if (_event != null)
            {
                this.eventList.Add(_event);
                base.AddElement(element);
            }
            else
            {
                return false;
            }
            return true;
        }

        public override bool InsertElement(Element index, Element element)
        {            
            Event eventIndex = index as Event;
            Event _event = element as Event;
            // A null position returns false here instead of appending as the base does. A position
            // event that is not in the list makes IndexOf return -1 and Insert throw.
            if (eventIndex != null && _event != null)
            {
                this.eventList.Insert(this.eventList.IndexOf(eventIndex), element as Event);
                base.InsertElement(index, element);
            }
            else
            {
                return false;
            }
            return true;
        }

        public override bool DeleteElement(Element element)
        {
            Event _event = element as Event;
            if (_event != null)
            {
                // Removes the first matching entry; the parent link is cleared even if the event
                // was not in the list.
                this.eventList.Remove(_event);
                base.DeleteElement(element);
            }
            else
            {
                return false;
            }
            return true;
        }

        public int currentEventIndex;

        public MyList<Event> eventList = new MyList<Event>();

        public override void OnElementBegin()
        {
        }
        public override void OnElementEnd()
        {
            if (eventList.Count == 0)
                Console.WriteLine("StorySystem-trace({0}) doesn't contain any event!", name);
        }

        /*替换/回播时需要reset内容*/
        public override void Reset()
        {
            base.Reset();
            this.currentEventIndex = 0;

            foreach (Event e in eventList)
            {
                e.Reset(); 
            }
        }


        public override void End()
        {
            // Events before currentEventIndex are left alone.
            for (int i = this.currentEventIndex; i < eventList.Count; ++i)
            {
                Event e = eventList[i];
                // An event still in DELAY_TIME gets onBegin and onEnd, one in UPDATE gets only
                // onEnd, and one already at END gets neither before being marked DONE.
                if(e.state < Event.EState.BEGIN && e.onBegin != null)
                    e.onBegin(e);
                if(e.state < Event.EState.END && e.onEnd != null)
                    e.onEnd(e);
                e.state = Event.EState.DONE;
            }
            this.currentEventIndex = this.eventList.Count;
        }
    }
}
