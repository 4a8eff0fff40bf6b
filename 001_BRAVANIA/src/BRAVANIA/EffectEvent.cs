/*
 * Base for effect events that adds one show/hide flag, true by default, to Event. New returns
 * null, so Clone on a plain EffectEvent yields null. Subclasses override New and call this CopyTo
 * to carry isShow across.
 */
using UnityEngine;

namespace BRAVANIA
{
    // 特效事件，控制灯光的闪烁，模糊半径大小，颜色渐变。
    public class EffectEvent : Event
    {
        public EffectEvent(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null) :
        base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            isShow = true;
        }
        /// <summary>
        /// 特效开启还是关闭
        /// </summary>
        [System.ComponentModel.CategoryAttribute("EffectEvent")]
        [System.ComponentModel.DescriptionAttribute("显示还是隐藏该特效")]
        public bool isShow { get; set; }

        public override Element New()
        {
            return null;
        }

        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            EffectEvent e = element as EffectEvent;
            if (e == null)
                return false;
            e.isShow = this.isShow;
            return true;
        }

    }
}
