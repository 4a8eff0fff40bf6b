using UnityEngine;

/// <summary>
/// A scrolled list of dataCount entries shown in a few reused child items: each child is a slot
/// (wrapIndex), onInitializeItem fills it with entry realIndex, and slots with no entry are hidden.
/// ReStart fills the list again from its first entry.
/// </summary>
public class UIWrapContentMod : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int dataCount;
	public OnInitializeItem onInitializeItem;

	void Start()
	{
		ReStart();
	}

	public void ReStart()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject item = transform.GetChild(i).gameObject;
			bool hasData = i < dataCount;
			item.SetActive(hasData);
			if (hasData && onInitializeItem != null)
			{
				onInitializeItem(item, i, i);
			}
		}
	}
}
