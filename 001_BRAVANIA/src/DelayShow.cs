/*
 * After Show's delay, toggles the first child off and on, rerunning its enable logic.
 */
using UnityEngine;

public class DelayShow : MonoBehaviour 
{
    GameObject child;

	void Start () 
    {
        child = transform.GetChild(0).gameObject;
	}
	
    public void Show(float delay)
    {
        Invoke("DoShow", delay);
    }

    void DoShow()
    {
        child.SetActive(false);
        child.SetActive(true);
    }
}
