/*
 * Shows a batch of text tips one at a time in a grid. BeginTip clears old items and the queue, and
 * AddTip queues text. EndTip starts a coroutine that instantiates templateItem under the grid for
 * each queued tip, frequence seconds apart, then destroys them all one frame after the last.
 * Disabling stops it and clears everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GridTip : MonoBehaviour 
{
	UIGrid           m_uiGrid;
	List<string>     m_tips = new List<string>();

	public GameObject templateItem;
	public float     frequence = 0.2f;
	public float     showTime = 0.05f;

	void Start () 
	{
		m_uiGrid = gameObject.GetComponent<UIGrid>();	
	}

	void OnDisable()
	{
	    Clear();
	}

    void Clear()
    {
        this.StopAllCoroutines();
        ClearGrid();
        m_tips.Clear();
    }

	void ClearGrid()
	{
        for (int i = transform.childCount - 1; i >= 0; --i)
        {
            var child = transform.GetChild(i).gameObject;
            GameObject.Destroy(child);
        }
	}

	public void BeginTip()
	{
        Clear();
	}

	public void AddTip(string tip)
	{
		// Tips added before Start has found the UIGrid, or while no template is set, are dropped.
		if (templateItem == null || m_uiGrid == null)
			return;

		m_tips.Add(tip);
	}

	public void EndTip()
	{
		StartCoroutine(DoAddTip());
	}

	IEnumerator DoAddTip()
	{
		while (m_tips.Count > 0)
		{
			var text = m_tips[0];
			m_tips.RemoveAt(0);

			var newObj = GameObject.Instantiate(templateItem) as GameObject;
			newObj.transform.parent = m_uiGrid.transform;
			newObj.transform.localPosition = Vector3.zero;
			newObj.transform.localRotation = Quaternion.identity;
			newObj.transform.localScale = Vector3.one;
				
			m_uiGrid.repositionNow = true;
				
			UILabel label = newObj.GetComponent<UILabel>();
			label.text = text;

			yield return new WaitForSeconds(frequence);
		}

		yield return null;

		ClearGrid();
	}
}
