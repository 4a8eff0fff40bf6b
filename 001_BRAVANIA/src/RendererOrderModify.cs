/*
 * Sets one sorting order on every renderer under this object, raised at Start above the highest
 * UIPanel sorting order found then, so the renderers draw in front of those panels. OnValidate
 * reapplies Order after inspector edits, once Start has collected the renderers.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RendererOrderModify : MonoBehaviour {

    public int Order = 0;

    private Renderer[] mRrenderers;

    // Use this for initialization
    void Start () {
        
        mRrenderers = gameObject.GetComponentsInChildren<Renderer>(true);

        UIPanel[] panels = GameObject.FindObjectsOfType<UIPanel>();

        foreach (UIPanel item in panels)
        {
            // For example, Order 0 with panels at 3 and 5 ends at 6.
            if (item.sortingOrder >= Order)
            {
                Order = item.sortingOrder + 1;
            }
        }
        SetSortingOrder(Order);
    }

    /// <summary>
    /// 编辑交互时
    /// </summary>
    void OnValidate()
    {
        SetSortingOrder(Order);
    }

    void SetSortingOrder(int value)
    {
        if (mRrenderers != null)
        {
            foreach (Renderer item in mRrenderers)
            {
                item.sortingOrder = value;
            }
        }
    }
}
