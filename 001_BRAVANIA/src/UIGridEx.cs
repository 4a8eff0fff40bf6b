using UnityEngine;

/// <summary>
/// A grid whose cells are reused: whenever its cells change, onItemRefresh is called for each active
/// cell with the cell's index, so the owner fills it with that entry's data.
/// </summary>
public class UIGridEx : UIGrid
{
	public delegate void OnItemRefresh(int index, GameObject go);
	public OnItemRefresh onItemRefresh;

	private int mRefreshedCount = -1;

	void LateUpdate()
	{
		int count = GetChildList().Count;
		if (count == mRefreshedCount || onItemRefresh == null)
		{
			return;
		}
		mRefreshedCount = count;
		Reposition();
		int index = 0;
		foreach (Transform t in GetChildList())
		{
			onItemRefresh(index++, t.gameObject);
		}
	}
}
