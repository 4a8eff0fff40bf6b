using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The casting bar: its root and its progress sprite.
    /// </summary>
    public struct CasterSliderUI
    {
        public GameObject Root;
        public GameObject PR;
    }
}
