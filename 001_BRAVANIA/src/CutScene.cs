/*
 * Runs a USSequencer cut scene and restores the game when it ends. Start picks one of two modes:
 * when PVEState supplies an intro callback, the sequence just plays and exiting calls that
 * callback; otherwise the main camera is remembered, and exiting re-enables the core, user control
 * and that camera. Skip clicks and back presses both reach SkipCutScene through m_backHandler.
 * During a chat the sequence pauses while StoryPlayer plays the line, and the story's end callback
 * resumes the sequence.
 */
using UnityEngine;

public class CutScene : MonoBehaviour
{
    public bool AllowSkip = true;
    public bool HideUI = true;
    public USSequencer sequenceToPlay;
    public Camera UsedAsMainCamera;
    public string[] Chats;

    /// <summary>
    /// Index of the last chat started; it is -1 before the first chat, so the increment in
    /// OnPlayChat reaches 0.
    /// </summary>
    private int m_curChat;
    private GameObject m_gameCamera;
    private GameObject m_cutSceneUICamera;
    private LuaInterface.LuaFunction m_introCSCallback;
    /// <summary>
    /// Holds SkipCutScene only while skipping is allowed; OnBackClick returns false when it is
    /// null.
    /// </summary>
    private BRAVANIA.UI.VoidDelegate	m_backHandler;

    public static CutScene Instance = null;

    public bool OnBackClick()
    {
        if (m_backHandler != null)
        {
            // Passes null as the clicked object, and SkipCutScene does not read its argument.
            m_backHandler(null);
            return true;
        }
        return false;
    }

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        m_introCSCallback = BRAVANIA.PVEState.Instance.GetIntroCSCallback();
        if (m_introCSCallback != null && sequenceToPlay != null)
        {
            m_curChat = -1;
            sequenceToPlay.Play();
        }
        else
        {
            m_curChat = -1;
            // Only this path stores the game camera, which OnExitCutScene later moves and
            // reactivates; intro mode returns before using it.
            m_gameCamera = Camera.main.gameObject;
            PlayCutScene();
        }
    }

    void Update()
    {
        // OnPlayChat hides the skip UI camera and the story end callback does not show it again,
        // so this check brings it back once the sequence is playing.
        if (sequenceToPlay != null && sequenceToPlay.IsPlaying
            && m_cutSceneUICamera != null && !m_cutSceneUICamera.activeInHierarchy)
        {
            m_cutSceneUICamera.SetActive(true);
        }
        // With HideUI off, the game UI camera is forced on every frame.
        if (!HideUI && BRAVANIA.Client.Instance.UICamera != null)
        {
            BRAVANIA.Client.Instance.UICamera.gameObject.SetActive(true);
        }
    }

    void OnDestroy()
    {
        Instance = null;
        m_backHandler = null;
        if (BRAVANIA.Client.Instance.UICamera != null
            && !BRAVANIA.Client.Instance.UICamera.gameObject.activeInHierarchy)
        {
            BRAVANIA.Client.Instance.UICamera.gameObject.SetActive(true);
        }
        // In intro mode the core is not told that the cut scene ended.
        if (m_introCSCallback != null)
        {
            return;
        }
        BRAVANIA.CoreProxy.OnCutSceneChange(false);
    }

    void PlayCutScene()
    {
        if (sequenceToPlay == null)
        {
            GameObject.Destroy(gameObject);
            return;
        }
        sequenceToPlay.Play();
    }

    void SkipCutScene(GameObject go)
    {
        if (sequenceToPlay == null || sequenceToPlay.IsPlaying)
        {
            sequenceToPlay.Stop();
            OnExitCutScene();
        }
    }

    public void OnExitCutScene()
    {
        // Instance and m_backHandler are cleared first, so a back press during teardown finds no
        // handler.
        Instance = null;
        m_backHandler = null;
        if (m_introCSCallback != null)
        {
            BRAVANIA.AudioManager.Instance.ResumeAll();
            BRAVANIA.Client.Instance.UICamera.gameObject.SetActive(true);
            m_introCSCallback.Call();
            return;
        }
        BRAVANIA.Client.Instance.DisableCore = false;
        BRAVANIA.UserControl.Instance.Enable = true;
        BRAVANIA.AudioManager.Instance.ResumeAll();

        // The game camera takes the final pose and field of view of UsedAsMainCamera, so play
        // resumes from the cut scene's last view.
        if (UsedAsMainCamera != null)
        {
            Camera camera = UsedAsMainCamera;
            m_gameCamera.camera.fieldOfView = camera.fieldOfView;
            m_gameCamera.transform.position = camera.transform.position;
            m_gameCamera.transform.rotation = camera.transform.rotation;
        }
        m_gameCamera.SetActive(true);
        BRAVANIA.Client.Instance.UICamera.gameObject.SetActive(true);
        BRAVANIA.TimeManager.Instance.Reset();

        GameObject.Destroy(gameObject);
    }

    public void OnEnterCutScene()
    {
        if (m_introCSCallback != null)
        {
            BRAVANIA.AudioManager.Instance.PauseAll();
        }
        else
        {
            BRAVANIA.UserControl.Instance.Enable = false;
            BRAVANIA.AudioManager.Instance.PauseAll();
        }

        if (AllowSkip)
        {
            // The skip UI is parented to this object, so it is destroyed along with the cut scene.
            GameObject go = BRAVANIA.ResMgr.Instance.LoadUI("UI/UI_Skip");
            go.transform.parent = gameObject.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.rotation = Quaternion.identity;
            // Takes the first Camera and the first UILabel under the skip UI; the label's object
            // serves as the skip button.
            m_cutSceneUICamera = go.GetComponentInChildren<Camera>().gameObject;
            UILabel label = go.GetComponentInChildren<UILabel>();
            GameObject labelButton = label.gameObject;
            BRAVANIA.Client.UIProxy.RegisterClickEvent(labelButton, SkipCutScene);
            m_backHandler = SkipCutScene;
        }
    }
 
    public void OnPlayChat()
    {
		if(Chats != null && sequenceToPlay != null && sequenceToPlay.IsPlaying)
		{
			m_curChat++;
	        // An empty entry in Chats still advances m_curChat but plays no story.
	        if (Chats.Length > m_curChat && Chats[m_curChat] != string.Empty)
	        {
				m_backHandler = null;
	            // Back is disabled during the chat, and audio resumes for the story until the end
	            // callback pauses it again.
	            sequenceToPlay.Pause();
	            BRAVANIA.AudioManager.Instance.ResumeAll();
	            if (m_cutSceneUICamera != null)
	            {
	                m_cutSceneUICamera.SetActive(false);
	            }
                // The callback clears itself, so a later story does not restart this sequence.
                BRAVANIA.StoryPlayer.Instance.storyEndCallback = (BRAVANIA.Story story) =>
	            {
	                m_backHandler = SkipCutScene;
	                BRAVANIA.AudioManager.Instance.PauseAll();
	                sequenceToPlay.Play();
	                BRAVANIA.StoryPlayer.Instance.storyEndCallback = null;
	            };
                BRAVANIA.StoryPlayer.Instance.Play(Chats[m_curChat], false);
	        }
		}
    }

    public string GetNextChatName()
    {
        string chatName = string.Empty;
        // Returns the empty string when no chat remains.
        if (Chats != null && m_curChat + 1 < Chats.Length)
        {
            chatName = Chats[m_curChat + 1];
        }
        return chatName;
    }
}
