using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The direction indicator of PveArrow; Radius is the orbit radius of the arrow.
    /// </summary>
    public struct IndicatorUI
    {
        public GameObject UI_Root;
        public GameObject UI_Arrow;
        public GameObject UI_Go;
        public GameObject UI_GoArrow;
        public float Radius;
    }
}
