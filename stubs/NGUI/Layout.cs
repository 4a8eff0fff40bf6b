// Stand-in for NGUI's layout and scrolling: UIGrid and UITable (lay out their active children), UIScrollView,
// UIDragScrollView, UICenterOnChild, SpringPanel, and the value bars UIProgressBar, UIScrollBar and UISlider.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf)
                list.Add(t);
        }
        return list;
    }

    // Places the children in one row, a cell apart.
    public void Reposition()
    {
        repositionNow = false;
        int x = 0;
        foreach (Transform t in GetChildList())
            t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
    }

    void Update()
    {
        if (repositionNow)
            Reposition();
    }
}

public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool repositionNow;

    // Stacks the active children in columns; each cell takes its widget's size and the padding.
    public void Reposition()
    {
        repositionNow = false;
        float x = 0f, y = 0f, rowHeight = 0f;
        int column = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf)
                continue;
            UIWidget w = t.GetComponent<UIWidget>();
            Vector2 size = w != null ? w.localSize : Vector2.zero;
            t.localPosition = new Vector3(x + padding.x, -(y + padding.y), t.localPosition.z);
            x += size.x + padding.x * 2f;
            rowHeight = Mathf.Max(rowHeight, size.y + padding.y * 2f);
            if (++column >= columns && columns > 0)
            {
                column = 0;
                x = 0f;
                y += rowHeight;
                rowHeight = 0f;
            }
            else if (columns <= 0)
            {
                x = 0f;
                y += rowHeight;
                rowHeight = 0f;
            }
        }
    }

    void Update()
    {
        if (repositionNow)
            Reposition();
    }
}

public class UIScrollView : MonoBehaviour
{

    public bool disableDragIfFits;

    // Nothing is drawn, so there is no content to move or scrollbars to set.
    public void ResetPosition()
    {
    }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
    }

    public void UpdateScrollbars()
    {
    }

    public void Scroll(float delta)
    {
    }
}

public class UIDragScrollView : MonoBehaviour
{
}

// Springs the scroll view it sits in so that its own object comes to the middle, then calls onFinished.
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public float nextPageThreshold;
    public bool enableRecenter = true;
    public SpringPanel.OnFinished onFinished;

    void Start()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform.parent);
        if (sv == null)
        {
            if (onFinished != null)
                onFinished();
            return;
        }
        Vector3 offset = sv.transform.InverseTransformPoint(transform.position);
        SpringPanel.Begin(sv.gameObject, sv.transform.localPosition - offset, springStrength).onFinished = onFinished;
    }
}

// Moves a panel's content to a target; the move is done at once, and onFinished is called.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
            sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        transform.localPosition = target;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
            panel.clipOffset = panel.clipOffset - new Vector2(target.x - before.x, target.y - before.y);
        enabled = false;
        if (onFinished != null)
            onFinished();
    }
}

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;

    protected float mValue = 1f;

    public Transform thumb;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return mValue; }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            if (before != this.value && current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }

    // Nothing is drawn: there is no foreground to fill.
    public virtual void ForceUpdate()
    {
    }
}

public class UIScrollBar : UISlider
{
}

public class UISlider : UIProgressBar
{
}

public class UIWidgetContainer : MonoBehaviour
{
}
