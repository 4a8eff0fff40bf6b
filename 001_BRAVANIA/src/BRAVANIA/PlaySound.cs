/*
 * Plays a named sound through AudioManager when the object starts, either immediately or after
 * delay seconds, passing count along.
 */
using UnityEngine;

namespace BRAVANIA
{
    public class PlaySound : MonoBehaviour
    {
        public string audioName;
        public float delay;
        public int count = 1;

        void Start ()
        {
            if (audioName != string.Empty)
            {
                if (delay == 0)
                {
                    AudioManager.Instance.Play(audioName, count);
                }
                else
                {
                    // Invoke finds the method by its name, so PlayDelayed must keep that name; any
                    // non-zero delay, including a negative one, takes this path.
                    Invoke("PlayDelayed",delay);                    
                }
            }
        }
        void PlayDelayed ()
        {
            AudioManager.Instance.Play(audioName, count);
        }
    }
}
