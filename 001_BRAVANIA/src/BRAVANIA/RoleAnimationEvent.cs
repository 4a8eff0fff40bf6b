/*
 * Event that animates the left or right role. It names an animation effect ID with loop and wait
 * flags, plus a rotation and a move, each a Vector with its own duration. animationLength and the
 * two previous-role vectors are runtime values that Reset sets back to zero, while the authored
 * properties stay as they are. CopyTo gives the clone its own Vector objects for every vector
 * field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BRAVANIA
{
    [StoryFileElement(typeof(Trace))]
    public class RoleAnimationEvent : Event
    {
        public float animationLength;               //动作长度为缓存值
        /// <summary>
        /// Starts as the shared static Vector.zero object itself rather than a copy, and is again
        /// that object after Reset.
        /// </summary>
        public Vector previousRoleRotation = Vector.zero;
        public Vector previousRolePosition = Vector.zero;
        public RoleAnimationEvent(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            // Both defaults are the shared Vector.zero object; SetPropertyData and CopyTo replace
            // them with new Vector instances rather than writing into it.
            rotateAngle = Vector.zero;
            moveDelta = Vector.zero;
        }

        /// <summary>
        /// 角色是在左侧，还是右侧
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("需要操作的角色，是左侧的，还是右侧的")]
        public bool isLeftRole { get; set; }

        /// <summary>
        /// 动画播放效果编号
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("需要播放的动作ID，在AnimationEffect.txt文件中可以找到")]
        public int animationEffectID { get; set; }

        /// <summary>
        /// 人物在原地动作是否循环播放
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("动作是否循环播放")]
        public bool isAnimationLoop { get; set; }

        [System.ComponentModel.DescriptionAttribute("如否等待动作播放完再结束该事件。仅对非循环播放的动画有效。")]
        public bool isWaitAnimationOver { get; set; }

        /// <summary>
        /// 顺时针旋转多少角度，正负表示对不同轴进行旋转
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("需要旋转的角度，是个三维向量\\n三维向量的书写方式如下： \\nrotateAngle 0,180,0\\n表示绕y顺时针轴旋转180度")]
        public Vector rotateAngle { get; set; }

        /// <summary>
        ///  演角色转动需要的时间 s 秒
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("旋转需要多长时间要完成")]
        public float rotateTime { get; set; }

        /// <summary>
        /// 往目标轴方向移动多少距离
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("需要移动的距离，是个三维向量\\n注意，由于我们角色默认旋转180度，所有x轴方向对调了一下。\\n例如：\\nmoveDelta 10,0,0\\n表示角色往屏幕左侧移动10个单位")]
        public Vector moveDelta { get; set; }


        /// <summary>
        /// 移动需要多长时间
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("移动需要多长时间")]
        public float moveTime { get; set; }

        public override Element New()
        {
            return new RoleAnimationEvent(onBegin, onUpdate, onEnd, onClick);
        }

        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            RoleAnimationEvent e = element as RoleAnimationEvent;
            if (e == null)
                return false;

            e.animationLength = this.animationLength;
            // The Vector copy constructor gives the clone independent objects, so changing a
            // clone's vector components leaves the source untouched.
            e.previousRoleRotation = new Vector(this.previousRoleRotation);
            e.previousRolePosition = new Vector(this.previousRolePosition);

            e.isLeftRole = this.isLeftRole;
            // animationEffectID is copied as a plain number; it is 0 when a file does not set it.
            e.animationEffectID = this.animationEffectID;
            e.isAnimationLoop = this.isAnimationLoop;
            e.isWaitAnimationOver = this.isWaitAnimationOver;
            e.rotateAngle = new Vector(this.rotateAngle);
            e.rotateTime = this.rotateTime;
            e.moveDelta = new Vector(this.moveDelta);
            e.moveTime = this.moveTime;

            return true;
        }


        // 读文件的时候会用到，分配原始空间
        public override void OnElementBegin()
        {

        }

        public override void Reset()
        {
            // Event.Reset rewinds state and currentTime first. Authored properties such as
            // rotateAngle and moveDelta are not touched.
            base.Reset();
            this.animationLength = 0;
            this.previousRolePosition = Vector.zero;
            this.previousRoleRotation = Vector.zero;
        }
    }
}
