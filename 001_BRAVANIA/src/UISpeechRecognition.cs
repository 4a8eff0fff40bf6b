using UnityEngine;

/// <summary>
/// Voice chat of the UI, attached under UIAttach: it is told of each chat message the player sends.
/// </summary>
public class UISpeechRecognition : MonoBehaviour
{
	public static UISpeechRecognition Instance;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public void OnSendMessage(PtcC2MReq_Chat msg)
	{
	}
}
