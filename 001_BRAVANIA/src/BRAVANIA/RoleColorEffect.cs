/*
 * Effect event that targets the left or right role with a color; by default the color is opaque
 * white and the side is left. CopyTo gives the clone its own MyColor, so editing one color does
 * not change the other.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Timers;

namespace BRAVANIA
{
    [StoryFileElement(typeof(Trace))]
    public class RoleColorEffect : EffectEvent
    {
        public RoleColorEffect(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            isLeftRole = true;
            // Files set this through SetPropertyData, which builds a new MyColor from "r,g,b,a"
            // text.
            roleColor = new MyColor(255, 255, 255, 255);
        }
       
        /// <summary>
        /// 渐变到指定颜色
        /// </summary>
        public MyColor roleColor { get; set; }

        /// <summary>
        /// 人物是否在左侧
        /// </summary>
         [System.ComponentModel.DescriptionAttribute("左侧角色还是右侧角色")]
        public bool isLeftRole { get; set; }

        public override Element New()
        {
            return new RoleColorEffect(onBegin, onUpdate, onEnd, onClick);
        }

        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            RoleColorEffect e = element as RoleColorEffect;
            if (e == null)
                return false;

            // Throws NullReferenceException if roleColor has been set to null.
            e.roleColor = new MyColor(this.roleColor);
            e.isLeftRole = this.isLeftRole;
            return true;

        }
    }
}
