/*
 * Dialogue line event shown on the left or right, with an optional speaker name. Reset sets the
 * stage back to LINE_ANIMATION and runs the static Element.parser over speakerName and line into
 * the Parsed fields, which the timing methods then measure. Those methods give cumulative end
 * times, counted from the start of the line animation, for the three stages named in EStage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BRAVANIA
{
    [StoryFileElement(typeof(Trace))]
    public class LineEvent : Event
    {
        public LineEvent(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            isLeftRole = true;
            isInfiniteClickableTime = true;
        }

        /// <summary>
        /// 是否是左侧人物的台词，左侧人物的台词和右侧台词位置不同
        /// isLeftRole和拖入用户可点击框架的背景框架，会使用户产生人物正在讲话的感觉
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("是否是左侧人物的台词，因为左侧人物的台词和右侧的不同")]
        public bool isLeftRole { get; set; }

        /// <summary>
        /// 说话者名字，不能含有逗号，冒号和\n。说话者名字可以为空。
        /// 名字为空时无意义，但会导致拖入用户可点击框架的背景框架，会使用户产生有人在讲话的错觉
        /// 而且其他界面可能不会响应输入，直到用户点击
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("需要显示的说话者名字")]
        public string speakerName { get; set; }

        /// <summary>
        /// 台词，可包含逗号，冒号和\n
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("台词内容")]
        public string line { get; set; }

        /// <summary>
        /// 音频路径
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("音频路径-不为空则播放，空在则不播放")]
        public string audioPath { get; set; }

        /// <summary>
        /// 台词演出完成之后，不能跳过的时间段长短
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("台词显示完之后，多长时间之内玩家不能跳过")]
        public float unclickableTime { get; set; }

        /// <summary>
        /// 台词演出完成之后，一直可以点击
        /// </summary>
        [System.ComponentModel.CategoryAttribute("可点击时间")]
        [System.ComponentModel.DescriptionAttribute("用户可点击时间是否是无限长，true：无限长，false：有限时间并填写 clickableTime 字段")]
		public bool isInfiniteClickableTime { get; set; }

        /// <summary>
        /// 台词演出完成之后不能跳过的时间段结束之后，还能等待多长时间
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("不能跳过的时间结束后，用户有多长时间可以去点击，点击后直接进入下一个事件。如果不点击，时间到了之后，也会自动进入下一个事件")]
        [System.ComponentModel.CategoryAttribute("可点击时间")]
        public float clickableTime { get; set; }

        /// <summary>
        /// 该事件之后是否还显示台词界面。
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("该事件结束后，台词界面是否继续显示，默认是台词界面会被隐藏。")]
        public bool isStillShowAfterEnd { get; set; }
        public LineEvent.EStage stage;

        //for player
        public string speakerNameParsed;
        /// <summary>
        /// Filled by Reset. GetLineAnimationTime reads its length, so the parsed text, not the raw
        /// line, sets the timing.
        /// </summary>
        public string lineParsed;

        public enum EStage
        {
            LINE_ANIMATION,
            UNCLICKABLE_TIME,
            CLICKABLE_TIME,
        }
        public override Element New()
        {
            return new LineEvent(onBegin, onUpdate, onEnd, onClick);
        }

        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            LineEvent e = element as LineEvent;
            if (e == null)
                return false;
            e.isLeftRole = this.isLeftRole;
            e.speakerName = this.speakerName;
            e.line = this.line;
            e.audioPath = this.audioPath;
            e.unclickableTime = this.unclickableTime;
            e.isInfiniteClickableTime = this.isInfiniteClickableTime;
            e.clickableTime = this.clickableTime;
            e.isStillShowAfterEnd = this.isStillShowAfterEnd;

            // The runtime stage and parsed text are copied as well, so a clone of a running line
            // keeps its position.
            e.stage = this.stage;
            e.speakerNameParsed = this.speakerNameParsed;
            e.lineParsed = this.lineParsed;

            return true;
        }

        // 读文件的时候会用到，分配原始空间
        public override void OnElementBegin()
        {

        }
        public override void OnElementEnd()
        {
        }

        /// <summary>
        /// Event.Reset runs first, so state and currentTime rewind before the stage and text are
        /// refreshed.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.stage = EStage.LINE_ANIMATION;
            // Element.parser must be assigned before any Reset; invoking a null delegate throws
            // NullReferenceException.
            this.speakerNameParsed = parser(this.speakerName);
            this.lineParsed = parser(this.line);
        }

        //seconds
        public float GetLineAnimationTime(float _numWorldPerSecond)
        {
            // Characters divided by the reveal rate: 30 characters at 15 per second give 2
            // seconds.
            return lineParsed.Length / _numWorldPerSecond;
        }

        //seconds
        public float GetUnclickableEndTime(float _numWorldPerSecond)
        { 
            // Continuing the example, an unclickableTime of 0.5 gives 2.5 seconds.
            return GetLineAnimationTime(_numWorldPerSecond) + this.unclickableTime;
        }

        //seconds
        public float GetClickableEndTime(float _numWorldPerSecond)
        {
            // With a clickableTime of 3, the result is 5.5 seconds; this sum is computed even when
            // isInfiniteClickableTime is true.
            return GetUnclickableEndTime(_numWorldPerSecond) + this.clickableTime;
        }
    }
}
