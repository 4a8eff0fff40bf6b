/*
 * Boots and runs the game client as a persistent Unity component: Awake wires the UI roots, and
 * Start launches a coroutine that adds the manager components, restores saved settings, unpacks
 * assets on first run and then runs an auto-patch. The patch callback either finishes startup by
 * creating the Lua script manager, or completes a pending login. Update does nothing beyond
 * download ticking until that point. Login may run the patch again and rebuild the core through
 * StartCore, which also builds the table manager. The rest are helpers called from Lua for
 * dialogs, network status, preferences and video.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GameCore;
using LuaInterface;
using OBBENOR;
using BRAVANIA.UI;
using BRAVANIA.Data;

namespace BRAVANIA {
	public class Client : MonoBehaviour {
		public static Client Instance;

		public static readonly string Version = "2.1.0";
		public static string AppVersion = "2.1.0";
		public static string ResVersion = "000000";

		/// <summary>
		/// Measured in minutes. Login multiplies it by 60 and compares the result with seconds
		/// elapsed since the last patch.
		/// </summary>
		public static float AutoUpdateInterval = 5.0f; // minute
		public static readonly int AnimationFrame = 30;
		public static bool TableOpt = true;
		public static bool IsYueyu = true;
		public static bool IsTencent = false;
		public static bool IsXiaomi = false;

		/// <summary>
		/// Assigned in Awake from a component added by name and cast with as, so it is null if that
		/// component does not implement IUIProxy.
		/// </summary>
		public static IUIProxy UIProxy;

		public GameObject UIRoot;
		public GameObject UIAttach;
		public GameObject UIHUD;
		public Camera UICamera;

		/// <summary>
		/// Day stamp built as Year*372 + Month*31 + Day, saved once under "RegistDate" and reused
		/// on later runs.
		/// </summary>
		public int FirstDate;
		
		private GameObject m_loadingUI;
		private GameObject m_coverPageUI;
		private bool m_isServerTimeout = false;

		private GameObject m_waitDlg;
		private GameObject m_waitDlgMsg;
		private bool m_isWaitDlgPending = false;
		public static float WaitDlgDelay0 = 3.0f;
		public static float WaitDlgDelay1 = 8.0f;
		public static float WaitDlgDelay2 = 3.0f;
		public static string WaitDlgMsg1 = string.Empty;
		public static string WaitDlgMsg2 = string.Empty;

		private int m_alterIndex = -1;
		public static bool AllowShowWaitDlg = true;
		public bool EnableNoticeMassage = true;
		public bool ShowHeadVIP = true;

		/// <summary>
		/// Field initializers read the screen size when the component is constructed, not when
		/// resolution later changes.
		/// </summary>
		private int m_screenWidth = Screen.width;
		private int m_screenHeight = Screen.height;

		//退出app对话框
		private GameObject m_exitAppDlg = null;

        public bool DisableCore = false;
		/// <summary>
		/// Simulated core clock in seconds. Update passes it to the core in milliseconds, and it
		/// stops advancing while DisableCore is set.
		/// </summary>
		private float m_coreTime;
		private LuaScriptMgr m_luaMgr;

		private bool m_isInitialized = false;
		/// <summary>
		/// A login callback waiting on a patch. It is paired with m_isProcessLogin, and both are
		/// cleared together once a successful patch has been handled.
		/// </summary>
		private LuaFunction m_loginCallback;
		private bool m_isProcessLogin;
		private float m_lastPatchTime;
		public CTableMgr m_oTableMgr;
        private bool m_isAssetsReady = false;

        /// <summary>
        /// Both this object and UIRoot are kept across scene loads, so the managers added later
        /// live for the whole session.
        /// </summary>
        void Awake() {
			Instance = this;
            UIRoot = GameObject.FindGameObjectWithTag("UIRoot");
            UIAttach = UIRoot.transform.Find("UIAttach").gameObject;
            UIAttach.AddComponent("UISpeechRecognition");
            UIHUD = UIRoot.transform.Find("Panel - HUD").gameObject;
            UICamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
            UIProxy = gameObject.AddComponent("UIProxy") as IUIProxy;
            DontDestroyOnLoad(transform.gameObject);
            DontDestroyOnLoad(UIRoot);
        }

        void Start() {
            SetResolution();

            StartCoroutine(InitClient());
        }

        void Update() {
            // Downloads are ticked before the initialization check so patch downloads progress
            // while startup is still waiting on AutoPatch.
            HttpDownload.Instance.Update();
            if (!m_isInitialized) {
                return;
            }

            BRAVANIAInput.Update();

            if (m_luaMgr != null) {
                m_luaMgr.Update();
            }

			// ProcessMsg still runs while DisableCore is set, but with the clock frozen. For
			// example, at m_coreTime 12.5 the core receives 12500.
			if( CSingletonCore.Instance().Core != null ) {
                if (!DisableCore) {
                    m_coreTime += Time.deltaTime;
                }
				CSingletonCore.Instance().ProcessMsg((uint)(m_coreTime * 1000), DisableCore);
			} 
		}

		/// <summary>
		/// Teardown order: stop downloads first, then release tables and core, then the Lua
		/// manager.
		/// </summary>
		void OnDestroy() {
            HttpDownload.Instance.Enable = false;

            UnInitTableMgr();
            DestroyCore();
			
			if (m_luaMgr != null) {
				m_luaMgr.Destroy();
			}
		}
		
		void OnApplicationPause(bool paused) {
			BRAVANIAInput.Reset();

			if (m_luaMgr != null) {
				m_luaMgr.ApplicationPause(paused);
			}

            if (!paused) {
                SetResolution();
            }

            // The pause or resume message is only posted once the game core and its dispatcher
            // exist. Earlier in startup it is dropped.
            ClientPauseMessage msg = new ClientPauseMessage(paused);
            if (CoreProxy.GetGameCore() != null && CoreProxy.GetGameCore().MessageDispatcher != null)
                CoreProxy.GetGameCore().MessageDispatcher.PostMessage(msg);

        }

        void SetResolution() {
        }

		/// <summary>
		/// ResMgr and StringTable come first because the loading screen text below already needs
		/// localized strings. Each yield null lets a frame render between steps.
		/// </summary>
		IEnumerator InitClient() {
			gameObject.AddComponent<ResMgr>();

            //读取文本字符串
            StringTable.Instance.Init();

			GameObject loadingUI = ShowLoadingUI();
            UIProxy.SetLabelText(loadingUI.transform.Find("Tips").gameObject, MultiLang.GetText("游戏初始化..."));
			ShowCoverPage();
			yield return null;
			
			gameObject.AddComponent<RoleLoader>();
			gameObject.AddComponent<FxManager>();
			gameObject.AddComponent<AudioManager>();
			gameObject.AddComponent<CommandManager>();
			gameObject.AddComponent<MessageHandler>();
			gameObject.AddComponent<TimeManager>();
			gameObject.AddComponent<CameraManager>();
			gameObject.AddComponent<StoryPlayer>();
			gameObject.AddComponent<TutorialManager>();
			gameObject.AddComponent<PaymentPlugin>();
			gameObject.AddComponent<WeChatShare>();
            gameObject.AddComponent<CaptureScreenshot>();

			FirstDate = PlayerPrefs.GetInt("RegistDate", 0);
			// A stored 0 means no date yet. For month 3, day 15 and year Y this stores Y*372 +
			// 108.
			if (FirstDate == 0) {
				FirstDate = DateTime.Now.Year * 12 * 31 + DateTime.Now.Month * 31 + DateTime.Now.Day;
				PlayerPrefs.SetInt("RegistDate", FirstDate);
			}

			// Settings default to 1 when unset, so sound, music, effects, notices and the VIP
			// header start enabled and volumes start at full.
			ShowHeadVIP = PlayerPrefs.GetInt("ShowHeadVIP", 1) > 0;
			EnableNoticeMassage = PlayerPrefs.GetInt("NoticeMassage", 1) > 0;

			FxManager.Instance.Enable = PlayerPrefs.GetInt("FX_ON_OFF", 1) > 0;
			RoleSkill.EnableCameraFx = PlayerPrefs.GetInt("USFX_ON_OFF", 1) > 0;
			AudioManager.Instance.Sound = PlayerPrefs.GetInt("SOUND_ON_OFF", 1) > 0;
			AudioManager.Instance.Music = PlayerPrefs.GetInt("MUSIC_ON_OFF", 1) > 0;
			AudioManager.Instance.MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1.0f);
			AudioManager.Instance.SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1.0f);
			
			yield return null;

			// Channel flags come from PaymentPlugin, so that component must be added before these
			// lines run.
			IsYueyu = PaymentPlugin.OperatingSystem == 1;
			IsTencent = PaymentPlugin.ChannelID == "msdk";
			IsXiaomi = PaymentPlugin.ChannelID == "xiaomi";

			gameObject.AddComponent<AutoPatch>();
            yield return null;

            // Assets to persistent folder
            if (!ResMgr.Instance.IsReady())
            {
                // For Android all the stuff are packed in apk
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                if (null == jc)
                {
					Logger.LogError("AndroidJavaClass error.");
					yield break;
                }

                AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (null == activity)
                {
					Logger.LogError("AndroidJavaObject error.");
					yield break;
                }

				m_isAssetsReady = false;
                // Asks the Android activity to unpack packaged assets into persistentDataPath. The
                // coroutine then polls each frame until OnAssetsReady sets m_isAssetsReady.
                activity.Call("Unzip", new object[] { Application.persistentDataPath });

                while (!m_isAssetsReady)
                {
                    yield return null;
                }

                yield return null;
            }
            
            m_isProcessLogin = false;
            m_loginCallback = null;
			// This is the startup patch. With no login pending, its success path in
			// OnAutoPatchCompleted creates the Lua manager.
			AutoPatch.Instance.Patch(OnAutoPatchCompleted);
		}

        /// <summary>
        /// The patch time is recorded whether the patch succeeded or failed. Login uses it to skip
        /// repeated patches.
        /// </summary>
        void OnAutoPatchCompleted(bool result, bool isUpdateData, string msg) {
            m_lastPatchTime = Time.realtimeSinceStartup;

            if (result) {
                // Login path. Updated data means the global Lua is reloaded and the core rebuilt,
                // and the callback then runs after StartCore finishes. Without updated data the
                // callback runs only if AllowPatch is true, yet both login fields are cleared
                // either way.
                if (m_isProcessLogin && m_loginCallback != null) {
                    if (isUpdateData) {
                        m_luaMgr.ReloadGlobalLua();

                        // Re-create core
                        InitCore(m_loginCallback);
                    }
                    else if(AutoPatch.Instance.AllowPatch) {
                        m_loginCallback.Call();
                    }
                    m_isProcessLogin = false;
                    m_loginCallback = null;
                }
                else {
                    // Startup path. Strings are reloaded only when the patch changed data. Setting
                    // m_isInitialized here is what lets Update go past its early return.
                    if (isUpdateData) {
                        StringTable.Instance.Init();
                    }
                    m_luaMgr = new LuaScriptMgr();
                    m_luaMgr.Start();
                    m_isInitialized = true;
                }
            }
            else {
                // On failure the login fields stay set, so a retried patch that succeeds still
                // completes the pending login.
                RetryAutoPatch(msg);
            }
        }



        IEnumerator StartCore(LuaFunction onFinish) {
			ShowCoverPage();
			GameObject loadingUI = ShowLoadingUI();
			GameObject progressBar = loadingUI.transform.Find("Background/ProgressBar").gameObject;
			GameObject tipLabel = loadingUI.transform.Find("Tips").gameObject;
			yield return null;

            UIProxy.SetLabelText(tipLabel, MultiLang.GetText("努力加载中..."));
            UIProxy.SetProgressValue(progressBar, 0.0f);
			yield return null;
			
			m_isServerTimeout = false;
			
			// Holds the core clock still during Init so the core only sees the start time taken
			// from Time.time.
			DisableCore = true;
			float coreInitProgress = 0;
			float coreInitCounter = 0;
						
			CSingletonCore.Instance().IsSimulator = false;
			m_coreTime = Time.time;
						
			InitTableMgr ();
			IEnumerator it = CSingletonCore.Instance ().Init(m_oTableMgr,
						string.Empty, CoreCallBack.Instance, (uint)(Time.time * 1000), false, false);
			
			// Progress maps to 0.5 + 0.4 * min(1, steps/8). After 4 init steps the bar shows 0.7,
			// and from 8 steps on it stays at 0.9 until it is set to 1 at the end.
			coreInitProgress = 0;
			coreInitCounter = 8;
			while (it.MoveNext()) {
				yield return it.Current;
				++coreInitProgress;
                UIProxy.SetProgressValue(progressBar, 0.5f + 0.4f * Mathf.Min(1, coreInitProgress / coreInitCounter));
			}
			yield return null;
			
			DisableCore = false;
            yield return null;
			
			// These managers are initialized only after the core's Init enumerator has fully
			// finished.
			MessageHandler.Instance.Init(CSingletonCore.Instance().Core);
			TutorialManager.Instance.Init();
			ServerManager.Instance.Init();
			
			UIProxy.SetProgressValue(progressBar, 1);
			UIProxy.OnCoreInitialzed();
			yield return null;
			
			DestroyLoadingUI();
			DestroyCoverPage();
			yield return null;

            // The callback runs after the loading and cover UIs are destroyed, so Lua takes over
            // with those screens gone.
            if (onFinish != null) {
                onFinish.Call();
            }
		}
		
		/// <summary>
		/// Loads selected tables one group per frame to spread the cost. The full load follows only
		/// when TableOpt is off.
		/// </summary>
		IEnumerator StartReadTable(CTableMgr tableMgr) {
			tableMgr.TaskTable.RealLoad();
			yield return null;

			tableMgr.BaseItemTable.RealLoad();
			yield return null;

			tableMgr.MapCfgTable.RealLoad();
			yield return null;

			tableMgr.ShopGoodsTable.RealLoad();
			yield return null;

			tableMgr.MeridianTable.RealLoad();
			yield return null;

			tableMgr.DropTable.RealLoad();
			yield return null;

			tableMgr.EquipTable.RealLoad ();
            tableMgr.BiaoCheTable.RealLoad();
            tableMgr.ShopRefreshTable.RealLoad();
            tableMgr.TowersLayerPrizeTable.RealLoad();
            tableMgr.KungfuTable.RealLoad();
			yield return null;

			if (!TableOpt) {
				tableMgr.RealLoadAll();
			}
		}
		
		public CTableMgr TableMgr {
			get { return m_oTableMgr; }
		}
		
		public void InitTableMgr() {
			// Creates the manager only once. Any platform other than Android passes "ios".
			// UnInitTableMgr nulls the field so a later call builds a new one.
			if (null == m_oTableMgr) {
				m_oTableMgr = new CTableMgr ();
				string platform = IsAndroid() ? "and" : "ios";
				m_oTableMgr.Init(string.Empty, CoreCallBack.Instance, false, platform, false);
			}
		}
		
		public void UnInitTableMgr () {
			if (null != m_oTableMgr) {
				m_oTableMgr.UnInit ();
				m_oTableMgr = null;
			}
		}

        // 启动和登陆时读取客户端已经Patch的最新版本的表格
        public void ReadAllTable() {
            if (m_oTableMgr != null)
                m_oTableMgr.RealLoadAll();
        }

		/// <summary>
		/// The session is closed before UnInit. Without a core this is a no-op, which lets InitCore
		/// call it unconditionally.
		/// </summary>
		void DestroyCore() {
            if (CSingletonCore.Instance().Core != null) {
                CSingletonCore.Instance().Core.CloseSession();
				CSingletonCore.Instance().UnInit();
			}
		}
		
		/// <summary>
		/// Shows a popup with only the single confirm button active. Clicking it destroys the popup
		/// and restarts the patch with the same completion handler, so failures can repeat
		/// indefinitely.
		/// </summary>
		void RetryAutoPatch(string msg) {
			GameObject ui = UIProxy.AttachtUI("UI/UI_Popups");
			ui.SetActive(true);
			GameObject title = ui.transform.Find("Panel/Title/Text").gameObject;
			GameObject content = ui.transform.Find("Panel/Info/Text").gameObject;
            UIProxy.SetLabelText(title, MultiLang.GetText("系统消息"));
            UIProxy.SetLabelText(content, MultiLang.GetTextF("[5A3D22]{0}，是否重试？[-]", msg));
			
			GameObject bnOK = ui.transform.Find("Panel/N_bnOK").gameObject;
			GameObject bnCancel = ui.transform.Find("Panel/N_bnCancel").gameObject;
			GameObject bnOK2 = ui.transform.Find("Panel/N_bnOK2").gameObject;
			bnOK.SetActive(false);
			bnCancel.SetActive(false);
			bnOK2.SetActive(true);
            UIProxy.RegisterClickEvent(bnOK2, delegate(GameObject obj) {
                Destroy(ui);
                AutoPatch.Instance.Patch(OnAutoPatchCompleted);
            });
		}
		
		// For Android
		private void OnAssetsReady() {
			m_isAssetsReady = true;
		}

		/// <summary>
		/// Resets the answer to -1 before showing the alert. GetAlertOption returns -1 until the
		/// plugin callback stores the chosen button index, so callers poll it.
		/// </summary>
		public void ShowAlertView(string title, string content) {
			m_alterIndex = -1;
			PaymentPlugin.ShowAlert(title, content, delegate(int index) {
		        m_alterIndex = index;
		    });
		}
		
		public LuaScriptMgr LuaMgr {
			get {
				return m_luaMgr;
			}
		}
		
		public bool IsTimeout {
			get { return m_isServerTimeout; }
			set { m_isServerTimeout = value; }
		}
		
		public bool IsIphone() {
			return Application.platform == RuntimePlatform.IPhonePlayer;
		}
		
		public bool IsAndroid() {
			return Application.platform == RuntimePlatform.Android;
		}
		
		/// <summary>
		/// Returns the cached instance when present, so StartCore and InitClient share one loading
		/// screen.
		/// </summary>
		public GameObject ShowLoadingUI() {
			if (m_loadingUI != null) {
				return m_loadingUI;
			}

			m_loadingUI = UIProxy.AttachtUI("UI/Standalone/UI_Loading", UIRoot);
			return m_loadingUI;
		}
		
		public void DestroyLoadingUI() {
			if (m_loadingUI != null) {
				Destroy(m_loadingUI);
				m_loadingUI = null;
			}
		}
		
		/// <summary>
		/// Created at most once. In AB mode it also gets a BGSwitch component.
		/// </summary>
		public void ShowCoverPage() {
			if (m_coverPageUI == null) {
				m_coverPageUI = UIProxy.AttachtUI("UI/Standalone/UI_CoverPage", UIRoot);
                if (AutoPatch.UseAbMode) {
                    m_coverPageUI.AddComponent<BGSwitch>();
                }
            }
		}
		
		public void DestroyCoverPage() {
			if (m_coverPageUI != null) {
				Destroy(m_coverPageUI);
				m_coverPageUI = null;
			}
		}
		
		/// <summary>
		/// Calls made while a patch is outstanding are ignored. If the last patch finished within
		/// AutoUpdateInterval*60 seconds (300 with the default 5) and AllowPatch is true, the
		/// callback runs immediately.
		/// </summary>
		public void Login(LuaFunction onFinish) {
			if (m_isProcessLogin) {  // Wait for callback
				return;
			}
			
			if( Time.realtimeSinceStartup - m_lastPatchTime < AutoUpdateInterval * 60 && AutoPatch.Instance.AllowPatch ) {
				onFinish.Call();
				return;
			}

			m_loginCallback = onFinish;
            m_isProcessLogin = true;
            AutoPatch.Instance.Patch(OnAutoPatchCompleted);
		}

        /// <summary>
        /// Tears down any existing core before the coroutine builds a new one.
        /// </summary>
        public void InitCore(LuaFunction onFinish) {
			DestroyCore();
			StartCoroutine(StartCore(onFinish));
		}
		
		/// <summary>
		/// Shows at once and cancels any pending delayed dialog. The string-based StopCoroutine
		/// matches the string-based StartCoroutine in DelayShowWaitDlg.
		/// </summary>
		public void ShowWaitDlg(string message) {
			if (m_waitDlg == null) {
				CreateWaitDlg();
			}
			m_isWaitDlgPending = false;
			StopCoroutine("StartShowWaitDlg");
            UIProxy.SetLabelText(m_waitDlgMsg, message);
			m_waitDlg.SetActive(true && AllowShowWaitDlg);
		}
		
		public void HideWaitDlg() {
			if (m_waitDlg != null) {
				m_isWaitDlgPending = false;
				StopCoroutine("StartShowWaitDlg");
				m_waitDlg.SetActive(false);
			}
		}
		
		/// <summary>
		/// Ignored while a delayed dialog is already pending. ShowWaitDlg and HideWaitDlg clear the
		/// pending flag.
		/// </summary>
		public void DelayShowWaitDlg(float delay0, string msg1, float delay1, string msg2, float delay2) {
			if (m_isWaitDlgPending) {
				return;
			}
			
			if (m_waitDlg == null) {
				CreateWaitDlg();
			}

			WaitDlgParam param;
			param.Delay0 = delay0;
			param.Delay1 = delay1;
			param.Delay2 = delay2;
			param.Msg1 = msg1;
			param.Msg2 = msg2;

			m_isWaitDlgPending = true;
			StartCoroutine("StartShowWaitDlg", param);
		}
		
		public int GetAlertOption() {
			return m_alterIndex;
		}
		
		private void CreateWaitDlg() {
			m_waitDlg = UIProxy.AttachtUI("UI/Widget/UI_Waiting", UIRoot);
			m_waitDlgMsg = m_waitDlg.transform.Find("Text").gameObject;
			m_waitDlg.SetActive(false);
		}
		
		struct WaitDlgParam {
			public float Delay0;
			public float Delay1;
			public float Delay2;
			public string Msg1;
			public string Msg2;
		}

		/// <summary>
		/// Timeline with delays 3, 8 and 3: hidden until 3s, shows Msg1 until 11s, shows Msg2 until
		/// 14s, then hides and clears the pending flag.
		/// </summary>
		IEnumerator StartShowWaitDlg(WaitDlgParam param) {
			yield return new WaitForSeconds(param.Delay0);
			m_waitDlg.SetActive(true);
            UIProxy.SetLabelText(m_waitDlgMsg, param.Msg1);
			
			yield return new WaitForSeconds(param.Delay1);
            UIProxy.SetLabelText(m_waitDlgMsg, param.Msg2);
			
			yield return new WaitForSeconds(param.Delay2);
			m_isWaitDlgPending = false;
			m_waitDlg.SetActive(false);
		}
		
		/// <summary>
		/// Unloads unused assets and then forces a garbage collection. Both are costly, so call it
		/// at loading points.
		/// </summary>
		public void ClearMemory() {
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
		
		/// <summary>
		/// Requires the Lua manager, which exists only after the startup patch succeeds.
		/// </summary>
		public void ReloadLua(string luaFilename) {
			m_luaMgr.DoFile(luaFilename);
		}

        public string GetUserName() {
            // The default argument is evaluated on every call, so Unity's Random is reseeded even
            // when a name is already stored.
            return PlayerPrefs.GetString("UserName", RandomUserName());
        }

        public void SetUserName(string userName) {
            PlayerPrefs.SetString("UserName", userName);
        }

        public string RandomUserName() {
            long tick = DateTime.Now.Ticks;
            // Combines the low and high 32 bits of the tick count with OR before casting to int.
            // The resulting name falls between 1 and 9999999.
            UnityEngine.Random.seed = (int)((tick & 0xffffffffL) | (tick >> 32));
            return UnityEngine.Random.Range(1, 10000000).ToString();
        }

		public TimeSpan GetTimeSpan(DateTime start, DateTime end) {
			return end-start;
		}
		
		/// <summary>
		/// Allows a tolerance of 0.001. For example, 1920x1080 gives 0, 1280x800 gives 1, 1024x768
		/// gives 2, and any other ratio gives 3.
		/// </summary>
		public int GetAspect() {
			float aspect = (float)Screen.width / (float)Screen.height;
			if (Mathf.Abs(aspect - 1.7777778f) < 0.001f) { // 16:9
				return 0;
			} else if (Mathf.Abs(aspect - 1.6f) < 0.001f) { // 16:10
				return 1;
			} else if (Mathf.Abs(aspect - 1.3333334f) < 0.001f) { // 4:3
				return 2;
			} else {	// Unknown
				return 3;
			}
		}
		
		/// <summary>
		/// Checks in order: LAN gives 1. Otherwise a non-zero plugin status is returned as is
		/// (GetNetworkDesc reads 2–4 as 2G–4G). Otherwise carrier data gives 2, and anything else
		/// gives 0.
		/// </summary>
		public int GetNetworkReachability() {
			const int NT_NOT_REACHABLE = 0;
			const int NT_WIFI = 1;
			const int NT_2G = 2;
			
			if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
				return NT_WIFI;
			} 

			int nt = NT_NOT_REACHABLE;
			nt = PaymentPlugin.GetNetworkStatus();
			if (nt != NT_NOT_REACHABLE) {
				return nt;
			}
			
			if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
				return NT_2G;
			}
			return NT_NOT_REACHABLE;
		}

		public string GetNetworkDesc(int nt) {
			if (nt == 1) {
				return "WIFI";
			} else if (nt == 2) {
				return "2G";
			} else if (nt == 3) {
				return "3G";
			} else if (nt == 4) {
				return "4G";
			}
			return "NO";
		}
		
		public string GetNetworkDescWithLinkType() {
			// In TCP mode the plain description is returned. Otherwise an asterisk is appended, as
			// in "WIFI*".
			if (CTcpProcessor.m_bUseTcpMode) {
				return string.Format("{0}", GetNetworkDesc(GetNetworkReachability()));
			}
			return string.Format("{0}*", GetNetworkDesc(GetNetworkReachability()));
		}

        /**
		*	Play a movie with Unity full screen settings
        *	The path should be in Res folder or like following
        *	Android:	"/Movies/MyMovie.mp4"
        *	 iOS:		"MyMovie.mp4"
        */
        public void PlayVideo(string path) {
			string fullpath = string.Format("{0}/Res/{1}", Application.persistentDataPath, path);
			if (File.Exists(fullpath)) {
            	Handheld.PlayFullScreenMovie("file://" + fullpath, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			} else if (!ResMgr.UseAbMode && Application.platform != RuntimePlatform.Android) {
           		Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
            }
        }
		
		public void ExitApp() {
			// The dialog is built once. The cancel button destroys it and nulls the field so the
			// next call rebuilds it. The quit button resets input and reports a pause to Lua
			// before quitting.
			if (null == m_exitAppDlg) {
				m_exitAppDlg = UIProxy.AttachtUI("UI/Widget/UI_ExitGame", UIRoot);
				
                UIProxy.RegisterClickEvent(m_exitAppDlg.transform.Find("Item/Item_info/Info/bn01").gameObject, delegate(GameObject obj) {
                    BRAVANIAInput.Reset();
				    if (m_luaMgr != null) {
					    m_luaMgr.ApplicationPause(true);
				    }

			    	Application.Quit();
                });
                UIProxy.RegisterClickEvent(m_exitAppDlg.transform.Find("Item/Item_info/Info/bn02").gameObject, delegate(GameObject obj) {
                    Destroy(m_exitAppDlg);
				    m_exitAppDlg = null;
                });
			}
		}
		
		public void SetKey(string key, int value) {
			PlayerPrefs.SetInt(key, value);
		}
		
		public int GetKey(string key) {
			return PlayerPrefs.GetInt(key, 0);
		}
		
		/// <summary>
		/// An unset key reads as 0, so the notice shows until CancelFirstNotice stores 1.
		/// </summary>
		public bool IsShowFirstNotice(string key) {
			return GetKey(key) == 0;
		}
		
		public void CancelFirstNotice(string key) {
			SetKey(key, 1);
		}
		
		/// <summary>
		/// Calls to this method are compiled out entirely unless ENABLE_PROFILER is defined.
		/// </summary>
		[System.Diagnostics.Conditional("ENABLE_PROFILER")]
		public void BeginSample(string name) {
			CoreCallBack.Instance.BeginSample(name);
		}
		
		[System.Diagnostics.Conditional("ENABLE_PROFILER")]
		public void EndSample() {
			CoreCallBack.Instance.EndSample();
		}

	}
}
