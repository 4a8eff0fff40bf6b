/*
 * Story-file effect event placed under a Trace that carries one blur radius, set to 3 in the
 * constructor. Clone goes through New, which passes the callbacks along, and then CopyTo, which
 * copies the base fields and then blurSize.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Timers;

namespace BRAVANIA
{
    [StoryFileElement(typeof(Trace))]
    public class BlurEffectEvent : EffectEvent
    {
        public BlurEffectEvent(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            blurSize = 3;
        }
       
        [System.ComponentModel.DescriptionAttribute("模糊半径")]
        public float blurSize { get; set; }

        public override Element New()
        {
            return new BlurEffectEvent(onBegin, onUpdate, onEnd, onClick);
        }

        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            BlurEffectEvent e = element as BlurEffectEvent;
            // A target that is not a BlurEffectEvent still receives the base fields before false
            // is returned.
            if (e == null)
                return false;
            e.blurSize = this.blurSize;
            return true;
        }
    }
}
