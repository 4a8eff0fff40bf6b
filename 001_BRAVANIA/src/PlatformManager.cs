/*
 * Adds the voice and push-notification components to its own object in Awake, and loads the voice
 * plugin in Start.
 */
using UnityEngine;

public class PlatformManager : MonoBehaviour
{		
	public static PlatformManager Instance;
	
	public PlatformManager() {}
	public void Awake() {
		Instance = this;
		gameObject.AddComponent<VoicePlugin>();
		gameObject.AddComponent<Pusher>();
	}
	
	public void Start() {
		LoadPlugins();
	}
	
	public void Destroy() {
	
	}
	
	protected void LoadPlugins()
	{
		VoicePlugin.Instance.Load();
	}
	
	protected void UnLoadPlugins()
	{
		if (null == VoicePlugin.Instance)
		{
			return;
		}
		VoicePlugin.Instance.UnLoad();
	}
}
