using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Voice chat: received voice messages are kept as files under {persistentDataPath}/Voice and
/// played by the device's voice plugin (the activity's PlayAudio).
/// </summary>
public class VoicePlugin : MonoBehaviour
{
	public static VoicePlugin Instance { get; private set; }

	private bool m_isLoaded = false;

	public void Awake()
	{
		Instance = this;
	}

	public static string VoicePath
	{
		get { return string.Format("{0}/Voice", Application.persistentDataPath); }
	}

	public void Load()
	{
		if (!Directory.Exists(VoicePath))
		{
			Directory.CreateDirectory(VoicePath);
		}
		m_isLoaded = true;
	}

	public void UnLoad()
	{
		m_isLoaded = false;
	}

	public string GetFilePath(string fileName)
	{
		return string.Format("{0}/{1}", VoicePath, fileName);
	}

	public void WriteFile(string fileName, core.chat.ChatMessage msg)
	{
		if (!m_isLoaded || msg.Voice == null || msg.Voice.Count == 0)
		{
			return;
		}
		File.WriteAllBytes(GetFilePath(fileName), msg.Voice.ToArray());
	}

	/// <summary>
	/// length is the voice length the sender recorded; a file never written plays nothing.
	/// </summary>
	public void PlayAudio(string fileName, uint length, bool loop)
	{
		string path = GetFilePath(fileName);
		if (!m_isLoaded || !File.Exists(path))
		{
			return;
		}
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("PlayAudio", path, (int)length, loop);
				}
			}
		}
		catch (Exception e)
		{
			BRAVANIA.Logger.LogError(e.ToString());
		}
	}
}
