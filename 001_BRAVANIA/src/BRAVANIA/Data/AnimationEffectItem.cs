/*
 * Holds one animation-effect table row as public fields: clip playback settings, an effect with
 * its attach point, offset, duration and type, an audio entry with a count, and camera-shake
 * duration, range and frequency.
 */
using UnityEngine;

namespace BRAVANIA.Data
{
    /// <summary>
    /// One row of Tables/AnimationEffect. Times are in seconds.
    /// </summary>
    public class AnimationEffectItem
    {
        public int ID;
        public string Clip;
        public float BlendTime;
        public bool IsLoop;
        public float StartTime;

        public string Fx;
        public string FxAttachPoint;
        public Vector3 FxAttachPointOffset;
        public float FxDuration;
        public int FxType;

        public string Audio;
        public int AudioCount;

        public float CameraShakeDuration;
        public Vector3 CameraShakeRange;
        public Vector3 CameraShakeFrequency;
    }
}
