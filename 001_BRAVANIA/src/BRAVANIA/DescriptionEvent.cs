/*
 * Narration event that shows a text one paragraph at a time. Reset runs the static Element.parser
 * over description and splits the result on newlines into paragraphs. A player then moves the
 * stage between WORD_ANIMATION and WAIT_TIME through OnParagraphAnimationEnd and
 * OnParagraphWaitTimeEnd, which advance currentParagraphIndex until IsEnd holds and End marks the
 * event finished. The Get methods index into paragraphs, so Reset must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BRAVANIA
{
    /// <summary>
    /// 解说性台词事件
    /// </summary>
    [StoryFileElement(typeof(Trace))]
    public class DescriptionEvent : Event
    {
        public DescriptionEvent(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            description = string.Empty;
            isInfiniteClickableTime = true;
        }

        /// <summary>
        /// 解说内容
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// 音频路径
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("音频路径-不为空则播放，空在则不播放")]
        public string audioPath { get; set; }

        [System.ComponentModel.DescriptionAttribute("显示完一个段落之后，过多久开始显示下一个段落")]
        public float waitTimeBetweenParagraph { get; set; }

        [System.ComponentModel.DescriptionAttribute("显示完一个段落之后，是否一致等待用户点击并忽略waitTimeBetweenParagraph参数")]
        public bool isInfiniteClickableTime { get; set; }

        /// <summary>
        /// Output of parser on description, filled by Reset; paragraphs is split from it.
        /// </summary>
        public string descriptionParsed;

        public enum Stage
        {
            WORD_ANIMATION,
            WAIT_TIME
        }
        public string[] paragraphs;

        public int currentParagraphIndex;

        public float currentStageTime; //非缓存值，用于记录当前段落跑过的时间

        public DescriptionEvent.Stage stage;

        public override Element New()
        {
            return new DescriptionEvent(onBegin, onUpdate, onEnd, onClick);
        }

        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            DescriptionEvent e = element as DescriptionEvent;
            if (e == null)
                return false;
            
            e.description = this.description;
            e.audioPath = this.audioPath;
            e.descriptionParsed = this.descriptionParsed;
            e.waitTimeBetweenParagraph = this.waitTimeBetweenParagraph;
            e.isInfiniteClickableTime = this.isInfiniteClickableTime;

            // A source that was never Reset has null paragraphs, and the target's array is then
            // left as it was. Otherwise the target gets its own array, so later changes to one
            // array do not reach the other.
            if (this.paragraphs != null)
            {
                e.paragraphs = new string[this.paragraphs.Length];
                this.paragraphs.CopyTo(e.paragraphs, 0);
            }
            e.currentParagraphIndex = this.currentParagraphIndex;
            e.stage = this.stage;
            return true;
        }

        public override void Reset()
        {
            base.Reset();
            this.descriptionParsed = parser(this.description);
            // Each newline starts a new paragraph: "A\nB" gives two paragraphs, and a trailing
            // newline as in "A\n" gives a second, empty one.
            this.paragraphs = this.descriptionParsed.Split('\n');
            this.currentParagraphIndex = 0;
            this.currentStageTime = 0;
            this.stage = Stage.WORD_ANIMATION;
        }

       
        public override void OnElementEnd()
        {
            base.OnElementEnd();
            // Runs when file reading finishes this element; a description still at its constructor
            // default of empty aborts loading with an exception.
            if (description.Length == 0)
            {
                throw new Exception("StorySystem-description event(" + name + ") description cannot be empty!");
            }
        }
        public float GetCurrentParagraphAnimationTime(float numWordPerSeconed)
        {
            // Character count divided by the reveal rate: 20 characters at 10 per second give 2
            // seconds, and a rate of 0 gives infinity. Once IsEnd is true, the index is past the
            // array and this throws.
            return paragraphs[this.currentParagraphIndex].Length / numWordPerSeconed;
        }

        public string GetCurrentParagraph()
        {
            return paragraphs[this.currentParagraphIndex];
        }

        public string GetParagraphs(int startIndex = 0, int count = -1)
        {
            // A count of -1 means through the last paragraph: with 5 paragraphs and startIndex 2,
            // the count becomes 3. Every paragraph, the last one included, gets a trailing
            // newline.
            if(count == -1)
                count = paragraphs.Length - startIndex;
            string str = string.Empty;
            for (int i = startIndex; i < count + startIndex; i++)
            {
                str += paragraphs[i] + "\n";
            }
            return str;
        }

        public string GetPreviousParagraphs()
        {
            // Returns the paragraphs before the current one; at index 0 this is an empty string.
            return GetParagraphs(0, currentParagraphIndex);
        }

        public bool IsEnd()
        {
            return currentParagraphIndex >= paragraphs.Length;
        }

        public void OnParagraphAnimationEnd()
        {
            this.stage = DescriptionEvent.Stage.WAIT_TIME;
            this.currentStageTime = 0;
        }

        public void OnParagraphWaitTimeEnd()
        {
            // Moving past the last paragraph ends the event through End, which sets the state to
            // END.
            ++currentParagraphIndex;
            this.stage = DescriptionEvent.Stage.WORD_ANIMATION;
            this.currentStageTime = 0;

            if (IsEnd())
            {
                End();
            }
        }
    }
}
