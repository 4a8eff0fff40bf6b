/*
 * Event that names only which side's role to remove. isLeftRole keeps its default of false unless
 * a file or CopyTo sets it, and New plus CopyTo let Clone carry it with the base Event fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BRAVANIA
{
    [StoryFileElement(typeof(Trace))]
    public class RoleDestroyEvent : Event
    {
        public RoleDestroyEvent(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        { }

        /// <summary>
        /// 左侧角色还是右侧角色
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("需要删除的角色，是左侧角色，还是右侧角色")]
        public bool isLeftRole { get; set; }

        public override Element New()
        {
            return new RoleDestroyEvent(onBegin, onUpdate, onEnd, onClick);
        }

        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            RoleDestroyEvent e = element as RoleDestroyEvent;
            // The base fields have already been copied when this type check fails.
            if (e == null)
                return false;
          
            e.isLeftRole = this.isLeftRole;
            return true;

        }
    }
}
