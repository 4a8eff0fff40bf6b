/*
 * Represents a story group as an element that owns an ordered list of traces and drives them
 * together. Traces that are added, inserted or deleted are kept in both traceList and the base
 * element's child handling, and unnamed traces are named after their position. OnBegin, OnUpdate
 * and OnEnd run the base hook first and then forward to every trace in list order, while End and
 * Reset only forward to the traces. When the file loader closes a group block, OnElementEnd checks
 * that endTraceName names one of the group's traces and logs a message, rather than throwing, when
 * it does not.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace BRAVANIA  {
    [StoryFileElement(typeof(BRAVANIA.Story))]
    public class Group : Element
    {
        public Group(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null)
            : base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            // Defaults to "0", which is the name AddElement gives the first trace added with an
            // empty name, so a group of unnamed traces points at its first trace without setting
            // this property.
            endTraceName = "0";
        }

        //------------------------------属性----------------------------------------
        [Description("结束trace的名字，该trace结束，标志着该Group的结束。\\n一旦该trace结束，则同一Group下的所有trace都将结束，其他trace中为执行完的事件，将瞬间完成。")]
        public string endTraceName { get; set;   }

        //-------------------------子元素---------------------------
        public MyList<Trace> traceList = new MyList<Trace>();
 



        //--------------------------接口--------------------------------

        public override Element New()
        {
            // Creates an empty group that shares this one's callbacks; the name, properties and
            // traces are filled in separately by CopyTo.
            return new Group(this.onBegin, this.onUpdate, this.onEnd, this.onClick);
        }

        /// <summary>
        /// Copies the base data first. Only if the target is a Group does it then copy the end
        /// trace name and a clone of every trace; a non-Group target still gets the base copy, and
        /// the method returns false.
        /// </summary>
        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);

            Group g = element as Group;
            if (g == null)
            {
                return false;
            }

            g.endTraceName = this.endTraceName;

            foreach (Trace e in traceList)
            {
                // Going through AddElement registers each clone with the base element as well as
                // with traceList; a clone whose name is not empty keeps it, since only empty names
                // are replaced.
                g.AddElement(e.Clone());
            }

            return true;
        }

        public override bool AddElement(Element element)
        {
            if (element is Trace)
            {
                Trace t = element as Trace;
                // An empty name becomes the current list count, so three unnamed traces added in
                // turn are named "0", "1" and "2".
                if (t.name.Length == 0)
                {
                    t.name = traceList.Count.ToString();//用parentElement元素个数作为名字
                }
                traceList.Add(t);
                base.AddElement(element);
            }
            else
            {
                // Only traces are accepted as children; anything else is refused with false and
                // nothing is stored.
                return false;
            }
            return true;
        }

        public override bool InsertElement(Element index, BRAVANIA.Element element)
        {
            if(index is Trace && element is Trace)
            {
                Trace trace = index as Trace;
                // The new trace takes the position currently held by index, so it lands directly
                // before it; unlike AddElement, this gives no default name.
                traceList.Insert(traceList.IndexOf(trace), element as Trace);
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
            if (element is Trace)
            {
                Trace t = element as Trace;
                traceList.Remove(t);
                base.DeleteElement(element);
            }
            else
            {
                return false;
            }
            return true;
        }

        public override bool IsAllowChangePosition()
        {
            return true;
        }

        public override void OnElementBegin()
        {
        }

        public override void OnElementEnd()
        {
            // Both checks only write to the console, so a missing or unknown end trace name never
            // stops the loader that calls this.
            if (this.endTraceName.Length == 0)
            {
                System.Console.WriteLine("StorySystem-group({0}) endTraceName({1}) cannot be empty!", this.name, endTraceName);
            }
            bool bFind = false;
            foreach (Trace t in traceList)
            {
                if (t.name == endTraceName)
                {
                    bFind = true;
                }
            }
            if (bFind == false)
            {
                System.Console.WriteLine("StorySystem-group({0}) endTraceName({1}) cannot be found in trace list!", this.name, endTraceName);
            }
        }

        public override void Reset()
        {
            // Reset and End touch only the traces and never call the base implementation.
            for (int i = 0; i < traceList.Count; i++)
            {
                traceList[i].Reset();
            }
        }


        public override void  OnBegin()
        {
            base.OnBegin();
            // The base hook runs before any trace, and the traces run in traceList order.
            foreach(Trace t in traceList)
            {
                t.OnBegin();
            }
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            foreach (Trace t in traceList)
            {
                t.OnUpdate();
            }
        }

        public override void OnEnd()
        {
            base.OnEnd();
            foreach (Trace t in traceList)
            {
                t.OnEnd();
            }
        }

        public override void End()
        {
            foreach (Trace t in traceList)
            {
                t.End();
            }
        }
    }
}
