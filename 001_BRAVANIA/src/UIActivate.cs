using UnityEngine;

/// <summary>
/// Shows one of its children: SetActive(i) activates child i and hides the others.
/// </summary>
public class UIActivate : MonoBehaviour
{
	public void SetActive(int index)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(i == index);
		}
	}
}
