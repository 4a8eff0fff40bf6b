/*
 * Event that plays a named animation clip at a given speed on a target picked by a type string and
 * a left/right flag, optionally with a role ID. The animation and animationState fields are
 * runtime Unity references that Reset clears and CopyTo does not copy, so a clone starts without
 * them.
 */
namespace BRAVANIA
{
    using UnityEngine;

    //此事件针对人物演员产生效果
    //基本事件
    [StoryFileElement(typeof(Trace))]
    public class XAnimationEvent : Event
    {

        public XAnimationEvent(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            isLeftOne = true;
            speed = 1f;
        }
        /// <summary>
        /// Holds one lowercase string per TargetType member, in the same order: index 1 is "line",
        /// and TargetType.Line is 1.
        /// </summary>
        public static string[] targetTypes = { "role", "line", "description" };

        public enum TargetType
        {
            Role,
            Line,
            Description
        }

        /// <summary>
        /// Held as a string rather than a TargetType, which lets SetPropertyData fill it, since
        /// that method has no enum case. It has no default and stays null until set.
        /// </summary>
        public string targetType { get; set; }

        [System.ComponentModel.CategoryAttribute("Target")]
        [System.ComponentModel.DescriptionAttribute("是否是左侧的人物或者台词，对没有左右之分的元素此属性被忽略")]
        public bool isLeftOne { get; set; }
        [System.ComponentModel.CategoryAttribute("Target")]
        [System.ComponentModel.DescriptionAttribute("如果对象时角色，那么是否创建新角色，0表示不创建新角色")]
        public int roleID { get; set; }

        [System.ComponentModel.DescriptionAttribute("动画片段的名称")]
        public string animationClip { get; set; }

        [System.ComponentModel.DescriptionAttribute("动画播放速度，正常的是1.0，正负号表示正向播放还是反向播放")]
        public float speed { get; set; }

        public Animation animation = null;
        public AnimationState animationState = null;
        public override Element New()
        {
            return new XAnimationEvent(onBegin, onUpdate, onEnd, onClick);
        }

        /// <summary>
        /// roleID is among the copied fields, so a clone creates the same role.
        /// </summary>
        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            XAnimationEvent e = element as XAnimationEvent;
            if (e == null)
                return false;
            e.targetType = this.targetType;
            e.isLeftOne = this.isLeftOne;
            e.roleID = this.roleID;
            e.animationClip = this.animationClip;
            e.speed = this.speed;
            return true;
        }

        public override void Reset()
        {
            base.Reset();
            this.animation = null;
            this.animationState = null;
        }
    }
}
