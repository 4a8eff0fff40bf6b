/*
 * Exposes the last awakened instance's GameObject through the static GO field.
 */
using UnityEngine;

public class HUDRoot : MonoBehaviour 
{
    public static GameObject GO;

	void Awake () 
    {
        GO = gameObject;
	}
}
