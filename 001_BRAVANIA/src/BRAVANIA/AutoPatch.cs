/*
 * Runs the startup update sequence. It downloads a server list to choose patch mirrors, optionally
 * checks and downloads the asset-bundle resource set, extracts the bundled tables on first launch,
 * then downloads and unpacks incremental patches newer than the local resource version. DoPatch
 * drives all of this as one coroutine and reports through the CompleteCallback with an overall
 * success flag, whether any patch was applied, and an error text. Every download goes through
 * DoDownload, which waits for HttpDownload to report back through OnDownloadFinish in the shared
 * m_isFinished, m_isSucceed and m_errorMsg fields. Awake must run before Patch, because it sets
 * the platform folder and c_URLs.
 */
using System;
using System.Text;
using System.Security;
using OBBENOR;
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Net;

namespace BRAVANIA
{
    // 版本对比补丁的版本脚本
    public class AutoPatch : MonoBehaviour
    {
        /// <summary>
        /// Relative names: the server list and patch list are requested under the platform folder
        /// of each base URL and saved directly under Application.persistentDataPath.
        /// </summary>
        public static string c_PatchListFile = "patchlist.xml";
        public static string c_ServerListFile = "serverlist.xml";
        /// <summary>
        /// These directory constants are appended to Application.persistentDataPath by plain
        /// concatenation in CheckTable, so the leading slash supplies the separator.
        /// </summary>
        public static string c_DataDir = "/Data";
        public static string c_TableDir = "/Data/Tables";
        public static string c_TableZip = "Tables.zip";
        /// <summary>
        /// Marker file that is created only after an extraction finishes. If it exists in the
        /// tables directory, CheckTable skips extraction. If it exists in the res directory,
        /// IsResReady lets DoPrepareResource skip all resource work.
        /// </summary>
        public static string c_SuccessFile = "success";
        /// <summary>
        /// reslist.xml is stored at the res root. Remote resource files get the c_ResListUrl
        /// prefix, so they are requested as base URL, platform, "/Res/", then the file name.
        /// </summary>
        public static string c_ResListFile = "reslist.xml";
        public static string c_ResListUrl = "Res/";

        /// <summary>
        /// Compared with the needDownloadSize from GetPatchList. At or above this value, on a
        /// mobile platform, the user must confirm the download before any patch is fetched.
        /// </summary>
        public static float RemindSize = 1F; //单位:MB
        /// <summary>
        /// Filled by CheckServerList only while it is empty, so URLs already present take priority
        /// over the server list defaults. Once it is non-empty, DoPatch replaces c_URLs with its
        /// contents.
        /// </summary>
        public static List<string> PatchUrls = new List<string>();
        /// <summary>
        /// Maps the channel attribute to an upgrade URL. The first URL for each channel wins. The
        /// map is rebuilt whenever the matching server-list config has an upgradeurl element.
        /// </summary>
        public static Dictionary<string, string> UpgradeUrls = new Dictionary<string, string>();

        /// <summary>
        /// True once any patch URL is known. DoPatch then limits the server-list loop to a single
        /// pass.
        /// </summary>
        public static bool IsRedirect
        {
            get { return PatchUrls.Count > 0; }
        }

        /// <summary>
        /// Assigned in Awake, so it refers to the most recently awakened component.
        /// </summary>
        public static AutoPatch Instance;
        /// <summary>
        /// The app version recorded in PlayerPrefs. If it differs from Client.Version, Awake wipes
        /// the cached data and resources.
        /// </summary>
        private string m_lastVersion = string.Empty;
        /// <summary>
        /// Platform folder segment inserted into every download URL. It stays empty for platforms
        /// that GetPlatformDesc does not map.
        /// </summary>
        private string m_platform = string.Empty;
        /// <summary>
        /// Counts DoPatch runs. On the first run, declining the server-list retry prompt sets
        /// AllowPatch to false.
        /// </summary>
        public int EnterCounter;
        /// <summary>
        /// Written by DoPatch. It becomes false only when the user declines the server-list retry
        /// (first run, or AutoUpdateInterval of zero) or cancels a large patch download.
        /// </summary>
        public bool AllowPatch = true;
        
        /// <summary>
        /// Set by OnDownloadFinish. DoDownload spins on it each frame until HttpDownload reports
        /// back.
        /// </summary>
        private bool m_isFinished;
        /// <summary>
        /// Read by callers right after a DoDownload coroutine ends. It reflects the last URL that
        /// was tried.
        /// </summary>
        private bool m_isSucceed;
        /// <summary>
        /// Used for two things: the downloader's raw error text, checked by IsNotFound, and the
        /// localized message passed to ShowTip and the callback.
        /// </summary>
        private string m_errorMsg = string.Empty;
        /// <summary>
        /// Set by CheckTable and DoPrepareResource only for failures that must stop the update.
        /// DoPatch clears it before each of those steps and aborts with callback(false, ...) when
        /// it comes back non-empty.
        /// </summary>
        private string m_errMsgWhenCheckRes;

        /// <summary>
        /// Created by CreateUI and released by DestroyUI. While m_tip is null, ShowTip does
        /// nothing.
        /// </summary>
        private GameObject m_loadingUI;
        private GameObject m_progressBar;
        private GameObject m_tip;

        /// <summary>
        /// In test mode, the index of the base URL that last served a timestamped (ipPriority)
        /// download; -1 means none yet. Once set, every attempt in DoDownload uses that index, so
        /// all c_URLs.Length attempts go to the same URL.
        /// </summary>
        private int m_urlPriority = -1;
        /// <summary>
        /// When true, DoPatch runs DoPrepareResource before the version check. When false, it calls
        /// ResMgr.InitSplitMode after the tables are in place.
        /// </summary>
        public static bool UseAbMode = false;

        
        /// <summary>
        /// The active base URL list that DoDownload iterates over. Awake sets it from the official
        /// or test list, and DoPatch may later swap in PatchUrls.
        /// </summary>
        public static string[] c_URLs = null;

        /// <summary>
        /// DoDownload appends the platform folder directly to each base URL, so every entry must
        /// end with a slash.
        /// </summary>
        public static string[] c_officialURLs =
        {
            "https://patch.example/client/",
        };

        public static string[] c_testURLs =
        {
            "http://patchtest.example/client/",
        };

        /// <summary>
        /// Overwritten from PlayerPrefs in Awake, with 0 as the default. When it is greater than
        /// zero, a server-list failure shows a retry alert; otherwise the failure is logged and the
        /// game is entered without patching.
        /// </summary>
        public static int EnableNetworkPopup = 1;  // 1:for test 0:for released
        /// <summary>
        /// Stored in PlayerPrefs as 1 or 0. Awake reads it to choose the URL list, and DoDownload
        /// reads it to enable pinning through m_urlPriority.
        /// </summary>
        public static bool IsTestMode
        {
            get { return PlayerPrefs.GetInt("IsTestMode", 0) == 1; }
            set { PlayerPrefs.SetInt("IsTestMode", value ? 1 : 0); }
        }

        public static void InitNetworkPopupConfig()
        {
            EnableNetworkPopup = PlayerPrefs.GetInt("ENABLE_NETWORK_POPUP", 0);
        }

        void Awake()
        {
            Instance = this;

            // Must be set before the first DoDownload, because it becomes part of every request
            // URL.
            m_platform = GetPlatformDesc(Application.platform);
            InitNetworkPopupConfig();

            // 建立本地版本与PalyerPrefs版本是否一致
            m_lastVersion = PlayerPrefs.GetString("AppVersion", string.Empty);
            // A different app version means the cached data and downloaded resources belong to
            // another build, so both are deleted. The new version is recorded only when the data
            // directory was removed, so a failed wipe is retried on the next launch. The result of
            // the res-directory wipe is not checked.
            if (m_lastVersion != Client.Version)
            {
                ClearResDirectory();
                if (ClearDataDirectory())
                {
                    m_lastVersion = Client.Version;
                    PlayerPrefs.SetString("AppVersion", Client.Version);
                }
            }

            // Chosen once per Awake. DoPatch may later replace c_URLs with the mirrors from the
            // server list.
            if(IsTestMode)
            {
                c_URLs = c_testURLs;
            }
            else
            {
                c_URLs = c_officialURLs;
            }
        }

        public string ErrorMessage
        {
            get { return m_errorMsg; }
        }

        /// <summary>
        /// Every exit path of DoPatch calls DestroyUI and then the callback exactly once, unless an
        /// exception escapes the coroutine.
        /// </summary>
        public void Patch(CompleteCallback callback)
        {
            StartCoroutine(DoPatch(callback));
        }

        /// <summary>
        /// Looks for the status enum name in brackets followed by a bar, that is "[NotFound]|",
        /// anywhere in the downloader's error text. A missing file on the server is then treated
        /// differently from a network failure.
        /// </summary>
        private bool IsNotFound(string msg)
        {
            return msg.IndexOf(string.Format("[{0}]|", HttpStatusCode.NotFound)) >= 0;
        }
        
        /// <summary>
        /// Reads the downloaded server list into PatchUrls and UpgradeUrls. It returns false if the
        /// file is empty or cannot be parsed. It also returns true when no config matches
        /// Client.Version, in which case both collections are left unchanged.
        /// </summary>
        private bool CheckServerList(string file)
        {
            try
            {
                SecurityParser sp = new SecurityParser();
                string content = File.ReadAllText(file);
                // Empty content is thrown on purpose, so it is reported the same way as malformed
                // XML.
                if (content.Length == 0) { throw new Exception("serverlist.xml content is empty."); }
                sp.LoadXml(content);
                SecurityElement rootNode = sp.ToXml();
                List<SecurityElement> se_ConfigList = SecurityParser.GetAllChildElement(rootNode, "config");
                for (int i = 0; i < se_ConfigList.Count; i++)
                {
                    SecurityElement se_Config = se_ConfigList[i];
                    // Configs without a version attribute are skipped. Only the first config whose
                    // version equals Client.Version is applied, and the break at the end of this
                    // branch stops the scan.
                    if (se_Config.Attributes != null && se_Config.Attributes.ContainsKey("version"))
                    {
                        string version = se_Config.Attributes["version"].ToString();
                        if (version != Client.Version)
                        {
                            continue;
                        }

                        // URLs that are already present, for example from an earlier pass, take
                        // priority, so the file's patchurl entries are added only when the list is
                        // empty.
                        if (PatchUrls.Count == 0)
                        {
                            //如果用户自定义了高优先级的URL，就不用使用serverlist.xml里默认的URL
                            SecurityElement se_PatchUrl = SecurityParser.FirstChildElement(se_Config, "patchurl");
                            if (se_PatchUrl != null)
                            {
                                foreach (SecurityElement se_Url in SecurityParser.GetAllChildElement(se_PatchUrl, "url"))
                                {
                                    PatchUrls.Add(se_Url.Text);
                                }
                            }
                        }

                        SecurityElement se_UpgradeUrl = SecurityParser.FirstChildElement(se_Config, "upgradeurl");
                        if (se_UpgradeUrl != null)
                        {
                            // Cleared only when the matching config has an upgradeurl element.
                            // Otherwise the earlier map is kept.
                            UpgradeUrls.Clear();
                            foreach (SecurityElement se_Url in SecurityParser.GetAllChildElement(se_UpgradeUrl, "url"))
                            {
                                if (se_Url.Attributes != null && se_Url.Attributes.ContainsKey("channel"))
                                {
                                    string channel = se_Url.Attributes["channel"].ToString();
                                    // Entries without a channel attribute, with an empty channel,
                                    // or with a channel already seen are ignored.
                                    if (!string.IsNullOrEmpty(channel) && !UpgradeUrls.ContainsKey(channel))
                                    {
                                        UpgradeUrls.Add(channel, se_Url.Text);
                                    }
                                }
                            }
                        }
                        break;
                    }
                }

                return true;
            }
            catch (Exception err)
            {
                Logger.LogError("XML format error: " + err.ToString());
                return false;
            }
        }
        
        /// <summary>
        /// Checks only that the file is non-empty and parses as XML. GetPatchList reads the
        /// structure later and assumes this check passed.
        /// </summary>
        private bool CheckXMLFormat(string file)
        {
            try
            {
                SecurityParser sp = new SecurityParser();
                string content = File.ReadAllText(file);
                if (content.Length == 0) { throw new Exception("XML file content is empty."); }
                sp.LoadXml(content);

                return true;
            }
            catch (Exception err)
            {
                Logger.LogError("XML format error: " + err.ToString());
                return false;
            }
        }

        /// <summary>
        /// Extracts the bundled tables archive into the data directory on first launch. The success
        /// marker is written only after the archive has been fully extracted.
        /// </summary>
        private IEnumerator CheckTable()
        {
            ShowTip(MultiLang.GetText("检查资源..."));
            string tableDir = Application.persistentDataPath + c_TableDir;
            string successPath = Path.Combine(tableDir, c_SuccessFile);
            // Because the marker is created last, an extraction that was interrupted leaves no
            // marker and is redone on the next start.
            bool needExtract = !File.Exists(successPath);
            if (!needExtract)
            {
                yield break;
            }

            string dataDir = Application.persistentDataPath + c_DataDir;
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }

            // Removes whatever a previous, unfinished extraction left behind before extracting
            // again.
            if (Directory.Exists(tableDir))
            {
                Directory.Delete(tableDir, true);
            }

            TextAsset asset = Resources.Load(c_TableZip, typeof(TextAsset)) as TextAsset;
            if (asset == null)
            {
                // When the archive asset is missing, the error is only logged and
                // m_errMsgWhenCheckRes is not set, so DoPatch continues.
                Logger.LogError("Can't find " + c_TableZip);
                yield break;
            }

            string zipPath = Path.Combine(dataDir, c_TableZip);
            // The bytes are written to a file because DecompressFileAsync takes a path. The asset
            // is unloaded right after.
            File.WriteAllBytes(zipPath, asset.bytes);
            Resources.UnloadAsset(asset);
            asset = null;

            // The progress shown is the larger of the real DcProgress and a fake value that grows
            // by 0.0033 per 0.1-second refresh, capped at 0.8. The fake value therefore reaches
            // 0.33 after about 10 seconds and the 0.8 cap after about 243 refreshes, roughly 24
            // seconds.
            float refreshInterval = 0.1F;
            float refreshLastTime = 0F;
            float fakeProgress = 0F;
            ZipUtility.Instance.DecompressFileAsync(zipPath, dataDir);
            while (!ZipUtility.Instance.IsCompleted)
            {
                // refreshLastTime limits UI updates to one every refreshInterval, while the loop
                // still yields every frame.
                if (refreshLastTime < Time.time)
                {
                    fakeProgress = Mathf.Min(0.8F, fakeProgress+0.0033F);
                    float progress = ZipUtility.Instance.DcProgress;
                    string progressInfo = MultiLang.GetTextF("首次启动，正在解压资源 [B2FF00]{0}[-]%...", new object[] { (int)(Mathf.Max(fakeProgress, progress) * 100) });
                    Client.UIProxy.SetProgressValue(m_progressBar, Mathf.Max(fakeProgress, progress));
                    ShowTip(progressInfo);

                    refreshLastTime = Time.time + refreshInterval;
                }

                yield return null;
            }

            // On failure, the archive is left in place and no marker is written.
            // m_errMsgWhenCheckRes makes DoPatch abort with callback(false, ...), and the next run
            // starts over by deleting the tables directory.
            if (ZipUtility.Instance.ErrorMsg != string.Empty)
            {
                Logger.LogError("DecompressFileAsync() error: " + ZipUtility.Instance.ErrorMsg);
                m_errorMsg = MultiLang.GetText("初始资源解压失败，请确保设备内存有足够的剩余空间");
                ShowTip(m_errorMsg);
                yield return new WaitForSeconds(0.2F);
                m_errMsgWhenCheckRes = m_errorMsg;
                yield break;
            }

			File.Delete(zipPath);
			FileStream fs = File.Create(successPath);
			fs.Close();
        }
       
        /// <summary>
        /// Main update flow. It refreshes the server list, then prepares resources in AB mode,
        /// determines the local version, extracts the tables and finally applies patches. Most
        /// failures still end with callback(true, false, ...) so the game can start. Only resource,
        /// table or patch-package failures report false.
        /// </summary>
        private IEnumerator DoPatch(CompleteCallback callback)
        {
            ++EnterCounter;
            m_errorMsg = string.Empty;
            bool downloadServerlistFailed = false;

            CreateUI();

            ShowTip(MultiLang.GetText("更新服务器列表..."));

            // With known patch URLs there is one pass; otherwise there are up to two. For example:
            // PatchUrls starts empty, so maxCount is 2. Pass 0 downloads from c_URLs,
            // CheckServerList fills PatchUrls, and c_URLs is switched. Pass 1 then fetches the
            // server list again from those mirrors. If pass 0 yields no PatchUrls, the check at
            // the end of the loop breaks after one pass.
            int maxCount = IsRedirect ? 1 : 2; // 如果有自定义URL, 下载一次即可
            for (int i = 0; i < maxCount; ++i)
            {
                string serverlistFile = string.Format("{0}/{1}", Application.persistentDataPath, c_ServerListFile);
                string tempFile = string.Format("{0}/temp.xml", Application.persistentDataPath);
                // The list is downloaded into temp.xml, so a bad download never replaces the last
                // good serverlist.xml. The copy happens only after CheckServerList accepts the
                // content.
                yield return StartCoroutine(DoDownload(tempFile, c_ServerListFile, true, true, true));
                if(!m_isSucceed)
                {
                    // A 404 is treated as "no server list", not as an error.
                    if (IsNotFound(m_errorMsg))
					{
						AllowPatch = true;
					}
                    else
                    { 
                        Logger.LogError(string.Format("Download serverlist.xml failed. Error Message: {0}", m_errorMsg));

                        if (EnableNetworkPopup > 0)
                        {
                            m_errorMsg = MultiLang.GetText("更新服务器列表失败");
                            ShowTip(m_errorMsg);
                            Client.Instance.ShowAlertView(MultiLang.GetText("客户端更新"), MultiLang.GetText("无法自动更新，请检查您的网络设置！"));
                            // GetAlertOption stays negative until the user answers. Answering 1
                            // decrements i so the same pass runs again, with no limit on the
                            // number of retries.
                            while (Client.Instance.GetAlertOption() < 0) { yield return null; }
                            if (Client.Instance.GetAlertOption() == 1)
                            {
                                --i;
                                continue; //重试下载serverlist.xml
                            }
                            else if (EnterCounter == 1 || Client.AutoUpdateInterval == 0)
                            {
                                AllowPatch = false;
                            }
                        }
                        else
                        {
                            // Without the popup, the failure is not fatal.
                            // downloadServerlistFailed later makes DoPatch skip the patch list and
                            // report success once the tables are ready.
                            AllowPatch = true;
                            downloadServerlistFailed = true;
                            break;
                        }
                    }
                }
                else
                {
                    AllowPatch = true;
                    if (File.Exists(tempFile))
                    {
                        if (CheckServerList(tempFile))
                        {
                            File.Copy(tempFile, serverlistFile, true);
                        }
                        else
                        {
                            m_errorMsg = MultiLang.GetText("解析服务器列表失败");
                            ShowTip(m_errorMsg);
                        }
                    }
                }

                // The temporary file is always removed, whether the download or the parse
                // succeeded or failed.
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            
                if(!IsRedirect)
                {
                    break; // 如果没有自定义URL, 下载一次即可 
                }

                // c_URLs is swapped only after the first pass, so the second pass uses the mirrors
                // from the server list.
                if(i == 0)
                {
                    c_URLs = PatchUrls.ToArray();
                }
            }
            
            if(UseAbMode)
            {
                m_errMsgWhenCheckRes = string.Empty;
                yield return StartCoroutine(DoPrepareResource());
                if (m_errMsgWhenCheckRes != string.Empty)
                {
                    DestroyUI();
                    callback(false, false, m_errMsgWhenCheckRes);
                    yield break;
                }
            }

            // An empty local version ends the update as a success with no patches. The table
            // extraction below is skipped in that case.
            string version = GetLocalVersion();
            if (version == string.Empty)
            {
                DestroyUI();
                callback(true, false, string.Empty);
                yield break;
            }

            // Starts at the local version. Each applied patch advances it further down.
            Client.ResVersion = version;
            m_errMsgWhenCheckRes = string.Empty;
            yield return StartCoroutine(CheckTable());
            if (m_errMsgWhenCheckRes != string.Empty)
            {
                DestroyUI();
                callback(false, false, m_errMsgWhenCheckRes);
                yield break;
            }

            // Only the non-AB mode initializes split loading, and only after the tables are
            // extracted.
            if (!UseAbMode)
            {
                ResMgr.Instance.InitSplitMode();
            }            

            // Reached only when the server list failed and no popup is allowed.
            if (downloadServerlistFailed)
            {
                //不显示Popup功能时使用并且Serverlist.xml下载失败,直接进入游戏
                Logger.LogError("Download serverlist.xml failed and no popup window.");
                DestroyUI();
                callback(true, false, string.Empty);
                yield break;
            }

            ShowTip(MultiLang.GetText("正在检查更新信息..."));

            string fileName = c_PatchListFile;
            string patchlistFile = string.Format("{0}/{1}", Application.persistentDataPath, c_PatchListFile);
            // The patch list is downloaded straight to its final path with overwrite on, unlike
            // the server list, which goes through a temp file.
            yield return StartCoroutine(DoDownload(patchlistFile, fileName, true, true, true));
            if (!m_isSucceed)
            {
                // A 404 and any other failure both end with callback(true, false, ...). A missing
                // patch list therefore never blocks entering the game; only the tip and the log
                // differ.
                if (IsNotFound(m_errorMsg))
			    {
			    	AllowPatch = true;
			    }
                else
                {
                    Logger.LogError(string.Format("Download patchlist.xml failed. Error Message: {0}", m_errorMsg));
                    m_errorMsg = MultiLang.GetText("下载更新列表失败");
                    ShowTip(m_errorMsg);
                    yield return new WaitForSeconds(0.2F);
                }

                DestroyUI();
                callback(true, false, string.Empty);
                yield break;
			}

			AllowPatch = true;
			if(!CheckXMLFormat(patchlistFile))
			{
			    m_errorMsg = MultiLang.GetText("解析更新列表失败");
		        ShowTip(m_errorMsg);
                DestroyUI();
                callback(true, false, string.Empty);
                yield break;
			}

            bool isAppVersionMatch = true;
            int packageCount = 0;
            float needDownloadSize = 0F;
            // int.Parse throws if the local version is not numeric. GetPatchList also sets
            // Client.AppVersion from the patch list root when that attribute is present.
            List<PatchInfo> patchList = GetPatchList(patchlistFile, int.Parse(version), out isAppVersionMatch, out packageCount, out needDownloadSize);
			// A patch list written for another app version is ignored, and the game starts
			// unpatched.
			if(!isAppVersionMatch)
			{
                DestroyUI();
                callback(true, false, string.Empty);
                yield break;
			}

			AllowPatch = true;
			if (patchList.Count > 0)
			{
                // needDownloadSize counts only bytes not yet on disk, and it is at least 0.001 MB.
                // Answer 0 cancels the update and clears AllowPatch.
                if (needDownloadSize >= RemindSize && Application.isMobilePlatform)
                {
                    Client.Instance.ShowAlertView(MultiLang.GetText("客户端更新"), MultiLang.GetTextF("需要下载{0}个更新文件，总计{1:F3}MB，是否继续？（取消更新将无法进入游戏）",
                        new object[] { packageCount, needDownloadSize }));
                    while (Client.Instance.GetAlertOption() < 0) { yield return null; }
                    if (Client.Instance.GetAlertOption() == 0)
                    {
                        AllowPatch = false;
                        DestroyUI();
                        callback(true, false, string.Empty);
                        yield break;
                    }
                }
                // Called once, before the first patch package is downloaded or unpacked.
                Client.Instance.UnInitTableMgr();
				foreach (PatchInfo pInfo in patchList)
				{
					fileName = pInfo.Name;
					string packageFile = string.Format("{0}/{1}", Application.persistentDataPath, pInfo.Name);
                    // Patch names come from the server and must resolve inside persistentDataPath.
                    // A name that leaves that folder counts as a failed download, and no request
                    // is made for it.
                    bool isPathValid = IsInsideFolder(Application.persistentDataPath, packageFile);
                    // A file left by an earlier run is reused when both its size and its MD5
                    // already match.
                    bool isFileDown = isPathValid && CheckFile(packageFile, pInfo.Size, pInfo.MD5);
                    if(!isFileDown && isPathValid)
                    {
                        // Up to three attempts. isOverride is false on the first attempt (tryCount
                        // < 3 is false) and true on the two retries. Each attempt must pass both
                        // the download and the size/MD5 check.
                        int tryCount = 3;
                        while(tryCount > 0)
                        {
                            yield return StartCoroutine(DoDownload(packageFile, fileName, (tryCount < 3), false, true));
                            if (m_isSucceed && CheckFile(packageFile, pInfo.Size, pInfo.MD5))
                            {
                                isFileDown = true;
                                break;
                            }

                            --tryCount;
                        }                        
                    }                    

                    // A single failed package aborts the whole run with callback(false, ...).
                    // Patches already applied stay in place, and Client.ResVersion keeps the
                    // version of the last one.
                    if(!isFileDown)
                    {
                        Logger.LogError(string.Format("Update patch \"{0}\" failed.. Error Message: {1}", packageFile, m_errorMsg));
                        m_errorMsg = MultiLang.GetText("下载更新包失败");
                        ShowTip(m_errorMsg);
                        yield return new WaitForSeconds(0.2F);

                        DestroyUI();
                        callback(false, false, m_errorMsg);
                        yield break;
                    }

					ShowTip(MultiLang.GetText("正在解压更新包..."));
					// Yields a frame so the unpacking tip is drawn before the synchronous
					// Decompress call blocks.
					yield return null;
                    ZipUtility.Instance.Decompress(packageFile, Application.persistentDataPath);
                    if (File.Exists(packageFile))
                    {
                        File.Delete(packageFile);
                    }
                    // Patches are applied in patch-list document order without sorting. ResVersion
                    // ends up as the version of the last entry.
                    Client.ResVersion = pInfo.Version.ToString(); // 设置当前版本号
				}
			}
			else
			{
				ShowTip(MultiLang.GetText("游戏已经是最新版本，无需更新"));
				yield return null;
			}

			m_errorMsg = string.Empty;
			DestroyUI();
			// The second flag is true whenever at least one patch was downloaded and unpacked.
			callback(true, (patchList.Count > 0), string.Empty);
        }

        /// <summary>
        /// Returns false only if deleting the directory threw. Awake relies on this to decide
        /// whether to record the new app version.
        /// </summary>
        private bool ClearDataDirectory()
        {
            bool success = false;
            try
            {
                string dataRootPath = ResMgr.Instance.GetDataPath();
                if (Directory.Exists(dataRootPath))
                {
                    Directory.Delete(dataRootPath, true);
                }
                success = true;
            }
            catch (Exception err)
            {
                success = false;
                Logger.LogError("Delete data directory failed. {0}", err.ToString());
            }

            return success;
        }

        /// <summary>
        /// The loading UI must contain children named "Background/ProgressBar" and "Tips". If Find
        /// returns null, the following .gameObject access throws.
        /// </summary>
        private void CreateUI()
        {
            m_loadingUI = Client.Instance.ShowLoadingUI();
            m_progressBar = m_loadingUI.transform.Find("Background/ProgressBar").gameObject;
            m_tip = m_loadingUI.transform.Find("Tips").gameObject;
        }

        /// <summary>
        /// The null check makes repeated calls do nothing, which matters because several exit paths
        /// call it.
        /// </summary>
        private void DestroyUI()
        {
            if (m_loadingUI != null)
            {
                Client.Instance.DestroyLoadingUI();
                m_loadingUI = null;
                m_progressBar = null;
                m_tip = null;
            }
        }

        private void ShowTip(string tip)
        {
            if (m_tip != null)
            {
                Client.UIProxy.SetLabelText(m_tip, tip);
            }
        }

        /// <summary>
        /// Passed to HttpDownload as the completion callback. Setting m_isFinished releases the
        /// wait loop in DoDownload.
        /// </summary>
        private void OnDownloadFinish(bool isDone, string errMsg)
        {
            m_isFinished = true;
            m_isSucceed = isDone;
            m_errorMsg = errMsg;
        }

        /// <summary>
        /// Tries each base URL in order until one download succeeds. The URL is the base, then the
        /// platform folder, "/", and the file name; for example, the base followed by
        /// "Android/patchlist.xml". If every URL fails, m_isSucceed is false and m_errorMsg holds
        /// the last error.
        /// </summary>
        private IEnumerator DoDownload(string path, string fileName, bool isOverride, bool ipPriority, bool showProgress = true)
        {
            for (int i = 0; i < c_URLs.Length; ++i)
            {
                m_isFinished = false;
                m_isSucceed = false;
                int index = i;
                // In test mode, once a base URL has been pinned, every attempt uses that index
                // instead of i.
                if(IsTestMode && m_urlPriority >= 0)
                {
                    index = m_urlPriority;
                }
                string url = string.Format("{0}{1}/{2}", c_URLs[index], m_platform, fileName);
                // For list files, appends a query with a 12-digit minute timestamp, so the
                // requested URL changes every minute. The same flag hides byte-level progress and
                // enables pinning.
                if(ipPriority)
                {
                    url = string.Format("{0}?version={1}", url, DateTime.Now.ToString("yyyyMMddHHmm"));
                }
                // A false return means HttpDownload would not accept a new download. DoDownload
                // then stops trying other URLs and reports the failure through OnDownloadFinish
                // itself.
                if (HttpDownload.Instance.Download(path, url, isOverride, OnDownloadFinish))
                {
                    while (!m_isFinished)
                    {
                        if (!ipPriority && showProgress)
                        {
                            Client.UIProxy.SetProgressValue(m_progressBar, HttpDownload.Instance.Progress);
                            ShowTip(MultiLang.GetTextF("正在下载更新包...  [B2FF00]{0:F2}[-]%", new object[] { (int)(HttpDownload.Instance.Progress * 100) }));
                        }
                        
                        yield return null;
                    }
                    
                    // A failed attempt moves on to the next base URL.
                    if (!m_isSucceed)
                    {
                        continue;
                    }

                    if(ipPriority && IsTestMode)
                    {
                        m_urlPriority = index;
                    }

                    break;
                }
                else
                {
                    string errorMsg = string.Format("HttpDownload multi entry when down file {0}.", url);
                    Logger.LogError(errorMsg);
                    OnDownloadFinish(false, errorMsg);
                    break;
                }
            }
        }

        /// <summary>
        /// Accepts a file only when it exists, its length matches exactly, and its hex MD5 equals
        /// the expected one. The comparison ignores case, because BitConverter output such as
        /// "9E-10" becomes "9E10" after the dashes are removed.
        /// </summary>
        private bool CheckFile(string file, long length, string md5)
        {
            string computedMd5 = string.Empty;
            if (File.Exists(file))
            {
                FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fs.Length == length) 
                {
                    MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
                    byte[] fileHash = md5Provider.ComputeHash(fs);
                    computedMd5 = BitConverter.ToString(fileHash).Replace("-", string.Empty);
                }

                fs.Close();
            }

            return (string.Compare(computedMd5, md5, true) == 0);
        }

        /// <summary>
        /// Maps the runtime platform to the server folder name. Both desktop editors and the
        /// Windows player share "StandaloneWindows". Client flags choose among the iOS and Android
        /// folder names. Any other platform gets an empty folder.
        /// </summary>
        private string GetPlatformDesc(RuntimePlatform platform)
        {
            string platformStr = string.Empty;
            switch (platform)
            {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.WindowsPlayer:
                    platformStr = "StandaloneWindows";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    platformStr = Client.IsYueyu ? "iOSY" : "iOS";
                    break;
                case RuntimePlatform.Android:
                    if (Client.IsTencent)
                    {
                        platformStr = "AndroidTencent";
                    }
                    else if (Client.IsXiaomi)
                    {
                        platformStr = "AndroidXiaomi";
                    }
                    else
                    {
                        platformStr = "Android";
                    }
                    break;
            }

            return platformStr;
        }

        /// <summary>
        /// Returns the text of the first version child of the root. Empty input gives an empty
        /// result, and parse exceptions propagate to GetLocalVersion.
        /// </summary>
        private string ParseLocalFile(string content)
        {
            if (content != string.Empty)
            {
                SecurityParser sp = new SecurityParser();
                sp.LoadXml(content);
                SecurityElement rootNode = sp.ToXml();
                SecurityElement se_Version = SecurityParser.FirstChildElement(rootNode, "version");
                if (se_Version != null)
                {
                    return se_Version.Text;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Chooses between the version shipped in the "local" table and the one in the file at
        /// GetLocalFilePath. For example, shipped 12 and file 10 means a newer package is
        /// installed: data and res are wiped and 12 is returned. Shipped 10 and file 12 returns 12.
        /// With only one source present, that one is returned. With neither, the result is empty.
        /// </summary>
        private string GetLocalVersion()
        {
            string localContent = string.Empty;
            string loadContent = string.Empty;

            TextAsset resFile = ResMgr.Instance.Load(ResType.ResType_Table, "local") as TextAsset;
            if (resFile)
            {
                localContent = resFile.text;
            }

            string loadPath = ResMgr.Instance.GetLocalFilePath();
            if (File.Exists(loadPath))
            {
                loadContent = File.ReadAllText(loadPath);
            }

            string localFileVersion = ParseLocalFile(localContent);
            string loadFileVersion = ParseLocalFile(loadContent);

            if (localContent != string.Empty && loadContent != string.Empty)
            {
                // Both versions must be numeric here, or int.Parse throws out of DoPatch.
                int localInt = int.Parse(localFileVersion);
                int loadInt = int.Parse(loadFileVersion);
                if (localInt > loadInt) //进入新包
                {
                    ClearDataDirectory();
                    ClearResDirectory();
                    return localFileVersion;
                }
            }
            else if (localContent != string.Empty && loadContent == string.Empty)
            {
                return localFileVersion;
            }

            return loadFileVersion;
        }

        /// <summary>
        /// Collects every Patch element whose version is greater than localVersion, in document
        /// order. For example, local 10 with patches 9, 11 and 12 gives [11, 12]. It also sums how
        /// many megabytes are still missing.
        /// </summary>
        private List<PatchInfo> GetPatchList(string path, int localVersion, out bool isAppVersionMatch, out int packageCount, out float needDownloadSize)
        {
            List<PatchInfo> patchList = new List<PatchInfo>();
            SecurityParser sp = new SecurityParser();
            sp.LoadXml(File.ReadAllText(path));
            SecurityElement rootNode = sp.ToXml();
            // Without a version attribute on the root, the app-version check is skipped entirely.
            if (rootNode.Attributes != null && rootNode.Attributes.ContainsKey("version"))
            {
               Client.AppVersion = rootNode.Attributes["version"].ToString();
               if (Client.AppVersion != Client.Version)
               {
                    isAppVersionMatch = false;
                    packageCount = 0;
                    needDownloadSize = 0F;
                    return patchList;
               }
            }

            foreach (SecurityElement se_Patch in SecurityParser.GetAllChildElement(rootNode, "Patch"))
            {
                PatchInfo pInfo;
                pInfo = new PatchInfo();

                SecurityElement se_Version = SecurityParser.FirstChildElement(se_Patch, "version");
                pInfo.Version = int.Parse(se_Version.Text);

                if (pInfo.Version > localVersion)
                {
                    SecurityElement se_PatchName = SecurityParser.FirstChildElement(se_Patch, "PatchName");
                    pInfo.Name = se_PatchName.Text;

                    SecurityElement se_MD5 = SecurityParser.FirstChildElement(se_Patch, "MD5");
                    pInfo.MD5 = se_MD5.Text;

                    SecurityElement se_Size = SecurityParser.FirstChildElement(se_Patch, "PatchSize");
                    pInfo.Size = long.Parse(se_Size.Text);

                    patchList.Add(pInfo);
                }
            }

            isAppVersionMatch = true;
            long totalSize = 0;
            long totalExistSize = 0;
            packageCount = patchList.Count;
            for (int i = 0; i < packageCount; ++i)
            {
                PatchInfo pInfo = patchList[i];
                totalSize += pInfo.Size;

                string packageFile = string.Format("{0}/{1}", Application.persistentDataPath, pInfo.Name);
                // Files already on disk count with their full current length, whether or not they
                // are complete or valid.
                if (IsInsideFolder(Application.persistentDataPath, packageFile) && File.Exists(packageFile))
                {
                    FileInfo fileInfo = new FileInfo(packageFile);
                    totalExistSize += fileInfo.Length;
                }
            }

            // Bytes are converted to MB with a floor of 0.001. For example, packages of 2,097,152
            // and 1,048,576 bytes with the second already on disk give 2,097,152 / 1,048,576 = 2.0
            // MB.
            needDownloadSize = Mathf.Max(0.001F, (totalSize - totalExistSize) / 1048576F);
            return patchList;
        }

        /// <summary>
        /// Both paths are resolved with GetFullPath, which collapses "..". A separator is appended
        /// to the root so that a folder such as "app2" next to "app" is not treated as inside it.
        /// The comparison is ordinal and case-sensitive, and the root folder itself is not
        /// considered inside.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns false only if deleting the res directory threw. Awake and GetLocalVersion call
        /// it without checking the result.
        /// </summary>
        private bool ClearResDirectory()
        {
            bool success = false;
            try
            {
                string resRootPath = ResMgr.Instance.GetResPath();
                if (Directory.Exists(resRootPath))
                {
                    Directory.Delete(resRootPath, true);
                }
                success = true;
            }
            catch(Exception err)
            {
                success = false;
                Logger.LogError("Delete res directory failed. {0}", err.ToString());
            }

            return success;
        }

        /// <summary>
        /// True when the res root holds the success marker written by GenerateSuccessFile.
        /// </summary>
        public bool IsResReady()
        {
            string successPath = Path.Combine(ResMgr.Instance.GetResPath(), c_SuccessFile);
            if (File.Exists(successPath))
            {
                return true;
            }

            return false;
        }

        private void GenerateSuccessFile()
        {
            string successPath = Path.Combine(ResMgr.Instance.GetResPath(), c_SuccessFile);
            FileStream fs = File.Create(successPath);
            fs.Close();
        }

        /// <summary>
        /// Clears resCheckList and fills it with every bundle that is missing or bad, deleting the
        /// bad ones. It returns true only when reslist.xml exists, parses to at least one entry,
        /// and every bundle matches. A missing, unreadable or version-mismatched reslist returns
        /// false with an empty list, which DoPrepareResource reads as "fetch the list".
        /// </summary>
        private bool ValidateRes(List<PackageInfo> resCheckList)
        {
            resCheckList.Clear();
            string resRootPath = ResMgr.Instance.GetResPath();
            string resFilePath = Path.Combine(resRootPath, c_ResListFile);
            if (!File.Exists(resFilePath))
            {
                return false;
            }

            PackageInfo[] packageInfo = ParseResListFile(resFilePath);
            if (packageInfo == null || packageInfo.Length == 0)
            {
                return false;
            }

            for (int i = 0; i < packageInfo.Length; ++i)
            {
                string abFile = Path.Combine(resRootPath, packageInfo[i].AbName);
                FileStatus abStatus = CheckFileStatus(abFile, packageInfo[i].AbMD5, packageInfo[i].AbSize);
                switch (abStatus)
                {
                    case FileStatus.OK:
                        break;
                    case FileStatus.NotExist:
                        resCheckList.Add(packageInfo[i]);
                        break;
                    case FileStatus.NotComplete:
                    case FileStatus.Md5Error:
                        File.Delete(abFile);
                        resCheckList.Add(packageInfo[i]);
                        break;
                }
            }

            if (resCheckList.Count == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Iterates backwards so that RemoveAt does not skip entries. totalSize sums every zip.
        /// existSize adds complete zips in full and partial zips by their current length. Complete
        /// zips are removed from the download list. For example, two 4 MB zips, one complete and
        /// one with 1 MB present, give totalSize 8 MB, existSize 5 MB, and a list holding only the
        /// partial zip.
        /// </summary>
        private void ValidateZip(List<PackageInfo> pInfoList, out long existSize, out long totalSize)
        {
            string resRootPath = ResMgr.Instance.GetResPath();
            existSize = 0;
            totalSize = 0;
            for (int i = pInfoList.Count - 1; i >= 0; --i)
            {
                totalSize += pInfoList[i].ZipSize;
                string zipFile = Path.Combine(resRootPath, pInfoList[i].ZipName);
                FileStatus zipStatus = CheckFileStatus(zipFile, pInfoList[i].ZipMD5, pInfoList[i].ZipSize);
                switch (zipStatus)
                {
                    case FileStatus.OK:
                        existSize += pInfoList[i].ZipSize;
                        pInfoList.RemoveAt(i);
                        break;
                    case FileStatus.NotExist:
                        break;
                    case FileStatus.NotComplete:
                        // A partial zip is kept, and its current length counts toward existSize.
                        FileStream fs = new FileStream(zipFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                        existSize += fs.Length;
                        fs.Close();
                        break;
                    case FileStatus.Md5Error:
                        File.Delete(zipFile);
                        break;
                }
            }
        }

        /// <summary>
        /// Sums the unpacked bundle sizes. DoPrepareResource computes this before ValidateZip trims
        /// the list and passes it to DecompressAsync.
        /// </summary>
        private long GetAbFileSize(List<PackageInfo> pInfoList)
        {
            long fileSize = 0;
            for (int i = 0; i < pInfoList.Count; ++i)
            {
                fileSize += pInfoList[i].AbSize;
            }

            return fileSize;
        }

        /// <summary>
        /// Classifies a file as NotExist, NotComplete (any length mismatch, shorter or longer),
        /// Md5Error, or OK. The hash is computed only when the length matches.
        /// </summary>
        public FileStatus CheckFileStatus(string path, string md5, long length)
        {
            FileStatus status = FileStatus.OK;
            string computedMd5 = string.Empty;
            if (File.Exists(path))
            {
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fs.Length == length) 
                {
                    MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
                    byte[] fileHash = md5Provider.ComputeHash(fs);
                    computedMd5 = BitConverter.ToString(fileHash).Replace("-", string.Empty);
                    status = (string.Compare(computedMd5, md5, true) == 0) ? FileStatus.OK : FileStatus.Md5Error;
                }
                else
                {
                    status = FileStatus.NotComplete;
                }

                fs.Close();
            }
            else
            {
                status = FileStatus.NotExist;
            }

            return status;
        }

        /// <summary>
        /// Returns the entries of a reslist, an empty array when its version attribute differs from
        /// Client.Version, or null on any exception. On null, the file is deleted so the next
        /// validation downloads a fresh list.
        /// </summary>
        private PackageInfo[] ParseResListFile(string path)
        {
            try
            {
                SecurityParser sp = new SecurityParser();
                sp.LoadXml(File.ReadAllText(path));
                SecurityElement rootNode = sp.ToXml();
                if (rootNode == null)
                {
                    throw new Exception("The content of reslist.xml is wrong.");
                }

                if (rootNode.Attributes != null && rootNode.Attributes.ContainsKey("version"))
                {
                    Client.AppVersion = rootNode.Attributes["version"].ToString();
                    if (Client.AppVersion != Client.Version)
                    {
                        return new PackageInfo[0];
                    }
                }

                string resRootPath = ResMgr.Instance.GetResPath();
                List<PackageInfo> pInfoList = new List<PackageInfo>();
                foreach (SecurityElement se_Res in SecurityParser.GetAllChildElement(rootNode, "Res"))
                {
                    PackageInfo pInfo = new PackageInfo();

                    SecurityElement se_AbName = SecurityParser.FirstChildElement(se_Res, "AbName");
                    SecurityElement se_AbMD5 = SecurityParser.FirstChildElement(se_Res, "AbMD5");
                    SecurityElement se_AbSize = SecurityParser.FirstChildElement(se_Res, "AbSize");
                    SecurityElement se_ZipName = SecurityParser.FirstChildElement(se_Res, "ZipName");
                    SecurityElement se_ZipMD5 = SecurityParser.FirstChildElement(se_Res, "ZipMD5");
                    SecurityElement se_ZipSize = SecurityParser.FirstChildElement(se_Res, "ZipSize");

                    pInfo.AbName = se_AbName.Text;
                    pInfo.AbMD5 = se_AbMD5.Text;
                    pInfo.AbSize = long.Parse(se_AbSize.Text);
                    pInfo.ZipName = se_ZipName.Text;
                    pInfo.ZipMD5 = se_ZipMD5.Text;
                    pInfo.ZipSize = long.Parse(se_ZipSize.Text);

                    // Any entry whose bundle or zip name resolves outside the res root rejects the
                    // whole list.
                    if (!IsInsideFolder(resRootPath, Path.Combine(resRootPath, pInfo.AbName)) ||
                        !IsInsideFolder(resRootPath, Path.Combine(resRootPath, pInfo.ZipName)))
                    {
                        throw new Exception("The content of reslist.xml is wrong.");
                    }
                    
                    pInfoList.Add(pInfo);
                }

                return pInfoList.ToArray();
            }
            catch (Exception)
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }

            return null;
        }
        
        /// <summary>
        /// In AB mode, makes sure every bundle listed in reslist.xml is present and valid. It
        /// downloads missing zips, extracts all zips at the res root, validates again, and writes
        /// the success marker. Fatal failures are reported through m_errMsgWhenCheckRes.
        /// </summary>
        private IEnumerator DoPrepareResource()
        {            
            //游戏启动时已经存在success文件, 跳过资源准备
            if (IsResReady())
            {
                yield break;
            }

            ShowTip(MultiLang.GetText("正在校验资源，请稍后..."));
            yield return null;
            List<PackageInfo> pInfoList = new List<PackageInfo>();
            bool result = ValidateRes(pInfoList);
            if (result) //验证资源成功, 生成sucess文件后跳过下载/解压阶段
            {
                GenerateSuccessFile();
                yield break;
            }

            string resRootPath = ResMgr.Instance.GetResPath();
            // An empty list after a failed validation can only mean reslist.xml is missing,
            // unparsable or for another version, because otherwise the list would hold the failed
            // bundles.
            if(pInfoList.Count == 0) //reslist.xml不存在, 下载reslist.xml并生成pInfoList列表
            {
				if(!Directory.Exists(resRootPath))
				{
					Directory.CreateDirectory(resRootPath);
				}
                ShowTip(MultiLang.GetText("下载资源列表..."));
                yield return null;
				
				string resFilePath = Path.Combine(resRootPath, c_ResListFile);
				string fileName = c_ResListUrl + c_ResListFile;
				// ipPriority is on, so this request gets the timestamp query and can pin the test
				// URL.
				yield return StartCoroutine(DoDownload(resFilePath, fileName, true, true));
				if (!m_isSucceed)
				{
                    // A missing remote list ends this step without setting m_errMsgWhenCheckRes,
                    // so DoPatch carries on with the version check.
                    if (IsNotFound(m_errorMsg))
					{
						m_errorMsg = MultiLang.GetText("资源列表未找到");
						ShowTip(m_errorMsg);
						yield return new WaitForSeconds(0.2F);
						yield break;
					}

					m_errorMsg = MultiLang.GetText("资源列表下载失败, 请检查您的网络设置");
					ShowTip(m_errorMsg);
					yield return new WaitForSeconds(0.2F);
                    m_errMsgWhenCheckRes = m_errorMsg;
					yield break;
				}

                PackageInfo[] packageInfo = ParseResListFile(resFilePath);
                if (packageInfo == null)
                {
                    m_errorMsg = MultiLang.GetText("资源列表格式错误");
                    ShowTip(m_errorMsg);
                    yield return new WaitForSeconds(0.2F);
                    m_errMsgWhenCheckRes = m_errorMsg;
					yield break;
				}

                // A version mismatch also ends this step without setting m_errMsgWhenCheckRes, so
                // DoPatch is not aborted.
                if (packageInfo.Length == 0)
                {
                    m_errorMsg  = MultiLang.GetText("资源版本与游戏版本不一致");
                    ShowTip(m_errorMsg);
                    yield return new WaitForSeconds(0.2F);
					yield break;
				}

                pInfoList.AddRange(packageInfo);
			}
			
            long totalAbSize = GetAbFileSize(pInfoList);
            ShowTip(MultiLang.GetText("正在计算需要下载的文件大小，请稍后..."));
            yield return null;
            long existSize = 0;
            long totalSize = 0;
            ValidateZip(pInfoList, out existSize, out totalSize); 
            float refreshInterval = 0.3F;
            float refreshLastTime = 0F;
            if (existSize != totalSize)
            {
                if(BGSwitch.Instance != null)
                {
                    BGSwitch.Instance.StartSwitch();
                }

                // The total is rounded up to whole MB, and progress is measured against it. For
                // example, a total of 157,286,400 bytes gives 150 MB, and 78,643,200 bytes
                // downloaded shows 75 MB and 50%.
                int totalSizeMB = Mathf.CeilToInt(totalSize / 1048576F);
                long hasDownSize = existSize;
                float curDownSize = existSize;
                for (int i = 0; i < pInfoList.Count; ++i)
                {
                    string zipFilePath = Path.Combine(resRootPath, pInfoList[i].ZipName);
                    string fileName = c_ResListUrl + pInfoList[i].ZipName;

                    // Steps DoDownload by hand instead of using StartCoroutine, so progress can be
                    // updated between its steps. Each of its yielded values is passed on
                    // unchanged.
                    IEnumerator itor = DoDownload(zipFilePath, fileName, false, false, false);
                    while (itor.MoveNext())
                    {
                        if (HttpDownload.Instance.DownloadByte > 0 && refreshLastTime < Time.time)
                        {
                            float lastDownSize = curDownSize;
                            // DownloadByte counts bytes of the current file only. hasDownSize adds
                            // the size of each finished file, and DownloadByte is reset to zero
                            // after each one so the next file starts counting from zero.
                            curDownSize = hasDownSize + (long)HttpDownload.Instance.DownloadByte;
                            float speed = (curDownSize - lastDownSize) / refreshInterval / 1024F;
                            float curMB = curDownSize / 1048576F;
                            float progress = curMB / totalSizeMB * 100;
                            string progressInfo = MultiLang.GetTextF("正在下载资源包 [B2FF00]{0:F2}[-]%...   {1:F2}MB/{2}MB", new object[] { progress, curMB, totalSizeMB });
                            Client.UIProxy.SetProgressValue(m_progressBar, progress / 100F);
                            ShowTip(progressInfo);

                            refreshLastTime = Time.time + refreshInterval;
                        }
                        yield return itor.Current;
                    }

                    if (!m_isSucceed)
                    {
                        if (IsNotFound(m_errorMsg))
                        {
                            m_errorMsg = MultiLang.GetTextF("资源包{0}未找到", new object[] { pInfoList[i].ZipName });
                        }
                        else
                        { 
                            m_errorMsg = MultiLang.GetTextF("资源包{0}下载失败, 请检查您的网络设置，并确保设备内存有足够的剩余空间", new object[] { pInfoList[i].ZipName });
                        }

                        ShowTip(m_errorMsg);
                        yield return new WaitForSeconds(0.2F);
                        m_errMsgWhenCheckRes = m_errorMsg;

                        if (BGSwitch.Instance != null)
                        {
                            BGSwitch.Instance.StopSwitch();
                        }

                        yield break;
                    }

                    if (BGSwitch.Instance != null)
                    {
                        BGSwitch.Instance.CompleteCurrentTransition();
                    }

                    // Each downloaded zip is checked for size and MD5 again. A mismatch deletes it
                    // and aborts the whole step.
                    FileStatus zipStatus = CheckFileStatus(zipFilePath, pInfoList[i].ZipMD5, pInfoList[i].ZipSize);
                    if (zipStatus != FileStatus.OK)
                    {
                        m_errorMsg = MultiLang.GetTextF("资源包{0} MD5不正确", new object[] { pInfoList[i].ZipName });
                        ShowTip(m_errorMsg);
                        yield return new WaitForSeconds(0.2F);

                        if (File.Exists(zipFilePath)) { File.Delete(zipFilePath); }
                        m_errMsgWhenCheckRes = m_errorMsg;

                        if (BGSwitch.Instance != null)
                        {
                            BGSwitch.Instance.StopSwitch();
                        }

                        yield break;  // 资源包下载失败
                    }

                    hasDownSize += HttpDownload.Instance.FileSize;
                    curDownSize = hasDownSize;
                    HttpDownload.Instance.DownloadByte = 0;
                }

                if (BGSwitch.Instance != null)
                {
                    BGSwitch.Instance.StopSwitch();
                }
            }

            refreshInterval = 0.3F;
            refreshLastTime = 0F;
            // Extracts every zip in the res root, including complete zips that ValidateZip removed
            // from the download list.
            string[] zipFiles = Directory.GetFiles(resRootPath, "*.zip", SearchOption.TopDirectoryOnly);
            ZipUtility.Instance.DecompressAsync(zipFiles, totalAbSize, resRootPath, true);
            while (!ZipUtility.Instance.IsCompleted)
            {
                if (refreshLastTime < Time.time)
                {
                    float progress = ZipUtility.Instance.Progress;
                    string progressInfo = MultiLang.GetTextF("正在解压资源 [B2FF00]{0}[-]%...", new object[] { (int)(progress * 100) });
                    Client.UIProxy.SetProgressValue(m_progressBar, progress);
                    ShowTip(progressInfo);

                    refreshLastTime = Time.time + refreshInterval;
                }

                yield return null;
            }

            if (ZipUtility.Instance.ErrorMsg != string.Empty)
            {
                Logger.LogError("DoDecompressAsync() error: " + ZipUtility.Instance.ErrorMsg);
                m_errorMsg = MultiLang.GetText("资源解压失败，请确保设备内存有足够的剩余空间");
                ShowTip(m_errorMsg);
                yield return new WaitForSeconds(0.2F);
                m_errMsgWhenCheckRes = m_errorMsg;
                yield break;
            }

            ShowTip(MultiLang.GetText("正在校验资源，请稍后..."));
            yield return null;
            // Validates from scratch by reading reslist.xml again. Only a full match writes the
            // marker that lets later launches skip this step through IsResReady.
            pInfoList = new List<PackageInfo>();
            result = ValidateRes(pInfoList);
            if (result) //验证成功, 生成sucess文件
            {
                GenerateSuccessFile();
                yield break;
            }
            else //验证失败
            {
                m_errorMsg = MultiLang.GetText("资源校验失败");
                ShowTip(m_errorMsg);
                yield return new WaitForSeconds(0.2F);
                m_errMsgWhenCheckRes = m_errorMsg;
                yield break;
            }
        }
    }
}
