/*
 * Models one story as an element that holds an ordered list of groups plus runtime playback
 * cursors: the current group index and reference, the current time and the delta time. Groups
 * enter and leave through AddElement, InsertElement and DeleteElement, which keep groupList in
 * step with the base element and name unnamed groups by their position. Reset rewinds the cursors
 * to zero or null and resets every group. CopyTo clones the groups while leaving the copy's
 * currentGroup unset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// 故事脚本，包含有
    /// 1.一些配置参数
    /// 2.配置组列表
    /// 3.当前配置组信息
    /// </summary>
    [StoryFileElement(typeof(BRAVANIA.StorySystem))]
    public class Story : Element
    {
        public int currentGroupIndex = 0;//当前group组，currentGroup的下标
        public Group currentGroup = null;
        public float currentTime = 0;
        public float deltaTime = 0;

        public MyList<Group> groupList = new MyList<Group>();

        public Story(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null)
            : base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
        }

        //--------------------------------接口-------------------------------
        public override Element New()
        {
            return new Story(this.onBegin, this.onUpdate, this.onEnd, this.onClick);
        }


        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);

            Story s = element as Story;
            if (s == null)
            {
                return false;
            }
            s.currentGroupIndex = this.currentGroupIndex;
            // A reference into the source's groupList would point at a group the copy does not
            // own, so it is cleared while the index is kept.
            s.currentGroup = null;
            s.currentTime = this.currentTime;
            s.deltaTime = this.deltaTime;

            foreach (Group d in groupList)
            {
                // Cloned groups go through AddElement, so each is registered with the base
                // element, and an unnamed one receives its position as its name.
                s.AddElement(d.Clone());
            }
            return true;
        }

        public override bool AddElement(Element element)
        {
            if (element is Group)
            {
                Group group = element as Group;
                if (group.name.Length == 0)
                {
                    // For example, with two groups already present, an unnamed group is named "2".
                    group.name = groupList.Count.ToString();//用parent元素个数作为名字
                }
                groupList.Add(group);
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
            if (index is Group && element is Group)
            {
                Group group = index as Group;
                // The new group is placed directly before index and keeps whatever name it has,
                // even an empty one.
                groupList.Insert(groupList.IndexOf(group), element as Group);
                base.InsertElement(index, element);

                return true;
            }
            return false;
        }

		public override bool DeleteElement(Element element)
		{
			if (element is Group)
			{
			    Group group = element as Group;
			    groupList.Remove(group);
			    base.DeleteElement(element);

			    return true;
			}
			return false;
        }

        public override void Reset()
        {
            currentGroupIndex = 0;
            currentGroup = null;
            currentTime = 0;
            deltaTime = 0;

            for (int i = 0; i < groupList.Count; i++)
            {
                groupList[i].Reset();
            }
        }
    }
}
