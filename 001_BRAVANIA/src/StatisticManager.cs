/*
 * Debug overlay and in-game GM console drawn with Unity's immediate-mode GUI. OnGUI shows the last
 * exception and stack trace at the top and a short message along the bottom. When ShowGM is set,
 * it also shows a centred console whose commands go to the game core and to CommandManager.
 * Command history is restored from PlayerPrefs in Start, kept unique with the newest last, browsed
 * with the arrow keys and saved back in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using BRAVANIA;
using Event = UnityEngine.Event;

public class StatisticManager : MonoBehaviour
{
    #region singleton
    public static StatisticManager Instance = null;
    #endregion

    void Awake()
    {
        Instance = this;
    }

    public void ShowException(string exception, string stackTrace)
    {
        m_exception = exception;
        m_stackTrace = stackTrace;
    }


    public void ClearException()
    {
        m_exception = string.Empty;
        m_stackTrace = string.Empty;
    }

    /// <summary>
    /// A duration of 0 or less keeps the message until the next ShowMessage replaces it.
    /// </summary>
    public void ShowMessage(string message, float duration = 0)
    {
        m_message = message;
        if (duration > 0)
        {
            Invoke("ClearMessage", duration);
        }
    }

    void ClearMessage()
    {
        m_message = string.Empty;
    }

    string m_message = string.Empty;
    string m_exception = string.Empty;
    string m_stackTrace = string.Empty;


    private const string c_InputCmdTextField = "InputCmd";
    private Vector2 m_scrollPosition;
    private bool m_showGM = false;

    private List<string> m_cmdList = new List<string>();
    private System.Text.StringBuilder m_cmdBuilder = new System.Text.StringBuilder();
    /// <summary>
    /// Position in m_cmdList for arrow-key browsing; it equals Count when no entry is picked, so
    /// the first Up gives the newest command.
    /// </summary>
    private int m_indicator = 0;
    private string m_inputCmd = string.Empty;

    void Start()
    {
        string lastCommands = PlayerPrefs.GetString("HistoryCommand", string.Empty);
        lastCommands = lastCommands.Replace('\t', '\n');//有tab会出问题，低版本unity播放器editor上用select all复制出来是tab
        if (lastCommands.Length > 0)
        {
            m_cmdBuilder.Append(lastCommands);
            m_cmdList.AddRange(lastCommands.Split(new char[] { '\n' } , System.StringSplitOptions.RemoveEmptyEntries) );
            m_indicator = m_cmdList.Count;
        }
    }

    void OnDestroy()
    {
        if (m_cmdList.Count > 0)
        {
            // Keeps at most the newest 11 commands: lastIdx is decremented before the test, so
            // with 15 commands entries 0 to 3 are skipped and 4 to 14 are written.
            int lastIdx = m_cmdList.Count - 10;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string cmd in m_cmdList)
            {
                lastIdx--;
                if (lastIdx > 0)
                {
                    continue;;
                }
                sb.AppendFormat("{0}\n", cmd);
            }
            PlayerPrefs.SetString("HistoryCommand", sb.ToString());
        }
    }

    void OnGUI()
    {
        GUI.color = UnityEngine.Color.white;
        GUI.skin.label.fontSize = 20;
        GUI.skin.button.fontSize = 20;
        GUI.skin.textField.fontSize = 20;
       
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        GUILayout.BeginVertical();
        GUILayout.Label(m_exception);
        GUILayout.Label(m_stackTrace);
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        if (m_message != string.Empty)
        {
            GUIStyle ss = new GUIStyle(GUI.skin.label);
            ss.alignment = TextAnchor.MiddleCenter;
            // Drawn at a fixed rect rather than through the layout: 60% of the screen wide and 36
            // pixels tall, along the bottom edge.
            GUI.Label(new Rect(Screen.width * 0.2f, Screen.height-36, Screen.width*0.6f, 36), m_message, ss);
        }
        GUILayout.EndHorizontal();           
        GUILayout.EndVertical();
        GUILayout.EndArea();

        Event e = Event.current;
        if (m_showGM)
        {
            float width = Screen.width * 0.6f;
            float height = Screen.height * 0.6f;
            GUILayout.BeginArea(new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height));
            GUI.Box(new Rect(0, 0, width, height), string.Empty);
            GUILayout.BeginVertical();
            m_scrollPosition = GUILayout.BeginScrollView(m_scrollPosition,
                                GUILayout.Width(width), GUILayout.Height(height - 36));
            GUILayout.Label(m_cmdBuilder.ToString());
            GUILayout.EndScrollView();
            GUILayout.FlexibleSpace();

            GUILayout.BeginHorizontal();

            // Keys are read before the TextField is drawn so Return and the arrows are handled
            // while the field has focus. Up and Down step through history and stop at either end.
            if (e.type == EventType.KeyDown && GUI.GetNameOfFocusedControl() == c_InputCmdTextField)
            {
                if (e.keyCode == KeyCode.Return)
                {
                    ExecuteCmd(m_inputCmd.Trim());
                    m_inputCmd = string.Empty;
                }
                else
                {
                    int inc = e.keyCode == KeyCode.UpArrow ? -1 : (e.keyCode == KeyCode.DownArrow ? 1 : 0);
                    if (inc != 0)
                    {
                        int newIdx = m_indicator + inc;
                        if (newIdx >= 0 && newIdx < m_cmdList.Count)
                        {
                            m_inputCmd = m_cmdList[newIdx];
                            m_indicator = newIdx;
                        }
                    }
                }
            }

            GUI.SetNextControlName(c_InputCmdTextField);
            m_inputCmd = GUILayout.TextField(m_inputCmd, GUILayout.MaxHeight(36));
            // Focus is reclaimed on every GUI pass, so typing always goes to the command field.
            GUI.FocusControl(c_InputCmdTextField);

            if (GUILayout.Button("Submit", GUILayout.MaxWidth(80), GUILayout.MaxHeight(36)))
            {
                ExecuteCmd(m_inputCmd.Trim());
                m_inputCmd = string.Empty;
            }
            if (GUILayout.Button("Close", GUILayout.MaxWidth(70), GUILayout.MaxHeight(36)))
            {
                // Toggling works as close because this button exists only while the console is
                // shown.
                m_showGM = !m_showGM;
            }
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }

    /// <summary>
    /// Ignores empty commands. Each command goes to the core and is appended to the on-screen log.
    /// It also replaces any earlier copies in history, so it appears there once, last, and the
    /// arrow index resets past the end.
    /// </summary>
    private void ExecuteCmd(string cmd)
    {
        if(cmd == string.Empty)
        {
            return;
        }
        
        GameCore.CSingletonCore.Instance().Core.SendGMCmd(cmd);
        m_cmdBuilder.AppendFormat("{0}\n", cmd);
        while (m_cmdList.Contains(cmd))
        {
            m_cmdList.Remove(cmd);
        }
        m_cmdList.Add(cmd);
        m_indicator = m_cmdList.Count;
        m_scrollPosition.y = 10000;//移到底部

        // CommandManager also parses the command; a true result is only logged.
        if (CommandManager.Instance.ParseCommand(cmd))
        {
            Debug.Log(string.Format("client command({0}) excute successfully!" , cmd));
        }
    }

    /// <summary>
    /// Write-only; there is no getter.
    /// </summary>
    public bool ShowGM
    {
        set { m_showGM = value; }
    }
}
