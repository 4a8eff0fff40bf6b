/*
 * Counts Duration down by FxManager.UpdateRate on each repeating tick while IsInCache is set, and
 * asks FxManager to drop this instance from its cache once it reaches zero.
 */
using UnityEngine;

namespace BRAVANIA
{
    public class CachedInstance : MonoBehaviour
    {
        public string Key;
        public float Duration;

        public bool IsInCache;

        void Start()
        {
            InvokeRepeating("UpdateDuration", 0f, FxManager.UpdateRate);
        }

        void UpdateDuration()
        {
            if (!IsInCache) return ;
            Duration -= FxManager.UpdateRate;
            if (Duration <= 0)
                FxManager.Instance.RemoveFormCache(this);
        }
    }
}
