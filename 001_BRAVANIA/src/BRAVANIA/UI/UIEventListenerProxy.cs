/*
 * A per-GameObject hub for UI input callbacks. It keeps one assignable handler field per event
 * kind, and a matching public proxy method that calls that handler with the sender and the event's
 * data. When a handler is null, the proxy simply does nothing. Get is the entry point: it reuses
 * an existing component or attaches a new one, so all callers on one GameObject share the same
 * handler fields.
 */
using UnityEngine;

//--------------------------------------------
//              UIEventListenerProxy
//--------------------------------------------
namespace BRAVANIA.UI
{
    /// <summary>
    /// The handler fields are the only state. Each proxy method just tests its field and forwards
    /// the call, so all behavior comes from whatever handlers are assigned.
    /// </summary>
    public class UIEventListenerProxy : MonoBehaviour
    {
        //--------------------------------------------
        //                Public Vars
        //--------------------------------------------
        public VoidDelegate onSubmit;
        /// <summary>
        /// These are plain public fields. Assigning with = replaces any earlier handler, while +=
        /// adds one to the invocation list, and a null field makes the event a silent no-op.
        /// </summary>
        public VoidDelegate onClick;
        public VoidDelegate onDoubleClick;
        public BoolDelegate onHover;
        public BoolDelegate onPress;
        public BoolDelegate onSelect;
        public FloatDelegate onScroll;
        public VoidDelegate onDragStart;
        public VectorDelegate onDrag;
        public VoidDelegate onDragOver;
        public VoidDelegate onDragOut;
        public VoidDelegate onDragEnd;
        public ObjectDelegate onDrop;
        public KeyCodeDelegate onKey;
        public BoolDelegate onTooltip;

        public void SubmitProxy(GameObject sender)                              { if (onSubmit != null) onSubmit(sender); }
        public void ClickProxy(GameObject sender)                               { if (onClick != null) onClick(sender); }
        public void DoubleClickProxy(GameObject sender)                         { if (onDoubleClick != null) onDoubleClick(sender); }
        /// <summary>
        /// Flag arguments pass through unchanged; for example, HoverProxy(button, false) calls
        /// onHover(button, false).
        /// </summary>
        public void HoverProxy(GameObject sender, bool isOver)                  { if (onHover != null) onHover(sender, isOver); }
        public void PressProxy(GameObject sender, bool isPressed)               { if (onPress != null) onPress(sender, isPressed); }
        public void SelectProxy(GameObject sender, bool selected)               { if (onSelect != null) onSelect(sender, selected); }
        public void ScrollProxy(GameObject sender, float delta)                 { if (onScroll != null) onScroll(sender, delta); }
        public void DragStartProxy(GameObject sender)                           { if (onDragStart != null) onDragStart(sender); }
        public void DragProxy(GameObject sender, Vector2 delta)                 { if (onDrag != null) onDrag(sender, delta); }
        public void DragOverProxy(GameObject sender)                            { if (onDragOver != null) onDragOver(sender); }
        public void DragOutProxy(GameObject sender)                             { if (onDragOut != null) onDragOut(sender); }
        public void DragEndProxy(GameObject sender)                             { if (onDragEnd != null) onDragEnd(sender); }
        public void DropProxy(GameObject sender, GameObject go)                 { if (onDrop != null) onDrop(gameObject, go); }
        public void KeyProxy(GameObject sender, KeyCode key)                    { if (onKey != null) onKey(sender, key); }
        public void TooltipProxy(GameObject sender, bool show)                  { if (onTooltip != null) onTooltip(sender, show); }

        //--------------------------------------------
        public static UIEventListenerProxy Get(GameObject go)
        {
            // Looking up the component first means repeated Get calls return one shared instance
            // instead of stacking components, and handlers set by earlier callers stay in place.
            UIEventListenerProxy listener = go.GetComponent<UIEventListenerProxy>();
            // The component is added only when missing, so the first Get creates it with every
            // handler null.
            if (listener == null) listener = go.AddComponent<UIEventListenerProxy>();
            return listener;
        }
    }
}
