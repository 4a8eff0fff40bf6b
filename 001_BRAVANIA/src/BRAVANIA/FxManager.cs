/*
 * Plays effect prefabs either at a world position or under a parent transform, and keeps a small
 * per-name pool of effect objects for reuse. Every Play overload ends in the full overload. When
 * asset bundles are enabled, that overload tries the pool first and otherwise loads through ResMgr
 * asynchronously; when they are not, it runs the DoPlay coroutine, which loads synchronously.
 * Pooling only works after CreateCacheRoot has run: MoveToCache parks objects under that root,
 * LoadFromCache hands them back, and ClearCache drops both the root and the table. The static
 * settings are shared by every instance, while Instance points at the most recently awakened one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BRAVANIA
{
    public class FxManager : MonoBehaviour
    {
        public static FxManager Instance;
        public bool Enable = true;
        /// <summary>
        /// Per-key pool cap checked in MoveToCache, so with 3 the fourth object returned under one
        /// key is destroyed instead of pooled; 0 turns pooling off in every method that checks it.
        /// </summary>
        public static int EnableFxCache = 3;
        /// <summary>
        /// Copied into CachedInstance.Duration each time an object is parked in the pool.
        /// </summary>
        public static float HoldTime = 15f;
        public static float UpdateRate = 1f;

        public int CacheCount;

        /// <summary>
        /// Counts every lookup that finds a non-empty list, including one whose first entry has
        /// already been destroyed.
        /// </summary>
        public int CacheHitCount;

        /// <summary>
        /// Lists are filled under CachedInstance.Key but read by Play under the last path segment
        /// of the effect name, so the two must match for a pooled object to be reused.
        /// </summary>
        public Dictionary<string, List<CachedInstance>> m_cachedFx;

        /// <summary>
        /// Null until CreateCacheRoot runs and again after ClearCache; while null, MoveToCache
        /// destroys objects instead of pooling them.
        /// </summary>
        GameObject m_cacheRoot;

        void Awake()
        {
            // Static, so a second FxManager overwrites it, and OnDestroy of either one clears it.
            Instance = this;
            CacheCount = 0;
            CacheHitCount = 0;
            m_cachedFx = new Dictionary<string, List<CachedInstance>>();
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void Play(string name, Vector3 position, Quaternion rotation, Vector3 localScale, float duration = 0, ResMgr.OnLoadFinished onLoadFinished = null)
        {
            if (!Enable) return;

            Play(name, null, position, rotation, localScale, duration, onLoadFinished);
        }

        /// <summary>
        /// Attaches under attachPoint with identity rotation and unit scale.
        /// </summary>
        public void Play(string name, Transform attachPoint, Vector3 localPosition, float duration = 0, ResMgr.OnLoadFinished onLoadFinished = null)
        {
            if (!Enable) return;

            Play(name, attachPoint, localPosition, Quaternion.identity, Vector3.one, duration, onLoadFinished);
        }

        public void Play(string name, Transform attachPoint, Vector3 localPosition, Vector3 localScale, float duration = 0, ResMgr.OnLoadFinished onLoadFinished = null)
        {
            if (!Enable) return;

            Play(name, attachPoint, localPosition, Quaternion.identity, localScale, duration, onLoadFinished);
        }

        /// <summary>
        /// When attachPoint is given, position, rotation and scale are applied as local values;
        /// otherwise position and rotation are world values. A positive duration destroys the
        /// object after that many seconds. Zero with no callback destroys it at once, and zero with
        /// a callback leaves the object to the caller.
        /// </summary>
        public void Play(string name, Transform attachPoint, Vector3 position, Quaternion rotation, Vector3 scale, float duration = 0, ResMgr.OnLoadFinished onLoadFinished = null)
        {
            if (!Enable) return;

            if (ResMgr.ASSETBUNDLE_ENABLE)
            {
                // Runs for both pooled and freshly loaded objects, and still calls onLoadFinished
                // when the load produced no GameObject, passing null.
                ResMgr.OnLoadFinished OnLoadFinished = delegate(Object obj)
                {
                    GameObject fx = obj as GameObject;
                    if (fx != null)
                    {
                        if (attachPoint != null)
                        {
                            fx.transform.parent = attachPoint;
                            fx.transform.localPosition = position;
                            fx.transform.localRotation = rotation;
                            fx.transform.localScale = scale;
                        }
                        else
                        {
                            fx.transform.position = position;
                            fx.transform.rotation = rotation;
                            fx.transform.localScale = scale;
                        }
                        if (duration > 0.0f)
                        {
                            Destroy(fx, duration);
                        }
                        else if (onLoadFinished == null)
                        {
                            Destroy(fx);
                        }
                    }
                    if (onLoadFinished != null)
                        onLoadFinished(fx);
                };
                if (EnableFxCache > 0)
                {
                    // The pool key drops the folder part, so "fx/hit/spark" looks up "spark", and
                    // a name with no slash is used whole.
                    string key = name;
                    int index = key.LastIndexOf("/");
                    if (index >= 0)
                        key = key.Substring(index + 1);
                    GameObject fx = LoadFromCache(key);
                    if (fx != null)
                    {
                        OnLoadFinished(fx);
                    }
                    else
                    {
                        ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, name, OnLoadFinished);
                    }
                }
                else
                {
                    ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, name, OnLoadFinished);
                }
            }
            else
            {
                // With asset bundles off, DoPlay takes its synchronous ResMgr.Load branch.
                StartCoroutine(DoPlay(name, attachPoint, position, rotation, scale, duration, onLoadFinished));
            }
        }

        /// <summary>
        /// Hands out the oldest pooled object first, detached from the cache root, active, and with
        /// IsInCache cleared.
        /// </summary>
        public GameObject LoadFromCache(string key)
        {
            if (EnableFxCache == 0)
                return null;
            List<CachedInstance> list = null;
            if (m_cachedFx.TryGetValue(key, out list))
            {
                if (list.Count > 0)
                {
                    CacheHitCount++;
                    CachedInstance ci = list[0];
                    list.RemoveAt(0);
                    // A dead entry has already been removed from the list, so this call misses and
                    // the next call tries the following entry.
                    if (ci == null || ci.gameObject == null)
                        return null;
                    ci.gameObject.transform.parent = null;
                    ci.gameObject.SetActive(true);
                    ci.IsInCache = false;
                    return ci.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Expects a non-null ci; it is taken out of its key's list and its GameObject is destroyed
        /// even when the key has no list.
        /// </summary>
        public void RemoveFormCache(CachedInstance ci)
        {
            List<CachedInstance> list = null;
            if (m_cachedFx.TryGetValue(ci.Key, out list))
            {
                list.Remove(ci);
            }
            Destroy(ci.gameObject);
        }

        /// <summary>
        /// Objects without a CachedInstance component, and all objects while pooling is off, are
        /// destroyed rather than kept.
        /// </summary>
        public void MoveToCache(GameObject go)
        {
            if (go == null)
                return;
            if (EnableFxCache == 0)
            {
                Destroy(go);
                return;
            }
            CachedInstance ci = go.GetComponent<CachedInstance>();
            if (ci == null)
            {
                Destroy(go);
                return;
            }
            List<CachedInstance> list = null;
            if (!m_cachedFx.TryGetValue(ci.Key, out list))
            {
                list = new List<CachedInstance>();
                m_cachedFx.Add(ci.Key, list);
            }

            // Checked after the list is created, so a rejected first object still leaves an empty
            // list under its key.
            if (list.Count >= EnableFxCache || m_cacheRoot == null)
            {
                Destroy(go);
                return;
            }
            // Parenting under the root means destroying the root in ClearCache also destroys every
            // pooled object.
            go.transform.parent = m_cacheRoot.transform;
            go.SetActive(false);
            ci.IsInCache = true;
            ci.Duration = HoldTime;
            list.Add(ci);
        }
        /// <summary>
        /// Without forceDelete, the root object stays in the scene and only the reference and table
        /// are dropped; CreateCacheRoot must run again before pooling resumes.
        /// </summary>
        public void ClearCache(bool forceDelete)
        {
            if (EnableFxCache > 0 && forceDelete)
            {
                Destroy(m_cacheRoot);
                
            }
            m_cacheRoot = null;
            m_cachedFx.Clear();
        }
        /// <summary>
        /// Resets both counters and creates a new root object without touching any previous root.
        /// </summary>
        public void CreateCacheRoot()
        {
            if (EnableFxCache == 0)
                return;
            CacheCount = 0;
            CacheHitCount = 0;
            m_cacheRoot = new GameObject("CachedFx");
        }

        /// <summary>
        /// The duration and ownership rules match the full Play overload; forceImmediate makes the
        /// synchronous load run even when asset bundles are enabled.
        /// </summary>
        IEnumerator DoPlay(string name, Transform attachPoint, Vector3 position, Quaternion rotation, Vector3 scale, float duration, ResMgr.OnLoadFinished onLoadFinished, bool forceImmediate = false)
        {
            GameObject fx = null;

            if (ResMgr.ASSETBUNDLE_ENABLE && !forceImmediate)
            {
                bool isLoading = true;
                ResMgr.OnLoadFinished OnLoadFinished = delegate(Object obj)
                {
                    fx = obj as GameObject;
                    isLoading = false;
                };

                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, name, OnLoadFinished);

                // Polls once per frame until the async callback clears the flag, so the coroutine
                // waits as long as the load takes.
                while (isLoading)
                {
                    yield return null;
                }
            }
            else
            {
                fx = ResMgr.Instance.Load(name) as GameObject;
            }

            if (fx != null)
            {
                if (attachPoint != null)
                {
                    fx.transform.parent = attachPoint;
                    fx.transform.localPosition = position;
                    fx.transform.localRotation = rotation;
                    fx.transform.localScale = scale;
                }
                else
                {
                    fx.transform.position = position;
                    fx.transform.rotation = rotation;
                    fx.transform.localScale = scale;
                }
                if (duration > 0.0f)
                {
                    Destroy(fx, duration);
                }
                else if (onLoadFinished == null)
                {
                    Destroy(fx);
                }
            }

            if (onLoadFinished != null)
                onLoadFinished(fx);
        }
    }
}
