using UnityEngine;

/// <summary>
/// Voice chat of the UI, attached under UIAttach: it is told of each chat message the player sends
/// and keeps the last one until the server echoes it back.
/// </summary>
public class UISpeechRecognition : MonoBehaviour
{
	public static UISpeechRecognition Instance;

	public PtcC2MReq_Chat LastSent;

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
		LastSent = msg;
	}
}
