/*
 * Story-file event placed under a Trace that adds nothing to EffectEvent. New and CopyTo let Clone
 * rebuild it with the same callbacks, name, timing state and isShow flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Timers;

namespace BRAVANIA
{
    [StoryFileElement(typeof(Trace))]
	public class BackgroundEffect:EffectEvent
	{
        public BackgroundEffect(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
        }
		
		public override Element New()
		{
			return new BackgroundEffect(onBegin, onUpdate, onEnd, onClick);
		}

		public override bool CopyTo(Element element)
		{
			base.CopyTo(element);
			BackgroundEffect e = element as BackgroundEffect;
			if(e == null)
				return false;
			return true;
		}
	}
}
