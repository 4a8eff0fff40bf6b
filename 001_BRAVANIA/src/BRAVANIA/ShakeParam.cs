using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// Camera shake: duration in seconds, amplitude and frequency per axis.
    /// </summary>
    public class ShakeParam
    {
        public float Duration;
        public Vector3 Range;
        public Vector3 Frequency;
    }
}
