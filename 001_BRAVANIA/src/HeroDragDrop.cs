/*
 * Drag-and-drop item whose drops onto a container slot are decided by Lua delegates. StartDragging
 * either clones the item, so the original stays in place, or drags the item itself. On release
 * over a container with a reparentTarget, luaDragDropEnable decides the outcome. False lets the
 * base NGUI logic move the item; true replaces the slot's contents with a fresh copy and reports
 * it through luaDragDropRelease. A drop with no container destroys the item.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroDragDrop : UIDragDropItem 
{
	public delegate void LuaDragDropRelease(GameObject obj);
	public delegate bool LuaDragDropEnable(GameObject obj);
	public LuaDragDropRelease	luaDragDropRelease;
	public LuaDragDropEnable luaDragDropEnable;
    /// <summary>
    /// True only when this instance itself is being dragged rather than a clone; a clone made in
    /// StartDragging keeps it false.
    /// </summary>
    private bool m_bDrag = false;

	public void Awake()
	{
	}
	
	protected override void StartDragging ()
	{
		if (cloneOnDrag)
		{
            ExtraData ed = gameObject.GetComponent<ExtraData>();
            m_bDrag = false;

			// The clone gets every ExtraData entry copied explicitly and takes the original's
			// transform and button colour. It then becomes the touch's dragged object, so NGUI
			// continues the drag on it instead of the original.
			GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            ExtraData clonered = clone.GetComponent<ExtraData>();
            foreach(KeyValuePair<string, string > kvp in ed.KeyValList)
            {
                clonered.KeyValList.Add(kvp.Key, kvp.Value);
            }
            foreach (KeyValuePair<string, object> kvp in ed.ObjectList)
            {
                clonered.ObjectList.Add(kvp.Key, kvp.Value);
            }

			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale    = transform.localScale;

			UIButtonColor btnColor = clone.GetComponent<UIButtonColor> ();
			if (btnColor != null)
			{
				btnColor.defaultColor = gameObject.GetComponent<UIButtonColor> ().defaultColor;
			}

			UICamera.currentTouch.dragged = clone;
			HeroDragDrop item = clone.GetComponent<HeroDragDrop>();
            item.mDragging = true;
			item.luaDragDropRelease = luaDragDropRelease;
			item.luaDragDropEnable = luaDragDropEnable;
            // Start and OnDragDropStart are called directly so the new clone is initialised and in
            // drag state within this same touch.
            item.Start();
            item.OnDragDropStart();
		}
        else
        {
            m_bDrag = true;
            mDragging = true;
            OnDragDropStart();
        }
	}

	protected override void OnDragDropRelease (GameObject surface)
	{
		if (surface != null)
		{
			UIDragDropContainer container = NGUITools.FindInParents<UIDragDropContainer>(surface);
            if (null != container)
			{
                if(null != container.reparentTarget)
                {
                    if (luaDragDropEnable == null)
                    {
                        base.OnDragDropRelease(surface);
                        return;
                    }
                    // False means a plain move. A self-dragged item lands on the slot only when
                    // its target transform (reparentTarget, else the container) is empty; an
                    // occupied slot gets a null release instead.
                    if (!luaDragDropEnable(this.gameObject))
                    {
                        // move
                        if (m_bDrag)
                        {
                            UIDragDropContainer NowContainner = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
                            if (NowContainner != null)
                            {
                                Transform NowSearch = NowContainner.reparentTarget != null ? NowContainner.reparentTarget : NowContainner.transform;
                                if (NowSearch.childCount > 0)
                                {
                                    base.OnDragDropRelease(null);
                                }
                                else
                                {
                                    base.OnDragDropRelease(surface);
                                }
                            }
                        }
                        else
                        {
                            base.OnDragDropRelease(surface);
                        }
                        return;
                    }
                    // Clears the slot first; the loop ends only because each destroyed child
                    // leaves reparentTarget at once, which lowers childCount.
                    while (container.reparentTarget.childCount > 0)
                    {
                        GameObject goDestroy = container.reparentTarget.GetChild(0).gameObject;
                        if (goDestroy)
                        {
                            NGUITools.Destroy(goDestroy);
                        }
                    }
                    ExtraData ed = gameObject.GetComponent<ExtraData>();
                    GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
                    ExtraData clonered = clone.GetComponent<ExtraData>();
                    foreach(KeyValuePair<string, string > kvp in ed.KeyValList)
                    {
                        clonered.KeyValList.Add(kvp.Key, kvp.Value);
                    }
                    foreach (KeyValuePair<string, object> kvp in ed.ObjectList)
                    {
                        clonered.ObjectList.Add(kvp.Key, kvp.Value);
                    }
                        
                    // The copy sits at the slot's origin with unit scale and draws 5 above the
                    // container widget, so depth 10 gives 15. It has cloneOnDrag off, so dragging
                    // it later moves it instead of copying it.
                    clone.name = clone.name.Replace("(Clone)", string.Empty);
                    clone.transform.parent = container.reparentTarget;
                    clone.transform.localPosition = new Vector3(0f, 0f, 0f);
                    clone.transform.localRotation = transform.localRotation;
                    clone.transform.localScale = new Vector3(1f, 1f, 1f);

                    UIWidget sourceWidget = clone.GetComponent<UIWidget>();
			        UIWidget targetWidget = container.GetComponent<UIWidget>();
                    sourceWidget.depth = targetWidget.depth + 5;

                    UIButtonColor btnColor = clone.GetComponent<UIButtonColor> ();
                    if (btnColor != null)
                    {
                        btnColor.defaultColor = gameObject.GetComponent<UIButtonColor> ().defaultColor;
                    }

				    BoxCollider bc = clone.GetComponent<BoxCollider>();
				    if (bc) bc.enabled = true;
				    HeroDragDrop script = clone.GetComponent<HeroDragDrop>();
				    script.cloneOnDrag = false;
                    script.luaDragDropRelease = luaDragDropRelease;
                    script.luaDragDropEnable = luaDragDropEnable;
                    NGUITools.MarkParentAsChanged(clone);
                    // The table is looked up from mParent, the item's parent before the drag,
                    // while the grid is looked up from the clone's new place.
                    UITable table = NGUITools.FindInParents<UITable>(mParent);
                    UIGrid grid = NGUITools.FindInParents<UIGrid>(clone);
                    if (table != null) table.repositionNow = true;
                    if (grid != null) grid.repositionNow = true;
                    if ( luaDragDropRelease != null )
			            luaDragDropRelease(clone);
                }
			}
			else
            {
				// Dropped on a surface with no container: the item is destroyed and Lua is told
				// with null.
				NGUITools.Destroy(gameObject);
				if ( luaDragDropRelease != null )
					luaDragDropRelease(null);
			}
		}
		// Also runs after the slot copy and after the destroy; only the early returns above skip
		// it.
		base.OnDragDropRelease(surface);
	}
}
