// Stand-in for NGUI's controls and event source: UIInput (with the project's onDeselectEventCallback), UIToggle,
// UIButtonColor, UIButton, UIPlaySound, UIPlayTween, UIFollowTarget, UISpriteAnimation, and UICamera, whose
// Notify is how a host or test delivers a click or press to an object.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum Validation
    {
        None,
        Integer,
        Float,
        Alphanumeric,
        Username,
        Name,
        Filename,
    }

    public delegate void OnDeselectEvent();

    public static UIInput current;

    private string mValue = "";
    private int mCursor;

    public UILabel label;
    public Validation validation = Validation.None;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public OnDeselectEvent onDeselectEventCallback;

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value)
                return;
            mValue = value;
            mCursor = value.Length;
            if (label != null)
                label.text = value;
            Fire(onChange);
        }
    }

    public int cursorPosition
    {
        get { return mCursor; }
        set { mCursor = Mathf.Clamp(value, 0, mValue.Length); }
    }

    private void Fire(List<EventDelegate> list)
    {
        UIInput before = current;
        current = this;
        try
        {
            EventDelegate.Execute(list);
        }
        finally
        {
            current = before;
        }
    }

    void OnSelect(bool isSelected)
    {
        if (!isSelected && onDeselectEventCallback != null)
            onDeselectEventCallback();
    }
}

public class UIToggle : UIWidgetContainer
{
    public static UIToggle current;

    private bool mIsActive;

    // Set by the client around its writes; NGUI reads it only in toggle groups, which no toggle here is in.
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return mIsActive; }
        set { Set(value); }
    }

    void OnClick()
    {
        if (enabled)
            value = !value;
    }

    public void Set(bool state)
    {
        if (mIsActive == state)
            return;
        mIsActive = state;
        Notify();
    }

    private void Notify()
    {
        UIToggle before = current;
        current = this;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            current = before;
        }
    }
}

public class UIButtonColor : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    protected State mState = State.Normal;

    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    private Color mDefaultColor = Color.white;

    public Color defaultColor
    {
        get { return mDefaultColor; }
        set { mDefaultColor = value; }
    }

    // The target widget takes the pressed color while pressed, else its default color.
    public virtual void SetState(State state, bool instant)
    {
        mState = state;
        UIWidget w = GetComponent<UIWidget>();
        if (w == null)
            return;
        w.color = state == State.Pressed ? pressed : mDefaultColor;
    }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (!enabled)
            return;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}

public class UIPlaySound : MonoBehaviour
{
    // No sound device: playing is silent.
    public void Play()
    {
    }
}

public class UIPlayTween : MonoBehaviour
{
    // Plays the object's tweens forward or back.
    public void Play(bool forward)
    {
        foreach (UITweener tw in gameObject.GetComponents<UITweener>())
            tw.Play(forward);
    }
}

// Keeps a UI object over a world object: the target's viewport point in the game camera, placed through the UI camera.
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;

    private bool mIsVisible = true;

    public bool IsVisible
    {
        get { return mIsVisible; }
    }

    void Update()
    {
        if (target == null || gameCamera == null || uiCamera == null)
            return;
        Vector3 pos = gameCamera.WorldToViewportPoint(target.position);
        bool isVisible = pos.z > 0f && pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f;
        if (isVisible != mIsVisible)
        {
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(isVisible);
        }
        mIsVisible = isVisible;
        if (isVisible)
        {
            Vector3 world = uiCamera.ViewportToWorldPoint(pos);
            transform.position = new Vector3(world.x, world.y, transform.position.z);
        }
    }
}

public class UISpriteAnimation : MonoBehaviour
{
    // No frames to step through: playing shows nothing.
    public void Play()
    {
    }
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public GameObject dragged;
    }

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static GameObject hoveredObject;
    public static UIEventListener.VoidDelegate onClick;
    public static UIEventListener.BoolDelegate onPress;

    public bool allowMultiTouch = true;

    // Sends an NGUI event (OnClick, OnPress, OnDrop...) to the object, as NGUI does on a touch; the global onClick
    // and onPress hear of clicks and presses first.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy)
            return;
        if (funcName == "OnClick" && onClick != null)
            onClick(go);
        else if (funcName == "OnPress" && onPress != null && obj is bool)
            onPress(go, (bool)obj);
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
