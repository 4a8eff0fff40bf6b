// Stand-in for uSequencer's USSequencer: a cutscene sequence of a set duration whose play time follows game time.
// The sequence's tracks are engine assets and are not written, so playing it only runs its clock.
using UnityEngine;

public class USSequencer : MonoBehaviour
{
    public float Duration = 10f;

    private bool m_playing;
    private float m_runningTime;

    public bool IsPlaying
    {
        get { return m_playing; }
    }

    public void Play()
    {
        m_playing = true;
    }

    public void Pause()
    {
        m_playing = false;
    }

    public void Stop()
    {
        m_playing = false;
        m_runningTime = 0f;
    }

    void Update()
    {
        if (!m_playing)
            return;
        m_runningTime += Time.deltaTime;
        if (m_runningTime >= Duration)
        {
            m_runningTime = Duration;
            m_playing = false;
        }
    }
}
