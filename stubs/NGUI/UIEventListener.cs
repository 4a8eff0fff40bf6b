// Stand-in for NGUI's UIEventListener with the project's additions (clickInterval/onLimitClick, long press):
// UICamera.Notify (or an engine SendMessage) delivers OnClick, OnPress... and the listener calls its delegates.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

    /// <summary>
    /// This stub never calls onSubmit, because it has no OnSubmit message handler; NGUI's listener
    /// does call it.
    /// </summary>
    public VoidDelegate onSubmit;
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

    // A limited click fires at most once per clickInterval seconds.
    public float clickInterval;
    public VoidDelegate onLimitClick;
    private float mLastLimitClick = float.NegativeInfinity;

    // While pressed, onLongPress fires after longPressReactTime and then every longPressIntervalTime.
    public float longPressReactTime;
    public float longPressIntervalTime;
    public VoidDelegate onLongPress;
    private bool mPressed;
    private float mNextLongPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
            listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
    void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDragOver() { if (onDragOver != null) onDragOver(gameObject); }
    void OnDragOut() { if (onDragOut != null) onDragOut(gameObject); }
    void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }
    void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }
    void OnKey(KeyCode key) { if (onKey != null) onKey(gameObject, key); }
    void OnTooltip(bool show) { if (onTooltip != null) onTooltip(gameObject, show); }

    void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
        if (onLimitClick != null && Time.realtimeSinceStartup - mLastLimitClick >= clickInterval)
        {
            mLastLimitClick = Time.realtimeSinceStartup;
            onLimitClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        mPressed = isPressed;
        mNextLongPress = Time.realtimeSinceStartup + longPressReactTime;
        if (onPress != null)
            onPress(gameObject, isPressed);
    }

    void Update()
    {
        if (!mPressed || onLongPress == null || Time.realtimeSinceStartup < mNextLongPress)
            return;
        mNextLongPress = Time.realtimeSinceStartup + Mathf.Max(longPressIntervalTime, 0.0001f);
        onLongPress(gameObject);
    }
}
