/*
 * Removes the object it sits on when the stored effects quality is below 2, so these effects exist
 * only at quality 2 or higher; the setting is read lazily from PlayerPrefs and cached in a static.
 */
using UnityEngine;

namespace BRAVANIA
{
    public class FxQuality : MonoBehaviour
    {
        private static int m_quality = -1;
        public static int Quality
        {
            get
            {
                // -1 marks the value as not yet loaded, and the first read falls back to 2 when
                // nothing is saved.
                if (m_quality == -1)
                {
                    m_quality = PlayerPrefs.GetInt("FX_QUALITY", 2);
                }
                return m_quality;
            }
            set
            {
                m_quality = value;
                PlayerPrefs.SetInt("FX_QUALITY", value);
            }
        }

        void Awake()
        {
            if (Quality < 2)
            {
                GameObject.Destroy(gameObject);                
            }
        }
    }
}
