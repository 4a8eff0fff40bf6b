/*
 * Event that names a role ID, a side and a Vector offset for creating a role. isLeftRole is not
 * set in the constructor and defaults to false, and roleID defaults to 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BRAVANIA
{
    [StoryFileElement(typeof(Trace))]
    public class RoleCreateEvent : Event
    {
        public RoleCreateEvent(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            // The default is the shared Vector.zero object; CopyTo and SetPropertyData both assign
            // new Vector objects.
            deltaPosition = Vector.zero;
        }

        /// <summary>
        /// 角色ID，用于创建一个角色
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("角色ID，用于创建一个角色。如果ID必须大于0，否则创建失败")]
        public int roleID { get; set; }

        /// <summary>
        /// 创建出来人物相对于标准创建的点偏移多少
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("相对于标准创建点偏移多少")]
        public Vector deltaPosition { get; set; }

        /// <summary>
        /// 左侧角色还是右侧角色
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("需要创建的角色，是左侧角色，还是右侧角色")]
        public bool isLeftRole { get; set; }

        public override Element New()
        {
            return new RoleCreateEvent(onBegin, onUpdate, onEnd, onClick);
        }

        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            RoleCreateEvent e = element as RoleCreateEvent;
            if (e == null)
                return false;

            e.roleID = this.roleID;
            // Copied into a new Vector, so the clone's offset is independent of the source's.
            e.deltaPosition = new Vector(this.deltaPosition);
            e.isLeftRole = this.isLeftRole;
            return true;

        }
    }
}
