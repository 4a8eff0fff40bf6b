/*
 * Base for timed story events. It adds a delay before activation and an EState/currentTime pair
 * that Reset rewinds to DELAY_TIME and End moves to END. CopyTo carries the running state too, so
 * a clone made mid-play resumes at the same point.
 */
using System;
using System.Collections.Generic;

namespace BRAVANIA
{
    /// <summary>
    /// 事件的执行过程 可以参考FSM的方式来完成过程
    /// </summary>
    public class Event : Element
    {

        public Event(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
        }
        /// <summary>
        /// 过多长时间才激活该事件，不包含在currentTime里
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Event")]
        [System.ComponentModel.DescriptionAttribute("过多长时间才激活该事件，不包含在currentTime里")]
        public float delayTime{ get; set; }

		public override Element New()
		{
			return new Event(onBegin, onUpdate, onEnd, onClick);
		}

		public override bool CopyTo(Element element)
		{
			base.CopyTo(element);
			Event e = element as Event;
			if(e == null)
				return false;
			e.state = this.state;
			e.currentTime = this.currentTime;
			e.delayTime = this.delayTime;
			
			return true;
		}

        // 读文件的时候会用到，分配原始空间
        public override void OnElementBegin()
        {

        }
        public override void OnElementEnd()
        {
        }

        public override void Reset()
        {
            state = EState.DELAY_TIME;
            currentTime = 0;
        }

		public override void End()
		{
            // End only records the state; it does not invoke onEnd.
            state = EState.END;
		}

        public override bool IsAllowChangePosition()
        {
            return true; 
        }

        /// <summary>
        /// Member order matters: Trace.End compares states with &lt; to decide which of onBegin and
        /// onEnd still have to fire.
        /// </summary>
        public enum EState
        {
            DELAY_TIME,
            BEGIN,
            UPDATE,
            END,
            DONE
        }
        public EState state;
        public float currentTime;
    }
}
