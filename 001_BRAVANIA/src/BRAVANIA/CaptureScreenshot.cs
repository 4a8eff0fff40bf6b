using UnityEngine;
using System.Collections;
using System.IO;
namespace BRAVANIA
{
    // 截屏分享
    class CaptureScreenshot : MonoBehaviour
    {
        public static CaptureScreenshot Instance;
        private Rect rect;
        public bool EnableWeChat = false;
        public bool EnableFacebook = true;
		public bool EnableLine = true;
		private bool Enable;
        private GameObject shareGo;
        private GameObject shareCamera;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            rect = new Rect(0, 0, Screen.width, Screen.height);
        }

        void Update()
        {
            // 拖动轮盘的时候对分享UI的摄像机临时激活了，然后就不会再自动删除了...，所以这里特殊处理一下
            if (shareGo != null && shareCamera != null)
            {
                if (!shareCamera.active)
                {
                    shareCamera.SetActive(true);
                }
            }
        }

        void OnDestroy()
        {
        }

        public void OnCaptureScreenshot()
        {
            if (null == shareGo && Enable)
            {
            	if (EnableWeChat || EnableFacebook || EnableLine)
            	{
                	StartCoroutine(DoCaptureScreenshot());
            	}
            }
        }

        public bool OnCancel()
        {
            if (shareGo != null)
            {
                GameObject.Destroy(shareGo);
                shareGo = null;
                shareCamera = null;
                return true;
            }
            return false;
        }

        public void SetEnable(bool enable)
        {
            Enable = enable;
            if (!enable)
            {
                OnCancel();
            }
        }

        private IEnumerator DoCaptureScreenshot()
        {
            if (GameCore.CSingletonCore.Instance().Core != null)
            {
				CameraManager.Instance.SetCullingMask("Share", false);
				CameraManager.Instance.SetCullingMask("Screenshot", false);
				
				string accountName = GameCore.CSingletonCore.Instance().Core.GetAccount().GetPlayerName();
				string accountID   = GameCore.CSingletonCore.Instance().Core.GetAccount().GetAccountID().ToString();
				string zoneID      = GameCore.CSingletonCore.Instance().Core.ZoneID.ToString();
				
				
				GameObject gameInfoGo = Client.UIProxy.AttachtUI("UI/UI_GameInfo", GameObject.Find("UI Root"));
				Client.UIProxy.SetTexture(gameInfoGo.transform.FindChild("Logo").gameObject,"Share/Logo");
				Client.UIProxy.SetTexture(gameInfoGo.transform.FindChild("ID").gameObject,"Share/Rcode");
				Client.UIProxy.SetTexture(gameInfoGo.transform.FindChild("OR").gameObject,"Share/info");
				
				
				
				Client.UIProxy.SetLabelText(gameInfoGo.transform.FindChild("Player_Info/Name/Number").gameObject,accountName);
				Client.UIProxy.SetLabelText(gameInfoGo.transform.FindChild("Player_Info/ID/Number").gameObject,accountID);
				Client.UIProxy.SetLabelText(gameInfoGo.transform.FindChild("Player_Info/Server/Number").gameObject,zoneID);
				
                Camera screenshotCamera = gameInfoGo.transform.FindChild("Camera").gameObject.GetComponent<Camera>();
                
				screenshotCamera.Render(); 
               
                yield return new WaitForEndOfFrame();
				Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
				screenShot.ReadPixels(rect, 0, 0);
			    screenShot.Apply();

                GameObject.Destroy(gameInfoGo);

                shareGo = Client.UIProxy.AttachtUI("UI/UI_Share", GameObject.Find("UI Root"));
                shareGo.SetActive(true);
                shareCamera = shareGo.transform.FindChild("Camera").gameObject;
                Client.UIProxy.SetTexture2D(shareGo.transform.FindChild("bg").gameObject, screenShot);
                Client.UIProxy.RegisterClickEvent(shareGo.transform.FindChild("Go_bn").gameObject, (go) =>
                {
                    OnCancel();
                });
                Client.UIProxy.RegisterClickEvent(shareGo.transform.FindChild("Grid/Share_bn01").gameObject, (go) =>
                {
                    byte[] bytes = screenShot.EncodeToPNG();

                    string path = Application.persistentDataPath + "/Screenshot.png";
                    File.WriteAllBytes(path, bytes);

                    OnCancel();

                    ShareToWeChat(path);
                });
                Client.UIProxy.RegisterClickEvent(shareGo.transform.FindChild("Grid/Share_bn02").gameObject, (go) =>
                {
                    byte[] bytes = screenShot.EncodeToPNG();

                    string path = Application.persistentDataPath + "/Screenshot.png";
                    File.WriteAllBytes(path, bytes);

                    OnCancel();

                    ShareToFacebook(path);
                });
                Client.UIProxy.RegisterClickEvent(shareGo.transform.FindChild("Grid/Share_bn03").gameObject, (go) =>
                {
                    byte[] bytes = screenShot.EncodeToPNG();

                    string path = Application.persistentDataPath + "/Screenshot.png";
                    File.WriteAllBytes(path, bytes);

                    OnCancel();

                    ShareToLine(path);
                });
		        shareGo.transform.FindChild("Grid/Share_bn01").gameObject.SetActive(EnableWeChat);
                shareGo.transform.FindChild("Grid/Share_bn02").gameObject.SetActive(EnableFacebook);
                shareGo.transform.FindChild("Grid/Share_bn03").gameObject.SetActive(EnableLine);
            }
            Client.UIProxy.GridReposition(shareGo.transform.FindChild("Grid").gameObject);
        }
        
		public static void CallAndroidFunction(string methodName, params object[] args)
		{
#if UNITY_ANDROID
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call(methodName, args);
				}
			}
#endif
		}

		public static T CallAndroidFunctionInt<T>(string methodName, params object[] args)
		{
#if UNITY_ANDROID
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return jo.Call<T>(methodName, args);
				}
			}
#else
			return default(T);
#endif
		}
		
      	public static void ShareToFacebook(string path)
        {
		    CallAndroidFunction("ShareToFacebook", path);
        }
		
        public static void ShareToLine(string path)
        {
		    CallAndroidFunction("ShareToLine", path);
        }
        public static void ShareToWeChat(string path)
        {
		    CallAndroidFunction("ShareToWeChat", path);
		}
    }
}
