/*
 * Loads game assets from Unity's Resources folder, from one bundle file per asset under
 * persistentDataPath/Data, or from large category bundles, and keeps a small cache and pool around
 * them. A synchronous Load first tries the cache or a per-asset bundle when ASSETBUNDLE_ENABLE is
 * set. It then falls back to ResourcesLoadWrap, which may route through a category bundle, and
 * finally clones prefabs while returning data assets unchanged. An asynchronous load runs
 * DoLoadAsync as a coroutine on this object, looking in the inactive instance pool, then in the
 * ResObjRef cache keyed "ResType-resName", then in per-asset bundles, then in Resources, and
 * passes the result to an OnLoadFinished callback. Awake sets the static Instance and creates the
 * shared dictionaries, so it must run before any load; it also starts the timers that expire cache
 * entries and unload parked bundles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace BRAVANIA
{
    public class ResMgr : MonoBehaviour
    {
        /// <summary>
        /// Scene names for which LoadLevelAsync and LoadLevelAdditiveAsync do not open the shared
        /// Scenes bundle, even in UseAbMode.
        /// </summary>
        public string[] FilterScenes = new string[] { "Init", "Login", "Empty", "Dummy" };
        public static string FileProtocol = "file://";
        /// <summary>
        /// When false, IsUncompressAB and IsPackedAB both return false, so every per-asset bundle
        /// is read through WWW or copied into memory.
        /// </summary>
        public static bool EnableABOpt = true;
        /// <summary>
        /// Name prefixes whose per-asset bundles are opened straight from disk with
        /// AssetBundle.CreateFromFile instead of through WWW or a memory copy; a prefix matches
        /// only at the very start of the resource name.
        /// </summary>
        public static string[] UncompressAB = new string[]{
		"Audio/",
		"Char/",
		"Fx/"
	};
        public static bool EnablePackAB = false;
        /// <summary>
        /// Entry 0 is a required prefix and entry 1 a substring that must appear after position 0;
        /// names that match share one packed file, used only when EnablePackAB and EnableABOpt are
        /// both true.
        /// </summary>
        public static string[] PackedAB = new string[]{
		"Char/",
		"_anim"
	};
        /// <summary>
        /// Seconds an unused entry stays in m_ResObjList; bundle-loaded entries get MaxHoldTime
        /// instead, and subtracting 1 from float.MaxValue leaves it unchanged in float precision,
        /// so those entries leave only through ClearResObjCache or after a cache hit resets them to
        /// HoldTime.
        /// </summary>
        public static float HoldTime = 10f;
        public static float MaxHoldTime = float.MaxValue;
        /// <summary>
        /// Serves both as the interval for UpdateCachePerSecond and as the amount each call
        /// subtracts from Duration, so Duration counts seconds whatever the rate is.
        /// </summary>
        public static float UpdateRate = 1f;
        /// <summary>
        /// When true, UnloadUnusedAssets frees memory and collects garbage in the same call; when
        /// false, a coroutine waits for the unload operation before collecting.
        /// </summary>
        public static bool UnloadDirectly = true;
        /// <summary>
        /// Turns on per-asset bundle lookup in Load, DoLoadAsync, PreLoad and scene loading; when
        /// false those paths go to Resources or ResourcesLoadWrap.
        /// </summary>
        public static bool ASSETBUNDLE_ENABLE = false;
        /// <summary>
        /// Routes ResourcesLoadWrap to the category bundles in the Res folder; UseSplitMode, which
        /// InitSplitMode sets, does the same with the platform split files and is consulted only
        /// when UseAbMode is false.
        /// </summary>
        public static bool UseAbMode = false;
        public static bool UseSplitMode = false;
        /// <summary>
        /// A character asset name that sorts after this string under culture-sensitive CompareTo
        /// goes to the Char1 bundle; every other name goes to Char.
        /// </summary>
        public static string SplitCharFlag = "Q_XinWangChongYang_anim";
        /// <summary>
        /// A bundle parked in m_delABList is unloaded once this many seconds pass with no add or
        /// lookup.
        /// </summary>
        public static float ABHoldTime = 3f;
        /// <summary>
        /// Interval of UpdateDelABList and also the amount each tick subtracts; at 0 the timer is
        /// never started, so parked bundles wait for ClearDelABList.
        /// </summary>
        public static float ABUnloadRate = 0f;
        /// <summary>
        /// When false, cache keys are lowercased so names that differ only in case share one entry.
        /// </summary>
        public static bool OptPathString = true;

        public static ResMgr Instance;
        /// <summary>
        /// Keyed "ResType-resName", for example "ResType_GameObject-Char/Hero"; an entry with
        /// IsLoading true is a placeholder for a load in progress, and other DoLoadAsync calls for
        /// the same key wait on it.
        /// </summary>
        public Dictionary<string, ResObjRef> m_ResObjList;
        /// <summary>
        /// Bundles opened by PreLoad, keyed by bundle name, which stay open until UnPreLoad or
        /// OnDestroy.
        /// </summary>
        public Dictionary<string, AssetBundle> m_AssetBundleList;
        public List<string> m_preLoadList;
        /// <summary>
        /// Inactive instances made by CacheInstance, keyed the same way as m_ResObjList;
        /// LoadFormCachePool hands each one out once and then drops it.
        /// </summary>
        private Dictionary<string, GameObject> m_cacheInsts = new Dictionary<string, GameObject>();
        private GameObject m_cachePool;
        public delegate void OnLoadFinished(UnityEngine.Object obj);
        private AssetBundle m_abAudio;
        private AssetBundle m_abChar;
        private AssetBundle m_abChar1;
        private AssetBundle m_abFx;
        private AssetBundle m_abTexture;
        private string m_pathScenes;
        private AssetBundle m_splitFx;
        private string m_splitFxPath;
        private AssetBundle m_splitChar;
        private string m_splitCharPath;
        private AssetBundle m_splitChar1;
        private string m_splitCharPath1;

        /// <summary>
        /// Bundles whose asset DoLoadAsync has already taken, kept for a short time so a later load
        /// of the same key can reuse them; they are unloaded with Unload(false), so assets already
        /// taken stay alive.
        /// </summary>
        public Dictionary<string, AssetBundle> m_delABList;
        /// <summary>
        /// One countdown shared by all parked bundles; every add or lookup resets it to ABHoldTime,
        /// so no parked bundle is unloaded while loads keep arriving.
        /// </summary>
        private float m_delABTimer;

        private void Awake()
        {
            Instance = this;
            m_pathScenes = Path.Combine(this.GetResPath(), "Scenes.unity3d");
            m_ResObjList = new Dictionary<string, ResObjRef>();
            m_AssetBundleList = new Dictionary<string, AssetBundle>();
            // Starts the cache expiry timer at once and repeats it every UpdateRate seconds.
            base.InvokeRepeating("UpdateCachePerSecond", 0f, UpdateRate);
            m_delABList = new Dictionary<string, AssetBundle>();
            if (ABUnloadRate > 0f)
            {
                base.InvokeRepeating("UpdateDelABList", 0f, ABUnloadRate);
            }
            // Runs last because it overwrites UseSplitMode from the files it finds on disk.
            this.InitSplitMode();
        }

        /// <summary>
        /// Unloads the held bundles with Unload(false), which leaves assets already loaded from
        /// them in memory; the PreLoad bundles and parked bundles are released only when
        /// ASSETBUNDLE_ENABLE is set.
        /// </summary>
        private void OnDestroy()
        {
            if (ASSETBUNDLE_ENABLE)
            {
                foreach (AssetBundle ab in m_AssetBundleList.Values)
                {
                    ab.Unload(false);
                }
                m_AssetBundleList.Clear();
                this.ClearDelABList();
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
            if (m_abAudio != null)
            {
                m_abAudio.Unload(false);
                m_abAudio = null;
            }
            if (m_abChar != null)
            {
                m_abChar.Unload(false);
                m_abChar = null;
            }
            if (m_abChar1 != null)
            {
                m_abChar1.Unload(false);
                m_abChar1 = null;
            }
            if (m_abFx != null)
            {
                m_abFx.Unload(false);
                m_abFx = null;
            }
            if (m_abTexture != null)
            {
                m_abTexture.Unload(false);
                m_abTexture = null;
            }
            if (m_pathScenes != null)
            {
                m_pathScenes = null;
            }
            if (m_splitFx != null)
            {
                m_splitFx.Unload(false);
                m_splitFx = null;
            }
        }

        /// <summary>
        /// Turns split mode on only when both the Char and Fx split files exist; iPhone reads them
        /// from streamingAssetsPath and Android from persistentDataPath/Data, and on other
        /// platforms the paths stay null and split mode stays off.
        /// </summary>
        public void InitSplitMode()
        {
            UseSplitMode = false;
            if (Client.Instance.IsIphone())
            {
                m_splitFxPath = string.Format("{0}/Fx.unity3d", UnityEngine.Application.streamingAssetsPath);
                m_splitCharPath = string.Format("{0}/Char.unity3d", UnityEngine.Application.streamingAssetsPath);
                m_splitCharPath1 = string.Format("{0}/Char1.unity3d", UnityEngine.Application.streamingAssetsPath);
                UseSplitMode = File.Exists(m_splitCharPath) && File.Exists(m_splitFxPath);
            }
            else if (Client.Instance.IsAndroid())
            {
                m_splitFxPath = string.Format("{0}/Data/Fx.unity3d", UnityEngine.Application.persistentDataPath);
                m_splitCharPath = string.Format("{0}/Data/Char.unity3d", UnityEngine.Application.persistentDataPath);
                m_splitCharPath1 = string.Format("{0}/Data/Char1.unity3d", UnityEngine.Application.persistentDataPath);
                UseSplitMode = File.Exists(m_splitCharPath) && File.Exists(m_splitFxPath);
            }
        }

        /// <summary>
        /// Opens the split bundle that matches the name's first folder on first use and keeps it
        /// open; names outside Fx/ and Char/ return null, so ResourcesLoadWrap falls back to
        /// Resources.Load.
        /// </summary>
        public AssetBundle GetSplitAssetBundle(string resName)
        {
            if (resName.IndexOf("Fx/") == 0)
            {
                if (m_splitFx == null)
                {
                    m_splitFx = AssetBundle.CreateFromFile(m_splitFxPath);
                }
                return m_splitFx;
            }
            else if (resName.IndexOf("Char/") == 0)
            {
                int num = resName.LastIndexOf("/");
                string charName = resName.Substring(num + 1);
                // The text after the last slash chooses between Char1 and Char, just as in
                // GetAssetBundleByType.
                if (charName.CompareTo(SplitCharFlag) > 0)
                {
                    if (m_splitChar1 == null)
                    {
                        m_splitChar1 = AssetBundle.CreateFromFile(m_splitCharPath1);
                    }
                    return m_splitChar1;
                }
                if (m_splitChar == null)
                {
                    m_splitChar = AssetBundle.CreateFromFile(m_splitCharPath);
                }
                return m_splitChar;
            }
            return null;
        }

        /// <summary>
        /// Maps a resource path's first folder to one of the category bundles in the Res folder,
        /// each opened on first use and reused afterwards; for example, "Fx/Hit" opens
        /// Res/Fx.unity3d once and returns it on every later call.
        /// </summary>
        public AssetBundle GetAssetBundleByType(string resName)
        {
            // Names with no slash, and names under UI/, Tables/ and Lua/, return null, so
            // ResourcesLoadWrap always loads them from Resources.
            if (resName.IndexOf("/") < 0)
            {
                return null;
            }
            if (resName.IndexOf("UI/") == 0 || resName.IndexOf("Tables/") == 0 || resName.IndexOf("Lua/") == 0)
            {
                return null;
            }
            if (resName.IndexOf("Audio/") == 0)
            {
                if (m_abAudio == null)
                {
                    string path = Path.Combine(this.GetResPath(), "Audio.unity3d");
                    m_abAudio = AssetBundle.CreateFromFile(path);
                }
                return m_abAudio;
            }
            else if (resName.IndexOf("Char/") == 0)
            {
                // For "Char/Role/Name" this takes "Name", which is then compared with
                // SplitCharFlag.
                int num = resName.LastIndexOf("/");
                string text = resName.Substring(num + 1);
                bool flag = false;
                if (text.CompareTo(SplitCharFlag) > 0)
                {
                    flag = true;
                }
                if (flag)
                {
                    if (m_abChar1 == null)
                    {
                        string path2 = Path.Combine(this.GetResPath(), "Char1.unity3d");
                        m_abChar1 = AssetBundle.CreateFromFile(path2);
                    }
                    return m_abChar1;
                }
                if (m_abChar == null)
                {
                    string path3 = Path.Combine(this.GetResPath(), "Char.unity3d");
                    m_abChar = AssetBundle.CreateFromFile(path3);
                }
                return m_abChar;
            }
            else if (resName.IndexOf("Fx/") == 0)
            {
                if (m_abFx == null)
                {
                    string path4 = Path.Combine(this.GetResPath(), "Fx.unity3d");
                    m_abFx = AssetBundle.CreateFromFile(path4);
                }
                return m_abFx;
            }
            else
            {
                if (resName.IndexOf("Texture/") == 0)
                {
                    if (m_abTexture == null)
                    {
                        string path5 = Path.Combine(this.GetResPath(), "Texture.unity3d");
                        m_abTexture = AssetBundle.CreateFromFile(path5);
                    }
                    return m_abTexture;
                }
                return null;
            }
        }

        /// <summary>
        /// Inside a bundle, the asset is looked up by the text after the last slash, so
        /// "Audio/Bgm/Town" loads "Town" with the type from GetType. A null result from a matched
        /// bundle is returned as it is, with no retry in Resources; only paths that match no bundle
        /// go to Resources.Load with the full path.
        /// </summary>
        public UnityEngine.Object ResourcesLoadWrap(string resName, ResType kType)
        {
            Type type = this.GetType(kType);
            if (UseAbMode)
            {
                AssetBundle assetBundleByType = this.GetAssetBundleByType(resName);
                if (assetBundleByType != null)
                {
                    return assetBundleByType.Load(resName.Substring(resName.LastIndexOf("/") + 1), type);
                }
            }
            else if (UseSplitMode)
            {
                AssetBundle splitAssetBundle = this.GetSplitAssetBundle(resName);
                if (splitAssetBundle != null)
                {
                    return splitAssetBundle.Load(resName.Substring(resName.LastIndexOf("/") + 1), type);
                }
            }
            return Resources.Load(resName, type);
        }

        /// <summary>
        /// Uses the same routing as ResourcesLoadWrap but returns the pending operation;
        /// DoLoadAsync checks whether it is a ResourceRequest or an AssetBundleRequest to read the
        /// asset.
        /// </summary>
        public AsyncOperation ResourcesLoadAsyncWrap(string resName, ResType kType)
        {
            Type type = this.GetType(kType);
            if (UseAbMode)
            {
                AssetBundle assetBundleByType = this.GetAssetBundleByType(resName);
                if (assetBundleByType != null)
                {
                    return assetBundleByType.LoadAsync(resName.Substring(resName.LastIndexOf("/") + 1), type);
                }
            }
            else if (UseSplitMode)
            {
                AssetBundle splitAssetBundle = this.GetSplitAssetBundle(resName);
                if (splitAssetBundle != null)
                {
                    return splitAssetBundle.LoadAsync(resName.Substring(resName.LastIndexOf("/") + 1), type);
                }
            }
            return Resources.LoadAsync(resName, type);
        }

        public bool IsReady()
        {
            return true;
        }

        /// <summary>
        /// Clears finished cache entries (only when bundles are enabled) and unloads the parked
        /// bundles before the engine unload, so the assets they referenced can be freed in the same
        /// pass.
        /// </summary>
        public void UnloadUnusedAssets()
        {
            if (ASSETBUNDLE_ENABLE)
            {
                this.ClearResObjCache();
            }
            this.ClearDelABList();
            if (UnloadDirectly)
            {
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
                return;
            }
            base.StartCoroutine(this.DoUnloadUnusedAssets());
        }

        private IEnumerator DoUnloadUnusedAssets()
        {
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();
            yield break;
        }

        /// <summary>
        /// Entries still loading are kept, because their running DoLoadAsync will call CacheResObj
        /// on them and waiting coroutines poll their IsLoading. Finished entries are dropped and
        /// their ResObj cleared. The dictionary is rebuilt afterwards because it cannot be changed
        /// while it is being enumerated.
        /// </summary>
        public void ClearResObjCache()
        {
            List<KeyValuePair<string, ResObjRef>> loading = new List<KeyValuePair<string, ResObjRef>>();
            foreach (KeyValuePair<string, ResObjRef> keyValuePair in m_ResObjList)
            {
                if (keyValuePair.Value.IsLoading)
                {
                    loading.Add(keyValuePair);
                }
                else
                {
                    keyValuePair.Value.ResObj = null;
                }
            }
            m_ResObjList.Clear();
            foreach (KeyValuePair<string, ResObjRef> keyValuePair in loading)
            {
                m_ResObjList.Add(keyValuePair.Key, keyValuePair.Value);
            }
        }

        public void ClearDelABList()
        {
            foreach (AssetBundle assetBundle in m_delABList.Values)
            {
                assetBundle.Unload(false);
            }
            m_delABList.Clear();
        }

        /// <summary>
        /// Each tick subtracts ABUnloadRate; once the shared countdown reaches zero, one bundle is
        /// unloaded per tick, the first in enumeration order, and the timer stays at zero. With
        /// ABHoldTime 3 and a rate of 1, the first unload comes on the third tick after the last
        /// add or lookup, then one more each second.
        /// </summary>
        public void UpdateDelABList()
        {
            this.m_delABTimer -= ABUnloadRate;
            if (this.m_delABTimer <= 0f)
            {
                this.m_delABTimer = 0f;
                string delKey = string.Empty;
                using (Dictionary<string, AssetBundle>.Enumerator enumerator = m_delABList.GetEnumerator())
                {
                    if (enumerator.MoveNext())
                    {
                        KeyValuePair<string, AssetBundle> keyValuePair = enumerator.Current;
                        delKey = keyValuePair.Key;
                        keyValuePair.Value.Unload(false);
                    }
                }
                // The key is removed only after the enumerator is disposed, because a Dictionary
                // cannot be modified while it is being enumerated.
                if (delKey != string.Empty)
                {
                    m_delABList.Remove(delKey);
                }
            }
        }

        /// <summary>
        /// A key that is already parked is logged and the new bundle is not added; otherwise the
        /// countdown restarts, which also delays every other parked bundle.
        /// </summary>
        public void AddToDelABList(string key, AssetBundle ab)
        {
            if (m_delABList.ContainsKey(key))
            {
                Logger.LogError(string.Format("DelABList contained key {0}", key));
                return;
            }
            m_delABTimer = ABHoldTime;
            this.m_delABList.Add(key, ab);
        }

        /// <summary>
        /// Takes a parked bundle back out so the caller owns it again; the countdown is reset even
        /// when the key is not found.
        /// </summary>
        public AssetBundle LoadFromDelABList(string key)
        {
            m_delABTimer = ABHoldTime;
            AssetBundle result;
            if (m_delABList.TryGetValue(key, out result))
            {
                m_delABList.Remove(key);
                return result;
            }
            return null;
        }

        public UnityEngine.Object Load(string resName)
        {
            return Load(ResType.ResType_GameObject, resName);
        }

        public void LoadAsync(string resName, ResMgr.OnLoadFinished loadFinished)
        {
            LoadAsync(ResType.ResType_GameObject, resName, loadFinished);
        }
        
        /// <summary>
        /// With bundles enabled, the cached asset or a freshly read per-asset bundle is tried
        /// first; a null there falls through to ResourcesLoadWrap. DoInstantiate then clones prefab
        /// types and returns data types unchanged.
        /// </summary>
        public UnityEngine.Object Load(ResType kType, string resName)
        {
            UnityEngine.Object obj = null;
            if (ASSETBUNDLE_ENABLE)
            {
                obj = LoadFromCacheOrBundle(kType, resName);
            }
            if (obj == null)
            {
                obj = ResourcesLoadWrap(resName, kType);
            }
            return DoInstantiate(kType, obj);
        }

        /// <summary>
        /// Builds the key exactly as DoLoadAsync does for ResType_GameObject, so a later LoadAsync
        /// of the same name takes the pooled instance. Returns early if that key is already pooled.
        /// Only an asset obtained through ResourcesLoadWrap is instantiated and pooled, and the
        /// pool object from CreateCachePool must exist at that point.
        /// </summary>
        public void CacheInstance(string resName)
        {
            string text = string.Format("{0}-{1}", ResType.ResType_GameObject, resName);
            if (!OptPathString)
            {
                text = text.ToLower();
            }
            if (m_cacheInsts.ContainsKey(text))
            {
                return;
            }
            UnityEngine.Object obj = null;
            if (ASSETBUNDLE_ENABLE)
            {
                obj = LoadFromCacheOrBundle(ResType.ResType_GameObject, resName);
            }
            if (obj == null)
            {
                obj = ResourcesLoadWrap(resName, ResType.ResType_GameObject);
                if (obj != null)
                {
                    GameObject gameObject = DoInstantiate(ResType.ResType_GameObject, obj) as GameObject;
                    gameObject.transform.parent = m_cachePool.transform;
                    gameObject.SetActive(false);
                    m_cacheInsts.Add(text, gameObject);
                }
            }
        }

        /// <summary>
        /// Null and empty names are logged and dropped, and the callback is not called for them.
        /// Because StartCoroutine runs the coroutine until its first yield, a pooled or already
        /// cached result can reach the callback before this method returns.
        /// </summary>
        public void LoadAsync(ResType kType, string resName, ResMgr.OnLoadFinished loadFinished)
        {
            if (resName == null)
            {
                Logger.LogError("NULL resName is invalid.");
                return;
            }
            if (resName == string.Empty)
            {
                Logger.LogError("Empty resName is invalid.");
                return;
            }
            base.StartCoroutine(DoLoadAsync(kType, resName, loadFinished));
        }

        public GameObject LoadUI(string resName)
        {
            return Load(ResType.ResType_UI, resName) as GameObject;
        }

        public void LoadUIAsync(string resName, ResMgr.OnLoadFinished loadFinished)
        {
            if (resName == null)
            {
                Logger.LogError("NULL resName is invalid.");
                return;
            }
            if (resName == string.Empty)
            {
                Logger.LogError("Empty resName is invalid.");
                return;
            }
            base.StartCoroutine(DoLoadAsync(ResType.ResType_UI, resName, loadFinished));
        }

        /// <summary>
        /// Adds the "Texture/" prefix, so in UseAbMode the name resolves to the Texture category
        /// bundle.
        /// </summary>
        public UnityEngine.Texture LoadTexture(string resName)
        {
            return Load(ResType.ResType_Texture, string.Format("Texture/{0}", resName)) as UnityEngine.Texture;
        }

        public void LoadTextureAsync(string resName, ResMgr.OnLoadFinished onLoadFinished)
        {
            LoadAsync(ResType.ResType_Texture, string.Format("Texture/{0}", resName), onLoadFinished);
        }

        /// <summary>
        /// Lua assets are TextAssets and are not cloned, so this returns the bytes of the loaded
        /// asset itself.
        /// </summary>
        public byte[] LoadLua(string resName)
        {
            TextAsset textAsset = Load(ResType.ResType_Lua, resName) as TextAsset;
            return textAsset.bytes;
        }

        /// <summary>
        /// Does nothing unless bundles are enabled, and in that case the Lua callback is not called
        /// either.
        /// </summary>
        public void PreLoad(string bundleName, object luaFunction = null)
        {
            if (ASSETBUNDLE_ENABLE)
            {
                base.StartCoroutine(DoPreLoad(bundleName, luaFunction));
            }
        }

        public void UnPreLoad(string bundleName)
        {
            if (ASSETBUNDLE_ENABLE && m_AssetBundleList.ContainsKey(bundleName))
            {
                AssetBundle assetBundle = m_AssetBundleList[bundleName];
                assetBundle.Unload(false);
                m_AssetBundleList.Remove(bundleName);
            }
        }

        /// <summary>
        /// Keeps a reference to the caller's list rather than a copy; ProcessPreload empties that
        /// same list when it finishes.
        /// </summary>
        public void PreparePreload(List<string> resList)
        {
            m_preLoadList = resList;
        }

        public int GetPreloadCount()
        {
            if (m_preLoadList == null)
            {
                return 0;
            }
            return m_preLoadList.Count;
        }

        /// <summary>
        /// Caches one instance per frame so a long list does not stall a single frame. The list is
        /// cleared only after the loop ends, so GetPreloadCount reports the full count until then.
        /// </summary>
        public IEnumerator ProcessPreload()
        {
            if (m_preLoadList == null || m_preLoadList.Count == 0)
            {
                yield break;
            }
            for (int index = 0; index < m_preLoadList.Count; index++)
            {
                CacheInstance(m_preLoadList[index]);
                yield return null;
            }
            m_preLoadList.Clear();
            yield break;
        }

        /// <summary>
        /// Forgets the pooled instances and the pool object; CreateCachePool must be called again
        /// before CacheInstance.
        /// </summary>
        public void ClearCachePool()
        {
            m_cacheInsts.Clear();
            m_cachePool = null;
        }

        public void CreateCachePool()
        {
            m_cachePool = new GameObject("Pool");
        }

        /// <summary>
        /// Detaches the instance from the pool, activates it and removes it from m_cacheInsts, so
        /// each cached instance is handed out at most once; a miss returns null.
        /// </summary>
        public GameObject LoadFormCachePool(string key)
        {
            GameObject gameObject = null;
            bool flag = m_cacheInsts.TryGetValue(key, out gameObject);
            if (flag)
            {
                gameObject.transform.parent = null;
                gameObject.SetActive(true);
                m_cacheInsts.Remove(key);
                return gameObject;
            }
            return null;
        }

        /// <summary>
        /// If a scene bundle exists in Data, it is loaded through WWW, kept open while the scene
        /// loads, then unloaded with Unload(false). Otherwise, in UseAbMode the shared Scenes
        /// bundle is opened for the load unless the scene is in FilterScenes. With bundles
        /// disabled, the scene loads directly from the build.
        /// </summary>
        public IEnumerator LoadLevelAsync(string resName)
        {
            if (ASSETBUNDLE_ENABLE)
            {
                string path = GetBundlePath(string.Format("Scenes/{0}", resName));
                if (!File.Exists(path))
                {
                    AssetBundle abScenes = null;
                    if (UseAbMode && Array.IndexOf(FilterScenes, resName) < 0)
                    {
                        abScenes = AssetBundle.CreateFromFile(m_pathScenes);
                    }
                    yield return Application.LoadLevelAsync(resName);
                    if (abScenes != null)
                    {
                        abScenes.Unload(false);
                        abScenes = null;
                    }
                }
                else
                {
                    string url = string.Format("file://{0}", path);
                    WWW www = new WWW(url);
                    yield return www;
                    AssetBundle sceneBundle = www.assetBundle;
                    www.Dispose();
                    www = null;
                    yield return Application.LoadLevelAsync(resName);
                    if (sceneBundle != null)
                    {
                        sceneBundle.Unload(false);
                        sceneBundle = null;
                    }
                }
            }
            else
            {
                yield return Application.LoadLevelAsync(resName);
            }
        }

        /// <summary>
        /// Starts the coroutine on this object so callers do not need to run it themselves.
        /// </summary>
        public void StartLoadLevelAdditive(string resName)
        {
            base.StartCoroutine(LoadLevelAdditiveAsync(resName));
        }

        /// <summary>
        /// Follows the same bundle choice as LoadLevelAsync but adds the scene to the ones already
        /// loaded.
        /// </summary>
        public IEnumerator LoadLevelAdditiveAsync(string resName)
        {
            if (ASSETBUNDLE_ENABLE)
            {
                string path = GetBundlePath(string.Format("Scenes/{0}", resName));
                if (!File.Exists(path))
                {
                    AssetBundle abScenes = null;
                    if (UseAbMode && Array.IndexOf(FilterScenes, resName) < 0)
                    {
                        abScenes = AssetBundle.CreateFromFile(m_pathScenes);
                    }
                    yield return Application.LoadLevelAdditiveAsync(resName);
                    if (abScenes != null)
                    {
                        abScenes.Unload(false);
                        abScenes = null;
                    }
                }
                else
                {
                    string url = string.Format("file://{0}", path);
                    WWW www = new WWW(url);
                    yield return www;
                    AssetBundle sceneBundle = www.assetBundle;
                    www.Dispose();
                    www = null;
                    yield return Application.LoadLevelAdditiveAsync(resName);
                    if (sceneBundle != null)
                    {
                        sceneBundle.Unload(false);
                        sceneBundle = null;
                    }
                }
            }
            else
            {
                yield return Application.LoadLevelAdditiveAsync(resName);
            }
        }

        /// <summary>
        /// Returns the full path of the downloaded local.xml when it exists, and the bare name
        /// "local" otherwise.
        /// </summary>
        public string GetLocalFilePath()
        {
            string path = string.Format("{0}/Data/local.xml", Application.persistentDataPath);
            if (!File.Exists(path))
            {
                path = "local";
            }
            return path;
        }

        /// <summary>
        /// Entries that are still loading do not age; every other entry loses UpdateRate per call
        /// and is removed once it reaches zero or below. With HoldTime 10 and a rate of 1, an
        /// untouched entry is removed on the tenth call, and a cache hit in between resets it to
        /// HoldTime. Keys are collected first so the dictionary is not modified during enumeration.
        /// </summary>
        private void UpdateCachePerSecond()
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, ResObjRef> keyValuePair in m_ResObjList)
            {
                if (!keyValuePair.Value.IsLoading)
                {
                    keyValuePair.Value.Duration -= UpdateRate;
                    if (keyValuePair.Value.Duration <= 0f)
                    {
                        keyValuePair.Value.ResObj = null;
                        list.Add(keyValuePair.Key);
                    }
                }
            }
            if (list.Count > 0)
            {
                foreach (string key in list)
                {
                    m_ResObjList.Remove(key);
                }
            }
        }

        /// <summary>
        /// The suffix is appended with no separator, so ("Tables/Item", ".bytes") gives
        /// persistentDataPath/Data/Tables/Item.bytes.
        /// </summary>
        public string GetTablePath(string subPath, string suffix = null)
        {
            if (string.IsNullOrEmpty(suffix))
            {
                return string.Format("{0}/Data/{1}", UnityEngine.Application.persistentDataPath, subPath);
            }
            return string.Format("{0}/Data/{1}{2}", UnityEngine.Application.persistentDataPath, subPath, suffix);
        }

        public string GetDataPath()
        {
            return string.Format("{0}/Data", UnityEngine.Application.persistentDataPath);
        }

        public string GetResPath()
        {
            return string.Format("{0}/Res", UnityEngine.Application.persistentDataPath);
        }

        /// <summary>
        /// A packed name uses the shared packed file only if that file exists; in every other case
        /// the per-asset path is returned whether or not it exists, so callers must check
        /// File.Exists.
        /// </summary>
        private string GetBundlePath(string bundleName)
        {
            if (IsPackedAB(bundleName))
            {
                string packedABName = GetPackedABName(bundleName);
                string text = string.Format("{0}/Data/{1}.unity3d", UnityEngine.Application.persistentDataPath, packedABName);
                if (File.Exists(text))
                {
                    return text;
                }
            }
            string text2 = string.Format("{0}/Data/{1}.unity3d", UnityEngine.Application.persistentDataPath, bundleName);
            return text2;
        }

        /// <summary>
        /// Returns string.Empty when the bundle file is missing, which DoLoadAsync uses to skip
        /// bundles and fall back to Resources.
        /// </summary>
        private string GetBundlePathForWWW(string bundleName)
        {
            string bundlePath = GetBundlePath(bundleName);
            if (!File.Exists(bundlePath))
            {
                return string.Empty;
            }
            return string.Format("{0}{1}", FileProtocol, bundlePath);
        }
        
        /// <summary>
        /// ResType values not listed in the switch give null.
        /// </summary>
        private Type GetType(ResType kType)
        {
            Type result = null;
            switch (kType)
            {
                case ResType.ResType_Lua:
                case ResType.ResType_Table:
                    result = typeof(TextAsset);
                    break;
                case ResType.ResType_Audio:
                    result = typeof(AudioClip);
                    break;
                case ResType.ResType_Texture:
                    result = typeof(UnityEngine.Texture);
                    break;
                case ResType.ResType_UI:
                case ResType.ResType_GameObject:
                case ResType.ResType_Atlas:
                    result = typeof(GameObject);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Null passes through unchanged. Text, audio, atlas and texture assets are returned
        /// shared, while UI and GameObject prefabs are cloned, so callers get their own copy and
        /// the cached prefab stays as it was loaded.
        /// </summary>
        private UnityEngine.Object DoInstantiate(ResType kType, UnityEngine.Object obj)
        {
            if (obj == null)
            {
                return null;
            }
            if (kType == ResType.ResType_Lua || kType == ResType.ResType_Table || kType == ResType.ResType_Audio || kType == ResType.ResType_Atlas || kType == ResType.ResType_Texture)
            {
                return obj;
            }
            return UnityEngine.Object.Instantiate(obj);
        }
        
        /// <summary>
        /// A bundle that is already preloaded is not loaded again. The Lua callback is called after
        /// both success and failure, so it cannot tell which happened, and the argument must be a
        /// LuaInterface.LuaFunction for the cast to work.
        /// </summary>
        private IEnumerator DoPreLoad(string bundleName, object luaFunction)
        {
            if (!m_AssetBundleList.ContainsKey(bundleName))
            {
                string bundlePath = GetBundlePathForWWW(bundleName);
                WWW www = new WWW(bundlePath);
                yield return www;
                if (www.assetBundle != null)
                {
                    m_AssetBundleList.Add(bundleName, www.assetBundle);
                    www.Dispose();
                    www = null;
                }
                else
                {
                    Logger.LogError(string.Format("Load Asset Bundle {0} failed.", bundleName));
                }
            }
            if (luaFunction != null)
            {
                LuaInterface.LuaFunction luaFunction2 = (LuaInterface.LuaFunction)luaFunction;
                luaFunction2.Call();
            }
            yield break;
        }

        /// <summary>
        /// Registers a loading placeholder with HoldTime; a duplicate key is logged and left
        /// untouched, so the existing entry keeps its state.
        /// </summary>
        private void AddResObj(string key)
        {
            if (m_ResObjList.ContainsKey(key))
            {
                Logger.LogError(string.Format("Key has been exist: {0}", key));
                return;
            }
            ResObjRef resObjRef = new ResObjRef();
            resObjRef.ResObj = null;
            resObjRef.IsLoading = true;
            resObjRef.Duration = HoldTime;
            m_ResObjList.Add(key, resObjRef);
        }

        /// <summary>
        /// Completes a placeholder made by AddResObj; it does nothing when the key is absent.
        /// </summary>
        private void CacheResObj(string key, UnityEngine.Object resObj, float holdDuration)
        {
            ResObjRef resObjRef;
            bool flag = m_ResObjList.TryGetValue(key, out resObjRef);
            if (flag)
            {
                resObjRef.ResObj = resObj;
                resObjRef.IsLoading = false;
                resObjRef.Duration = holdDuration;
            }
        }

        /// <summary>
        /// A hit resets Duration to HoldTime, including entries that were cached with MaxHoldTime.
        /// </summary>
        private ResObjRef LoadFromCache(string key)
        {
            ResObjRef resObjRef;
            bool flag = m_ResObjList.TryGetValue(key, out resObjRef);
            if (flag)
            {
                resObjRef.Duration = HoldTime;
                return resObjRef;
            }
            return null;
        }

        /// <summary>
        /// A cached entry is returned even if it is still loading, in which case its ResObj is null
        /// and Load falls back to Resources. A fresh bundle load is cached with MaxHoldTime, while
        /// a miss with no bundle file caches nothing.
        /// </summary>
        private UnityEngine.Object LoadFromCacheOrBundle(ResType kType, string resName)
        {
            string text = string.Format("{0}-{1}", kType, resName);
            if (!OptPathString)
            {
                text = text.ToLower();
            }
            ResObjRef resObjRef = LoadFromCache(text);
            if (resObjRef == null)
            {
                UnityEngine.Object obj = LoadFromBundleImmediate(resName, kType);
                if (obj != null)
                {
                    AddResObj(text);
                    CacheResObj(text, obj, MaxHoldTime);
                }
                return obj;
            }
            return resObjRef.ResObj;
        }
        
        private IEnumerator DoLoadAsync(ResType kType, string resName, ResMgr.OnLoadFinished onLoadFinished)
        {
            UnityEngine.Object resObj = null;
            string key = string.Format("{0}-{1}", kType, resName);
            if (!OptPathString)
            {
                key = key.ToLower();
            }
            // The pool is checked first; its keys must be built exactly like this one to match
            // CacheInstance.
            GameObject cachedGO = LoadFormCachePool(key);
            if (cachedGO != null)
            {
                if (onLoadFinished != null)
                {
                    onLoadFinished(cachedGO);
                }
                yield break;
            }
            ResObjRef resObjRef = LoadFromCache(key);
            if (ASSETBUNDLE_ENABLE)
            {
                if (resObjRef == null)
                {
                    // Bundles are tried only when a per-asset file exists; otherwise both
                    // resObjRef and resObj stay null and the Resources branch below runs.
                    string bundlePath = GetBundlePathForWWW(resName);
                    if (bundlePath != string.Empty)
                    {
                        // The placeholder is registered before the first yield so concurrent loads
                        // of the same key wait for this load instead of opening the bundle again.
                        AddResObj(key);
                        AssetBundle bundle = null;
                        bundle = LoadFromDelABList(key);
                        if (bundle == null)
                        {
                            // Bundles whose names do not match UncompressAB are streamed through
                            // WWW; listed prefixes are opened directly from the file path, taken
                            // by stripping FileProtocol from the URL.
                            if (!EnableABOpt || !IsUncompressAB(resName))
                            {
                                WWW www = new WWW(bundlePath);
                                yield return www;
                                bundle = www.assetBundle;
                                www.Dispose();
                                www = null;
                            }
                            else
                            {
                                bundle = AssetBundle.CreateFromFile(bundlePath.Substring(FileProtocol.Length));
                            }
                        }
                        if (bundle == null)
                        {
                            Logger.LogError(string.Format("Load bundle failed. {0}", resName));
                            // The placeholder is completed with a null asset, so later requests
                            // for this key get null from the cache until the entry expires.
                            CacheResObj(key, null, HoldTime);
                            if (onLoadFinished != null)
                            {
                                onLoadFinished(null);
                            }
                            yield break;
                        }
                        // Only the last path segment names the asset inside the bundle, so
                        // "Fx/Skill/Boom" becomes "Boom"; a name ending in a slash is used as it
                        // is.
                        int index = resName.LastIndexOf("/");
                        if (index >= 0 && index < resName.Length - 1)
                        {
                            resName = resName.Substring(index + 1);
                        }
                        AssetBundleRequest request = bundle.LoadAsync(resName, GetType(kType));
                        yield return request;
                        resObj = request.asset;
                        if (resObj == null)
                        {
                            Logger.LogError(string.Format("Load bundle main asset failed. {0}", resName));
                        }
                        CacheResObj(key, resObj, MaxHoldTime);
                        // The bundle is parked rather than unloaded, so a later load of the same
                        // key, after its cache entry is gone, can reuse it.
                        AddToDelABList(key, bundle);
                    }
                }
                else
                {
                    // Another coroutine is loading this key, so this one waits a frame at a time
                    // until that load finishes.
                    while (resObjRef.IsLoading)
                    {
                        yield return null;
                    }
                    resObj = resObjRef.ResObj;
                }
            }
            // Runs when nothing was found in the pool, in the cache or in a bundle.
            if (resObjRef == null && resObj == null)
            {
                AddResObj(key);
                AsyncOperation request = ResourcesLoadAsyncWrap(resName, kType);
                yield return request;
                if (request is ResourceRequest)
                {
                    ResourceRequest rr = request as ResourceRequest;
                    resObj = rr.asset;
                }
                else if (request is AssetBundleRequest)
                {
                    AssetBundleRequest ar = request as AssetBundleRequest;
                    resObj = ar.asset;
                }
                // Failed loads are not logged on Android.
                if (resObj == null && Application.platform != RuntimePlatform.Android)
                {
                    Logger.LogError(string.Format("Load resources async failed. {0}", resName));
                }
                // Stored with HoldTime, so assets from Resources expire after HoldTime unused
                // seconds, unlike assets from bundles.
                CacheResObj(key, resObj, HoldTime);
            }
            else if (!ASSETBUNDLE_ENABLE && resObjRef != null)
            {
                while (resObjRef.IsLoading)
                {
                    yield return null;
                }
                resObj = resObjRef.ResObj;
            }
            // Prefabs are cloned for each request, even when they come from the cache; data assets
            // are passed on shared.
            UnityEngine.Object image = DoInstantiate(kType, resObj);
            if (onLoadFinished != null)
            {
                onLoadFinished(image);
            }
            yield break;
        }
        
        /// <summary>
        /// Reads one asset synchronously and unloads its bundle at once with Unload(false), keeping
        /// the asset. Bundles not listed in UncompressAB are read into memory and their mainAsset
        /// is taken; listed ones are opened from file and loaded by last path segment and type. A
        /// missing file returns null without a log entry.
        /// </summary>
        private UnityEngine.Object LoadFromBundleImmediate(string resName, ResType kType)
        {
            bool flag = IsUncompressAB(resName);
            UnityEngine.Object result;
            if (!flag)
            {
                string bundlePath = GetBundlePath(resName);
                if (!File.Exists(bundlePath))
                {
                    result = null;
                }
                else
                {
                    byte[] array = File.ReadAllBytes(bundlePath);
                    AssetBundle assetBundle = AssetBundle.CreateFromMemoryImmediate(array);
                    if (assetBundle == null)
                    {
                        Logger.LogError(string.Format("Create bundle failed. {0}", resName));
                        result = null;
                    }
                    else
                    {
                        UnityEngine.Object @object = assetBundle.mainAsset;
                        if (@object == null)
                        {
                            Logger.LogError(string.Format("Load bundle main asset failed. {0}", resName));
                        }
                        assetBundle.Unload(false);
                        assetBundle = null;
                        result = @object;
                    }
                }
            }
            else
            {
                string bundlePath2 = GetBundlePath(resName);
                if (!File.Exists(bundlePath2))
                {
                    result = null;
                }
                else
                {
                    AssetBundle assetBundle2 = AssetBundle.CreateFromFile(bundlePath2);
                    if (assetBundle2 == null)
                    {
                        Logger.LogError(string.Format("Create uncompressed bundle failed. {0}", resName));
                        result = null;
                    }
                    else
                    {
                        Type type = GetType(kType);
                        UnityEngine.Object object2 = assetBundle2.Load(resName.Substring(resName.LastIndexOf("/") + 1), type);
                        if (object2 == null)
                        {
                            Logger.LogError(string.Format("Load bundle main asset failed. {0}", resName));
                        }
                        assetBundle2.Unload(false);
                        assetBundle2 = null;
                        result = object2;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Matches prefixes only, so "Fx/Boom" is true while "UI/Fx/Boom" is false.
        /// </summary>
        private bool IsUncompressAB(string resName)
        {
            if (!EnableABOpt)
            {
                return false;
            }
            int i = 0;
            int num = UncompressAB.Length;
            while (i < num)
            {
                if (resName.IndexOf(UncompressAB[i]) == 0)
                {
                    return true;
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// "Char/Hero_anim/Run" matches; "Char/Hero" does not, because it lacks the second marker.
        /// </summary>
        private bool IsPackedAB(string resName)
        {
            if (!(EnableABOpt && EnablePackAB))
            {
                return false;
            }
            if (resName.IndexOf(PackedAB[0]) == 0 && resName.IndexOf(PackedAB[1]) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cuts the name just after the marker: "Char/Hero_anim/Run" has "_anim" at index 9, and 9
        /// + 5 gives "Char/Hero_anim", so all of that character's entries share one file.
        /// </summary>
        private string GetPackedABName(string resName)
        {
            return resName.Substring(0, resName.IndexOf(PackedAB[1]) + PackedAB[1].Length);
        }
    }
}
