/*
 * On disable, hides the child and drops its texture; uiTex is looked up once in Start.
 */
using UnityEngine;

public class PopImage : MonoBehaviour 
{
    public GameObject child;
    public UITexture uiTex;

	void Start()
    {
        uiTex = child.GetComponent<UITexture>();
	}

    void OnDisable()
    {
        child.SetActive(false);
        if (uiTex != null)
        {
            uiTex.mainTexture = null;
        }
    }
}
