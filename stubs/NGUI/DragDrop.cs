// Stand-in for NGUI's drag and drop: UIDragDropItem (the base HeroDragDrop and the project's drag items derive from:
// a press and drag starts it, OnDragDropRelease puts it into the container it is dropped on) and UIDragDropContainer.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{

    public bool cloneOnDrag;

    protected Transform mTrans;
    protected Transform mParent;
    protected bool mDragging;

    protected virtual void Start()
    {
        mTrans = transform;
    }

    void OnDragStart()
    {
        if (!enabled)
            return;
        StartDragging();
    }

    protected virtual void StartDragging()
    {
        if (cloneOnDrag)
        {
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            UICamera.currentTouch.dragged = clone;
            UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
            item.Start();
            item.mDragging = true;
            item.OnDragDropStart();
        }
        else
        {
            mDragging = true;
            OnDragDropStart();
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!mDragging || !enabled)
            return;
        OnDragDropMove(new Vector3(delta.x, delta.y, 0f));
    }

    void OnDragEnd()
    {
        if (!mDragging || !enabled)
            return;
        mDragging = false;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    /// <summary>
    /// This stub only remembers the parent here, while NGUI also turns off the item's collider and
    /// moves the item under the drag-drop root while it is dragged.
    /// </summary>
    protected virtual void OnDragDropStart()
    {
        if (mTrans == null)
            mTrans = transform;
        mParent = mTrans.parent;
    }

    protected virtual void OnDragDropMove(Vector3 delta)
    {
        mTrans.localPosition = mTrans.localPosition + delta;
    }

    // Dropped on a container: the item goes under its reparent target; anywhere else it goes back to its parent.
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (mTrans == null)
            mTrans = transform;
        mDragging = false;
        // Clones made by cloneOnDrag stay and are placed like any other item here, whereas NGUI
        // destroys the released clone.
        UIDragDropContainer container = surface != null ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
        if (container != null)
        {
            mTrans.parent = container.reparentTarget != null ? container.reparentTarget : container.transform;
            Vector3 pos = mTrans.localPosition;
            pos.z = 0f;
            mTrans.localPosition = pos;
        }
        else
        {
            mTrans.parent = mParent;
        }
        UIGrid grid = NGUITools.FindInParents<UIGrid>(mTrans.gameObject);
        if (grid != null)
            grid.repositionNow = true;
        UITable table = NGUITools.FindInParents<UITable>(mTrans.gameObject);
        if (table != null)
            table.repositionNow = true;
    }
}

public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;
}
