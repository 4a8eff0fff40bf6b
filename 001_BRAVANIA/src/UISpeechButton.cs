using UnityEngine;

/// <summary>
/// The hold-to-talk button of a chat panel; it keeps the channel and the private-chat target the
/// recorded voice goes to.
/// </summary>
public class UISpeechButton : MonoBehaviour
{
	public int channelID;
	public uint targetID;

	public static UISpeechButton Get(GameObject go)
	{
		UISpeechButton btn = go.GetComponent<UISpeechButton>();
		if (btn == null)
		{
			btn = go.AddComponent<UISpeechButton>();
		}
		return btn;
	}

	public void SetChannel(int channel, uint target)
	{
		channelID = channel;
		targetID = target;
	}
}
