using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The widgets of the dodge button.
    /// </summary>
    public struct DodgeUI
    {
        public GameObject Dodgen;
        public GameObject Number;
        public GameObject CD;
        public GameObject Mask;
    }
}
