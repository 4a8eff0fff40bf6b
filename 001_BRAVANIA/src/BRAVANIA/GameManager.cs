/*
 * Bootstraps the game on its root object. Awake sets the screen, frame-rate and asset-bundle
 * options, derives the logging switches from the saved debug flag, starts the logger, hooks
 * Unity's log callback and then adds the Client and PlatformManager components. HandleLog forwards
 * Unity errors and exceptions to the logger, an optional upload and the exception display, and
 * appends every message to Logger.RecentLog. OnDestroy closes the logger that Awake opened.
 */
using UnityEngine;
using System;

namespace BRAVANIA
{
    public class GameManager : MonoBehaviour
    {
        public bool EnableLog = true;
        public bool LogINF = true;
        public bool LogWRN = true;
        public bool LogCRI = true;
        public bool LogDBG = false;

        public bool EnableLogToFile = false;
        public bool EnableLogToUnity = true;
        
        public bool ShowException = true;
        public bool AllowUploadLog = true;

        public bool runInBackground = true;

		public AssetBundleOption UseAssetBundle;
        public bool UseAbMode = false;
        
        // for iphone 5.8 inch screen
        public bool iPhoneXMode = false;

        public static bool IsDebugMode
        {
            get
            {
                return PlayerPrefs.GetInt("IsDebugMode", 0) == 1;    // 1 means debug mode
            }
            set
            {
                PlayerPrefs.SetInt("IsDebugMode", value ? 1 : 0);
            }
        }
        
        public static GameManager Instance;

        void Awake()
        {
            Instance = this;


            // The logo movie plays on every platform except the Windows editor.
            if (Application.platform != RuntimePlatform.WindowsEditor)
            {
				Handheld.PlayFullScreenMovie("logo.mp4", Color.black, FullScreenMovieControlMode.Hidden,
                                                                      FullScreenMovieScalingMode.AspectFill);
            }

            Application.runInBackground = runInBackground;
            Screen.orientation = ScreenOrientation.AutoRotation;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;	
			// On phones the asset-bundle flag is switched on here first, before the UseAssetBundle
			// option below is applied.
			if (Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.Android)
			{
				Application.targetFrameRate = 30;
	            Screen.sleepTimeout = SleepTimeout.NeverSleep;
	            
				//如果能启用分包模式，就启用分包模式
    	        ResMgr.ASSETBUNDLE_ENABLE = true;
    	    }
			
			
			// Runs after the phone default, so ForceOn and ForceOff override it; any other option
			// keeps the value set earlier.
			switch(UseAssetBundle)
			{
			case AssetBundleOption.ForceOn:
				ResMgr.ASSETBUNDLE_ENABLE = true;
				break;
			case AssetBundleOption.ForceOff:
				ResMgr.ASSETBUNDLE_ENABLE = false;
				break;
			}

            // This only ever turns the two static flags on; false leaves whatever value they
            // already hold.
            if (UseAbMode)
            {
                AutoPatch.UseAbMode = true; 
                ResMgr.UseAbMode = true;
            }
            
            // Both branches assign every log switch, so at run time the saved debug flag alone
            // decides them; debug mode logs to file and to Unity but never at DBG level.
            if(IsDebugMode)
            {
                EnableLog = true;
                LogINF = true;
                LogWRN = true;
                LogCRI = true;
                LogDBG = false;

                EnableLogToFile = true;
                EnableLogToUnity = true;

                ShowException = true;
            }
            else
            {
                EnableLog = false;
                LogINF = false;
                LogWRN = false;
                LogCRI = false;
                LogDBG = false;

                EnableLogToFile = false;
                EnableLogToUnity = false;

                ShowException = false;
            }
            
            // Must run after the switches above are final, because InitLog reads them once to
            // build the logger flags.
            InitLog();

            // StatisticManager is added only when ShowException is true, and HandleLog checks the
            // same flag before it uses StatisticManager.Instance.
            if(ShowException)
            {
                gameObject.AddComponent<StatisticManager>();
            }
            // Registered after the logger is initialised, so every message forwarded by HandleLog
            // reaches a ready logger.
            Application.RegisterLogCallback(HandleLog);

            gameObject.AddComponent<Client>();

            gameObject.AddComponent<PlatformManager>();			
        }
        
        void OnDestroy()
        {
            CloseLog();
        }
        
        void InitLog()
        {
		    // Flags start at 0, so a disabled log passes no types; for example, INF and CRI on
		    // gives the bitwise OR of just those two LogType values.
		    uint flags = 0;
		
		    if (EnableLog) {
		        flags |= (uint)(LogINF ? BRAVANIA.Logger.LogType.INF : 0x00);
		        flags |= (uint)(LogWRN ? BRAVANIA.Logger.LogType.WRN : 0x00);
		        flags |= (uint)(LogCRI ? BRAVANIA.Logger.LogType.CRI : 0x00);
		        flags |= (uint)(LogDBG ? BRAVANIA.Logger.LogType.DBG : 0x00);
		    }
		    Logger.Init(flags, EnableLogToFile, EnableLogToUnity);
		}
		
        void CloseLog()
        {
		    Logger.UnInit();
		}
		
		/// <summary>
		/// Handles the log messages of unity.
		/// </summary>
		void HandleLog(string condition, string stackTrace, LogType type) 
		{
			// only error and exception log messages are logged and shown
		    if(((type == LogType.Exception) || (type == LogType.Error)))
		    {
		        // An exception's report goes up through the core's link, with the recent log ahead of it.
		        if(type == LogType.Exception && AllowUploadLog && CoreProxy.GetGameCore() != null)
		        {
		            Logger.UploadLog(condition, stackTrace);
		        }
		        Logger.LogError(condition);
		        Logger.LogError(stackTrace);
		    
                if(ShowException)
                {
                    StatisticManager.Instance.ShowException(condition, stackTrace); 
                }
		    }

		    // Every message joins the recent log, which keeps the last RecentLogCount.
		    Logger.RecentLog.Add(condition);
		    if(Logger.RecentLog.Count > Logger.RecentLogCount)
		    {
		        Logger.RecentLog.RemoveAt(0);
		    }
		}
    }
}
