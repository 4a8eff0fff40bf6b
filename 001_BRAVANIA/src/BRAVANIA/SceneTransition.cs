/*
 * Drives a full scene change as a coroutine. It plays an outgoing animation, then holds while UI
 * and caches are cleared and an empty level is loaded, then loads the target level asynchronously
 * with optional resource preloading. It then plays an incoming animation and the transition object
 * destroys itself. Transition is the entry point: it creates or attaches the transition object and
 * fills its fields before Unity calls Start, which runs BaseStart and then the DoTransition
 * coroutine. Subclasses supply Process, which animates each phase frame by frame. In wait mode,
 * load progress goes to the core every 0.2 s, other players' progress is drawn on a wait panel,
 * and the incoming phase starts only after the start-scene callback sets m_isSceneStart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using BRAVANIA.Data;
using UnityEngine;
using OBBENOR;
using GameCore;
namespace BRAVANIA
{
    public abstract class SceneTransition : MonoBehaviour
    {
        /// <summary>
        /// Phase the transition is in: DoTransition moves Out, then Hold while loading, then In.
        /// Prepare reads it to decide whether to call the prepare callback.
        /// </summary>
        protected enum TransitionState
        {
            In = 0,
            Out = 1,
            Hold = 2
        }
        protected string m_sceneName = string.Empty;
        protected int m_bgIndex = 0;
        /// <summary>
        /// Callbacks are stored as object and invoked only when they are LuaFunction instances; any
        /// other value, including null, is skipped.
        /// </summary>
        protected object m_onPreLoad = null;
        protected object m_onPrepare = null;
        protected object m_onFinish = null;

        /// <summary>
        /// Gate for the incoming phase. DoTransition spins until this is true, which Transition
        /// sets at once when no wait is needed and StartScene sets otherwise.
        /// </summary>
        protected bool m_isSceneStart = false;
        protected bool m_needWait = false;
        /// <summary>
        /// Wait panel attached under the transition object in wait mode; SyncWaitStartSceneInfo
        /// ignores notifications while it is null.
        /// </summary>
        protected GameObject m_waitUI = null;
        /// <summary>
        /// Maps each player key to that player's progress bar on the wait panel; it is built by the
        /// first notification that fills any slot and only updated after that.
        /// </summary>
        protected Dictionary<ulong, GameObject> m_progressInfo = new Dictionary<ulong, GameObject>();

        protected TransitionState m_state = TransitionState.Out;

        /// <summary>
        /// Captured from the level-load enumerator so GetLoadingProgress can read scene load
        /// progress; null until the load has started.
        /// </summary>
        private AsyncOperation m_async = null;
        /// <summary>
        /// Number of preload steps expected, read from ResMgr after the preload callback has run;
        /// zero means no preloading and changes the progress weighting.
        /// </summary>
        private int m_preLoadCount = 0;
        private float m_preLoadProgress = 0;

        private const uint SyncWaitStartSceneInfoProtocolID = 1129u;

        /// <summary>
        /// Runs one frame of the current phase with the seconds since that phase began.
        /// DoTransition keeps calling it while it returns true, so returning false ends the phase.
        /// </summary>
        protected abstract bool Process(float elapsedTime);

        protected SceneTransition()
        {

        }

        // Use this for initialization
        void Start()
        {
            BaseStart();
        }

        /// <summary>
        /// Registers the start-scene callback and the protocol handler, only in wait mode, before
        /// the coroutine starts so neither event can arrive unhandled. OnDestroy undoes both under
        /// the same condition.
        /// </summary>
        public void BaseStart()
        {
            if (m_needWait)
            {
                CoreCallBack.Instance.OnStartSceneDelegate += StartScene;
                CSingletonCore.Instance().Core.AddProtocolHandlerDelegate(SyncWaitStartSceneInfoProtocolID,
                    new ProtocolHandlerDelegate(SyncWaitStartSceneInfo));
            }
            StartCoroutine(DoTransition());
        }

        void OnDestroy()
        {
            // Skips unregistering when the core no longer exists.
            if (m_needWait && CSingletonCore.Instance().Core != null)
            {
                CoreCallBack.Instance.OnStartSceneDelegate -= StartScene;
                CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate(SyncWaitStartSceneInfoProtocolID,
                    new ProtocolHandlerDelegate(SyncWaitStartSceneInfo));
            }
        }

        /// <summary>
        /// Order matters here. Hold begins only after Process ends the Out phase, and the object is
        /// marked DontDestroyOnLoad before any level load so this coroutine outlives the old scene.
        /// The In phase waits both for loading to finish and for m_isSceneStart.
        /// </summary>
        protected virtual IEnumerator DoTransition()
        {
            CameraManager.Instance.Reset();
            TimeManager.Instance.Reset();
            Client.Instance.HideWaitDlg();

            m_state = TransitionState.Out;
            Prepare();

            float time = 0.0f;
            while (Process(time))
            {
                time += Time.deltaTime;
                yield return 0;
            }

            yield return 0;

            m_state = TransitionState.Hold;

            DontDestroyOnLoad(gameObject);

            yield return 0;

            // Removes every child under UIAttach, then resets effect counters and resource caches
            // so nothing from the old scene is kept when the empty level loads.
            for (int i = Client.Instance.UIAttach.transform.childCount - 1; i >= 0; --i)
            {
                GameObject.Destroy(Client.Instance.UIAttach.transform.GetChild(i).gameObject);
            }
            AnimationPlayer.ResetFxCount();

            FxManager.Instance.ClearCache(false);

            ResMgr.Instance.ClearCachePool();
            ResMgr.Instance.UnloadUnusedAssets();

            // Loading the empty level unloads the old scene before the target level loads; this
            // object survives through DontDestroyOnLoad.
            yield return Application.LoadLevelAsync("Empty");

            yield return new WaitForSeconds(0.1f);
            // The preload callback is expected to register preloads with ResMgr, and the count
            // read right after it sizes the preload share of progress. Without a callback there is
            // no preloading.
            if (m_onPreLoad is LuaFunction)
            {
                LuaFunction f = (LuaFunction)m_onPreLoad;
                f.Call();
                m_preLoadCount = ResMgr.Instance.GetPreloadCount();
            }
            else
            {
                m_preLoadCount = 0;
            }

            if (m_needWait)
            {
                // In wait mode, reports progress to the core every 0.2 s from now until loading
                // ends.
                InvokeRepeating("SendLoadRate", 0, 0.2f);
            }
            
            // 加载关卡
            IEnumerator loadLevel = ResMgr.Instance.LoadLevelAsync(m_sceneName);
            // Forwards each step of ResMgr's load enumerator to Unity and keeps any AsyncOperation
            // it yields so progress can be sampled.
            while (loadLevel.MoveNext())
            {
                if (loadLevel.Current is AsyncOperation)
                {
                    m_async = loadLevel.Current as AsyncOperation;
                }
                yield return loadLevel.Current;
            }

            yield return 0;

            FxManager.Instance.CreateCacheRoot();
            // Preload progress is steps done over the expected count; for example, 3 of 12 steps
            // gives 0.25.
            if (m_preLoadCount > 0)
            {
                ResMgr.Instance.CreateCachePool();

                int curCount = 0;
                IEnumerator preload = ResMgr.Instance.ProcessPreload();
                while (preload.MoveNext())
                {
                    curCount++;
                    m_preLoadProgress = (float)curCount / m_preLoadCount;
                    yield return preload.Current;
                }
            }

            yield return 0;
            if (m_needWait)
            {
                // Stops the periodic reports; the call below sends a final 1.0, which
                // NotifySceneLoadRate turns into 100, and nothing is sent outside wait mode.
                CancelInvoke("SendLoadRate");
            }
            NotifySceneLoadRate(1.0f);
            // Waits here until StartScene runs; in wait mode this lasts until the core's
            // start-scene callback arrives.
            while (!m_isSceneStart)
            {
                yield return null;
            }
            m_state = TransitionState.In;
            Prepare();

            time = 0;
            while (Process(time))
            {
                time += Time.deltaTime;
                yield return 0;
            }

            yield return 0;

            // 删除场景过渡节点
            Destroy(gameObject);

            // 通知脚本
            if (m_onFinish is LuaFunction)
            {
                // Unity defers Destroy to the end of the frame, so the finish callback and the
                // toolbar call below still run after the destroy request.
                LuaFunction onFinish = (LuaFunction)m_onFinish;
                onFinish.Call();
            }
            PaymentPlugin.PaymentSDKToolBarShow();
        }

        /// <summary>
        /// Combines scene and preload progress into 0..1. For example, with preloading, scene
        /// progress 0.9 and preload 0.5 give 0.9*0.7 + 0.5*0.3 = 0.78.
        /// </summary>
        protected float GetLoadingProgress()
        {
            // 当场景还没开始加载的时候，返回0
            if (m_async == null)
            {
                return 0.0f;
            }

            // 如果不需要预加载，那么场景因素占100%
            if (m_preLoadCount == 0)
            {
                return m_async.progress;
            }
            // 否则需要预加载，场景因素占70%，其他占30%
            else
            {
                return (m_async.progress * 0.7f) + (m_preLoadProgress * 0.3f);
            }
        }

        /// <summary>
        /// Core start-scene callback; it ignores the scene and map IDs and only releases the wait
        /// in DoTransition.
        /// </summary>
        public void StartScene(ulong qwSceneID, ushort wMapID)
        {
            m_isSceneStart = true;
        }

        /// <summary>
        /// Protocol handler for other players' load state. The first notification that fills any
        /// slot builds the wait panel with names, head icons, frames and progress bars. Every
        /// notification then updates the bars for known keys.
        /// </summary>
        public void SyncWaitStartSceneInfo(uint dwProtocolID, object oProtocol1, object oProtocol2)
        {
            if (m_waitUI == null)
            {
                return;
            }
            CProtocol oPtc = (CProtocol)oProtocol1;
            PtcG2CNtf_SyncWaitStartSceneInfo oNtf = oPtc as PtcG2CNtf_SyncWaitStartSceneInfo;

            if (m_progressInfo.Count == 0)
            {
                // Counts entries whose team ID is nonzero. Two or fewer use the single-slot
                // layout; more use up to four slots per side.
                int iTeamACount = 0;
                foreach (KeyValuePair<ulong, WaitStartSceneInfo> kV in oNtf.m_oMapWaitStartSceneInfo)
                {
                    if (kV.Value.m_dwTeamID != 0)
                    {
                        iTeamACount ++;
                    }
                }

                if (iTeamACount <= 2)
                {
                    foreach (KeyValuePair<ulong, WaitStartSceneInfo> kV in oNtf.m_oMapWaitStartSceneInfo)
                    {
                        // Single-slot layout: team 101 goes to Player/A/1 and every other entry to
                        // Player/B/1.
                        string strIndex = (kV.Value.m_dwTeamID == 101) ? "Player/A/1" : "Player/B/1"; 
                        GameObject rolTemp = m_waitUI.transform.Find(strIndex).gameObject;
                        rolTemp.SetActive(true);

                        // The slot is expected to have child 0 holding the head icon (its child 0)
                        // and frame (its child 1), child 1 as the name label, and child 3 holding
                        // the progress sprite at its child 1.
                        GameObject nameLabel = rolTemp.transform.GetChild(1).gameObject;
                        Client.UIProxy.SetLabelText(nameLabel, kV.Value.m_strAccountName);

                        uint headImage = kV.Value.m_dwHeadImage;
                        string strTextureName = string.Empty;
                        // Head IDs 1001 to 1082 all use the Head003 texture. Other IDs are looked
                        // up in IconTable, and an unknown ID leaves the name empty and logs an
                        // error.
                        if (headImage >= 1001 && headImage <= 1082)
                        {
                            strTextureName = "Head003";
                        }
                        else
                        {
                            IconItem iCons = IconTable.Instance.GetIcon((int)headImage);
                            if (iCons != null)
                            {
                                strTextureName = iCons.Name;
                            }
                        }

                        if (strTextureName != string.Empty)
                        {
                            GameObject headIcon = rolTemp.transform.GetChild(0).GetChild(0).gameObject;
                            Client.UIProxy.SetTexture(headIcon, strTextureName);
                        }
                        else
                        {
                            Logger.LogError("SyncWaitStartSceneInfo Can not find head: " + headImage.ToString());
                        }

                        // A nonzero frame ID is resolved from frame config to item to icon; any
                        // missing link leaves the frame texture unchanged.
                        if (kV.Value.m_dwHeadFrame > 0)
                        {
                            CTableMgr t = CSingletonCore.Instance().Core.TableMgr;
                            HeadFrameCfg oHeadFrameCfg = t.HeadFrameItemTable.GetHeadFrameCfg(kV.Value.m_dwHeadFrame);
                            if (oHeadFrameCfg != null)
                            {
                                ItemConf oItemConf = t.BaseItemTable.GetItemConf(oHeadFrameCfg.m_dwItemID);
                                if (oItemConf != null)
                                {
                                    IconItem iCons = IconTable.Instance.GetIcon((int)oItemConf.m_dwIconID);
                                    if (iCons != null)
                                    {
                                        GameObject headframIcon = rolTemp.transform.GetChild(0).GetChild(1).gameObject;
                                        Client.UIProxy.SetTexture(headframIcon, iCons.Name);
                                    }
                                }
                            }
                        }

                        GameObject progressSprite = rolTemp.transform.GetChild(3).GetChild(1).gameObject;

                        m_progressInfo.Add(kV.Key, progressSprite);
                    }
                }
                else
                {
                    // Team 102 fills Player/A slots 1 to 4 in order and team 101 fills Player/B
                    // slots 1 to 4; other team IDs get no slot and no progress bar.
                    int leftCount = 0;
                    int rightCount = 0;
                    foreach (KeyValuePair<ulong, WaitStartSceneInfo> kV in oNtf.m_oMapWaitStartSceneInfo)
                    {
                        // A player whose side already holds 4 players gets no slot.
                        if ((kV.Value.m_dwTeamID == 102 && leftCount == 4) || (kV.Value.m_dwTeamID == 101 && rightCount == 4))
                        {
                            Logger.LogError("Team count is invalid: " + oNtf.m_oMapWaitStartSceneInfo.Count);
                            continue;
                        }

                        string strIndex = null;
                        if (kV.Value.m_dwTeamID == 102)
                        {
                            strIndex = string.Format("Player/A/{0}", leftCount + 1);
                            leftCount++;
                        }
                        else if (kV.Value.m_dwTeamID == 101)
                        {
                            strIndex = string.Format("Player/B/{0}", rightCount + 1);
                            rightCount++;
                        }
                        else
                        {
                            continue;
                        }
                            
                        GameObject rolTemp = m_waitUI.transform.Find(strIndex).gameObject;
                        rolTemp.SetActive(true);

                        GameObject nameLabel = rolTemp.transform.GetChild(1).gameObject;
                        Client.UIProxy.SetLabelText(nameLabel, kV.Value.m_strAccountName);

                        uint headImage = kV.Value.m_dwHeadImage;
                        string strTextureName = string.Empty;
                        if(headImage >= 1001 && headImage <= 1082)
                        {
                            strTextureName = "Head003";
                        }
                        else
                        {
                            IconItem iCons = IconTable.Instance.GetIcon((int)headImage);
                            if (iCons != null)
                            {
                                strTextureName = iCons.Name;
                            }
                        }

                        if (strTextureName != string.Empty)
                        {
                            GameObject headIcon = rolTemp.transform.GetChild(0).GetChild(0).gameObject;
                            Client.UIProxy.SetTexture(headIcon, strTextureName);
                        }
                        else
                        {
                            Logger.LogError("SyncWaitStartSceneInfo Can not find head: " + headImage.ToString());
                        }

                       if (kV.Value.m_dwHeadFrame > 0)
                        {
                            CTableMgr t = CSingletonCore.Instance().Core.TableMgr;
                            HeadFrameCfg oHeadFrameCfg = t.HeadFrameItemTable.GetHeadFrameCfg(kV.Value.m_dwHeadFrame);
                            if (oHeadFrameCfg != null)
                            {
                                ItemConf oItemConf = t.BaseItemTable.GetItemConf(oHeadFrameCfg.m_dwItemID);
                                if (oItemConf != null)
                                {
                                    IconItem iCons = IconTable.Instance.GetIcon((int)oItemConf.m_dwIconID);
                                    if (iCons != null)
                                    {
                                        GameObject headframIcon = rolTemp.transform.GetChild(0).GetChild(1).gameObject;
                                        Client.UIProxy.SetTexture(headframIcon, iCons.Name);
                                    }
                                }
                            }
                        }

                        GameObject progressSprite = rolTemp.transform.GetChild(3).GetChild(1).gameObject;
                        
                        m_progressInfo.Add(kV.Key, progressSprite);
                    }
                }

                // Repositions both grids so the activated slots are laid out. If no slot was
                // filled, the map stays empty and the next notification tries again.
                if (m_progressInfo.Count > 0)
                {
                    GameObject rootTeamA = m_waitUI.transform.Find("Player/A").gameObject;
                    GameObject rootTeamB = m_waitUI.transform.Find("Player/B").gameObject;

                    Client.UIProxy.GridReposition(rootTeamA);
                    Client.UIProxy.GridReposition(rootTeamB);
                }
            }

            foreach (KeyValuePair<ulong, WaitStartSceneInfo> kV in oNtf.m_oMapWaitStartSceneInfo)
            {
                GameObject progressSprite = null;
                if (!m_progressInfo.TryGetValue(kV.Key, out progressSprite))
                {
                    continue;
                }

                // The load rate arrives as a percentage, so 45 becomes a bar value of 0.45; keys
                // without a slot are skipped.
                Client.UIProxy.SetProgressValue(progressSprite, (float)kV.Value.m_dwLoadRate / 100);
            }
        }

        /// <summary>
        /// Called by name through InvokeRepeating in DoTransition.
        /// </summary>
        public void SendLoadRate()
        {
            NotifySceneLoadRate(GetLoadingProgress());
        }

        /// <summary>
        /// Converts 0..1 progress to a whole percentage for the core by truncation, so 0.789 sends
        /// 78; anything at or above 1 sends exactly 100.
        /// </summary>
        public void NotifySceneLoadRate(float progress)
        {
            if (!m_needWait)
            {
                return;
            }

            if (progress >= 1.0f)
            {
                CSingletonCore.Instance().Core.NotifySceneLoadRate(100);
            }
            else
            {
                CSingletonCore.Instance().Core.NotifySceneLoadRate((uint)(progress * 100));
            }
        }

        /// <summary>
        /// Called at the start of each animated phase. The base version calls the prepare callback
        /// only for the In phase, after the new level has loaded.
        /// </summary>
        protected virtual void Prepare()
        {
            if (m_state == TransitionState.In && m_onPrepare is LuaFunction)
            {
                LuaFunction onPrepare = (LuaFunction)m_onPrepare;
                onPrepare.Call();
            }
        }

        /// <summary>
        /// Entry point. A non-empty uiRes attaches that UI under the UI root and uses the
        /// SceneTransition subclass on it; an empty uiRes creates a bare Loading object with the
        /// no-animation subclass. Fields are set here, before Unity calls Start on the new
        /// component, so BaseStart sees them.
        /// </summary>
        public static void Transition(string sceneName, string uiRes, int bgIndex, object onPrepare, object onFinish, object onPreload, bool needWait)
        {
            SceneTransition transition = null;

            if (uiRes != string.Empty)
            {
                GameObject transitionUI = Client.UIProxy.AttachtUI(uiRes, Client.Instance.UIRoot);
                transition = transitionUI.GetComponent<SceneTransition>();
            }
            else
            {
                GameObject fastObject = new GameObject();
                fastObject.name = "Loading";
                transition = fastObject.AddComponent<SceneFastTransition>();
            }

            transition.m_sceneName = sceneName;
            transition.m_bgIndex = bgIndex;
            transition.m_onPrepare = onPrepare;
            transition.m_onFinish = onFinish;
            transition.m_onPreLoad = onPreload;

            // In wait mode the wait panel goes under the transition object and the In phase waits
            // for StartScene. Otherwise the In phase may begin at once, and the core, if present,
            // is told loading is complete.
            if (needWait)
            {
                transition.m_isSceneStart = false;
                transition.m_needWait = true;
				transition.m_waitUI = Client.UIProxy.AttachtUI("UI/Standalone/UI_Loading_Wait", transition.gameObject);
            }
            else
            {
                transition.m_isSceneStart = true;
                transition.m_needWait = false;
                transition.m_waitUI = null;
                if (CSingletonCore.Instance().Core != null)
                {
                    CSingletonCore.Instance().Core.NotifySceneLoadRate(100);
                }
            }
            PaymentPlugin.PaymentSDKToolBarHide();
        }
    }

    /// <summary>
    /// Transition with no animation: Process returns false at once, so the Out and In phases each
    /// end on their first frame.
    /// </summary>
    public class SceneFastTransition : SceneTransition
    {
        public SceneFastTransition()
        {

        }

        // Use this for initialization
        void Start()
        {
            BaseStart();
        }

        protected override bool Process(float elapsedTime)
        {
            return false;
        }
    }
}
