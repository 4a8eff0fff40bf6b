/*
 * Remembers whether a slide-out activity panel was left off screen and restores that on the next
 * load. Awake reads the saved state from PlayerPrefs, Start replays the toggle tween when that
 * state is 1, OnTweenFinish recomputes IsOffScreen from the panel's x position after each tween,
 * and OnDestroy writes IsOffScreen back. While the panel is off screen, the m_new marker shows
 * when any child holds an active "New" object.
 */
using UnityEngine;

public class ActivityNew : MonoBehaviour
{
    public static ActivityNew Instance;
    
    public static bool SaveButtonState = true;
    
    public int m_buttonState; // 0 is on 1 is off
    public bool IsOffScreen;
    
    public GameObject m_new;
    public UIToggle m_toggle;
    public UIPlayTween m_playTween;
    
    private void Awake()
    {
        Instance = this;

        IsOffScreen = false;
        if(SaveButtonState)
        {
            // Defaults to 0 when nothing is saved, so on a first run Start plays no tween and the
            // panel stays in place.
            m_buttonState = PlayerPrefs.GetInt("ActivityButtonState", 0);
        }
    }
    private void Start()
    {        
        if(SaveButtonState)
        {
            if(m_buttonState == 1)
            {
                m_toggle.value = true;
                m_playTween.Play(true);
            }
        }
    }
	
	private void OnDestroy()
	{
	    if(SaveButtonState)
        {
            // Saves IsOffScreen rather than m_buttonState, so the stored value follows the last
            // finished tween and not the state loaded at start.
            PlayerPrefs.SetInt("ActivityButtonState", IsOffScreen ? 1 : 0);
        }
	}
		
	public void OnTweenFinish()
	{
        // An x below -1500 counts as off screen; for example, x = -1600 gives true and x = 0 gives
        // false.
        IsOffScreen = transform.localPosition.x < -1500;
        if(IsOffScreen)
        {
            m_new.SetActive(IsAnyNew());
        }
        else
        {
            m_new.SetActive(false);
        }
	}
	
	public void RefreshNew()
	{
        if(IsOffScreen)
        {
            m_new.SetActive(IsAnyNew());
        }
	}
	
    public bool IsAnyNew()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            // Searches only the direct children of each child for "New"; activeInHierarchy means a
            // "New" under a hidden parent counts as not new.
            Transform obj = transform.GetChild(i).Find("New");
            if (obj != null && obj.gameObject.activeInHierarchy)
            {
                return true;
            }
        }
        return false;
    }
}
