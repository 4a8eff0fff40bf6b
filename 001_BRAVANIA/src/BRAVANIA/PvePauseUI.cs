/*
 * Builds and drives the in-battle pause overlay: Initialize picks which pause button, auto-play
 * label and screen-recording button to show from the current battle mode, then Pause and Resume
 * open and close the attached pause panel. Opening the panel through PauseUIActiveSelf registers
 * RPC handlers and starts a coroutine that polls the server every RefreshInterval seconds.
 * Guild-war status or elite-match scores are then written into the panel's Info section. Closing
 * the panel removes those handlers and stops the polling. Screen recording is toggled through
 * ReplayKit, and the owner is expected to call UpdateVideoTimer repeatedly to refresh the
 * elapsed-time label.
 */
using System.Collections;
using UnityEngine;

namespace BRAVANIA
{
    public class PvePauseUI
	{
		GameCore.CCore core;

		/// <summary>
		/// Global tunables shared by every instance; they are read when Initialize, Pause or the
		/// property setter run, not cached, except RefreshInterval.
		/// </summary>
		public static bool EnableForBattleField = true;
		/// <summary>
		/// Seconds after Show during which Pause is refused on a battlefield map.
		/// </summary>
		public static float AvailableTime = 300f;
		public static bool DisableVideoForGuildCamp = true;
		public static bool EnableVideo = true;

		float m_startTime;
		GameObject m_autoText;

		GameObject m_video;
		GameObject m_videoTips;
		GameObject m_videoTipsText;

		GameObject m_centerGrid;

		GameObject m_info;
		GameObject m_pauseUI;

		GameObject m_pauseBtn;
		GameObject m_resumeBtn;
		GameObject m_mainMenuBtn;

		/// <summary>
		/// Built once in Initialize from RefreshInterval, so changing RefreshInterval afterwards
		/// does not affect polling that is already set up.
		/// </summary>
		WaitForSeconds WaitForInterval;
		public static float RefreshInterval = 2f;

		bool m_isAllowVideo = true;
		/// <summary>
		/// A value of -1 marks "not recording"; UpdateVideoTimer only updates the label while this
		/// is above zero.
		/// </summary>
		float m_videoStartTime = -1f;
		int m_videoDuration = -1;

		ushort m_currentDivisionID;
		/// <summary>
		/// Together with m_currentDivisionID == 0, the Count value means the current elite match is
		/// still unknown, which makes the polling loop ask for division info instead of match
		/// status.
		/// </summary>
		EEliteMatchType m_currentMatchType = EEliteMatchType.Count;

		public static bool EnableGC = true;
		public static float GCTriggerTime = 0.5f;

		/// <summary>
		/// When above zero, the interval in seconds for repeated ReleaseMemory invocations in
		/// non-spectator JYZ battles; zero disables them.
		/// </summary>
		public static float EnablePeroidGC = 0f;
		
		#region Private Property
		private bool PauseUIActiveSelf
		{
			get
			{
				if (m_pauseUI == null)
					return false;
				
				return m_pauseUI.activeSelf;
			}
			set
			{
				// The early return makes repeated sets harmless, and the setter reads m_pauseUI
				// without a null check, so it must only be assigned after Initialize has attached
				// the panel.
				if (value == m_pauseUI.activeSelf)
					return;

				if (value)
				{
					if (PVEState.Instance.IsGuildWar())
					{
						m_info.SetActive(true);
						core.AddRpcHandlerDelegate(986, HandleRpcGetGuildWarStatus);

						// Stopping before starting keeps at most one polling coroutine alive even
						// if the panel is reopened.
						StopUpdateGuildWarStatus();
						StartUpdateGuildWarStatus();
					}
					else if (PVEState.Instance.IsJYZ() && !PVEState.Instance.IsSpectator)
					{
						m_info.SetActive(true);
						core.AddRpcHandlerDelegate(1306, HandleRpcDivisionInfo);
						core.AddRpcHandlerDelegate(1310, HandleRpcEliteMatchStatus);

						StopUpdateEliteMatchStatus();
						StartUpdateEliteMatchStatus();

						// Asks Client.Instance to invoke a method named ReleaseMemory once,
						// GCTriggerTime seconds after the panel opens.
						if (EnableGC)
							Client.Instance.Invoke("ReleaseMemory", GCTriggerTime);
					}
				}
				else
				{
					if (PVEState.Instance.IsGuildWar())
					{
						core.RemoveRpcHandlerDelegate(986, HandleRpcGetGuildWarStatus);
						StopUpdateGuildWarStatus();
					}
					else if (PVEState.Instance.IsJYZ() && !PVEState.Instance.IsSpectator)
					{
						core.RemoveRpcHandlerDelegate(1306, HandleRpcDivisionInfo);
						core.RemoveRpcHandlerDelegate(1310, HandleRpcEliteMatchStatus);

						StopUpdateEliteMatchStatus();
					}
				}

				// The panel becomes visible only after handlers and polling are in place, so early
				// responses are not dropped by the PauseUIActiveSelf checks in the handlers.
				m_pauseUI.SetActive(value);
			}
		}
		#endregion
		#region Public Method
		public void Initialize(Transform transform)
		{
			core = GameCore.CSingletonCore.Instance().Core;
			WaitForInterval = new WaitForSeconds(RefreshInterval);

			m_autoText = transform.Find("Auto_Text").gameObject;
			m_centerGrid = transform.Find("Center_bn/Grid").gameObject;

			// Recording needs both the global switch and device support; the chain below then
			// turns it off for guild camp when DisableVideoForGuildCamp is set, and for JYZ or
			// champion spectators.
			m_isAllowVideo = EnableVideo && ReplayKit.IsSupportReplay();

			if (PVEState.Instance.IsGuildCamp() && DisableVideoForGuildCamp)
			{
				m_isAllowVideo = false;
			}
			else if(PVEState.Instance.IsJYZ() && PVEState.Instance.IsSpectator)
			{
				m_isAllowVideo = false;
			}
			else if (PVEState.Instance.IsChampion() && PVEState.Instance.IsChampionSpectator)
			{
				m_isAllowVideo = false;
			}

			if (m_isAllowVideo)
			{
				m_videoStartTime = -1f;
				m_videoDuration = -1;

				m_videoTips = transform.Find("Center_bn/Tips").gameObject;
				m_videoTipsText = transform.Find("Center_bn/Tips/Number").gameObject;

				m_video = transform.Find("Center_bn/Grid/video").gameObject;
				m_video.SetActive(true);

				Client.UIProxy.RegisterClickEvent(m_video, OnVideoClick);
			}

			// Branch order matters: arena modes get no pause button, and PVP maps keep the auto
			// label visible. Plot, online arena, champion, battlefield and guild war use the grid
			// pause button. JYZ gives one only to non-spectators, and every other map uses the
			// root-level "pause" child.
			if (PVEState.Instance.IsOfflineArena() || PVEState.Instance.IsRealArena())
			{
				m_pauseBtn = null;
				m_autoText.SetActive(true);
			}
			else if (PVEState.Instance.IsPVPMap())
			{
				m_pauseBtn = transform.Find("Center_bn/Grid/pause").gameObject;
				m_autoText.SetActive(true);
			}
			else if (PVEState.Instance.CurrentMapCfg.MapType == EMapType.EAIT_PLOT || PVEState.Instance.IsOnlineArena() || PVEState.Instance.IsChampion() || PVEState.Instance.IsBattleField() || PVEState.Instance.IsGuildWar())
			{
				m_pauseBtn = transform.Find("Center_bn/Grid/pause").gameObject;
				m_autoText.SetActive(false);
			}
			else if (PVEState.Instance.IsJYZ())
			{
				if (!PVEState.Instance.IsSpectator)
				{
					m_pauseBtn = transform.Find("Center_bn/Grid/pause").gameObject;

					if (EnablePeroidGC > 0f)
						Client.Instance.InvokeRepeating("ReleaseMemory", EnablePeroidGC, EnablePeroidGC);
				}
				else
				{
					m_pauseBtn = null;
				}

				m_autoText.SetActive(false);
			}
			else
			{
				m_pauseBtn = transform.Find("pause").gameObject;
				m_autoText.SetActive(false);
			}

			// Without a pause button the pause panel is never attached, so m_pauseUI, m_resumeBtn
			// and m_mainMenuBtn stay null and OnBackClick returns false.
			if (m_pauseBtn != null)
			{
				m_pauseBtn.SetActive(false);

				m_pauseUI = Client.UIProxy.AttachtUI("UI/Battle/UI_pause", transform.gameObject);
				// Goes through the setter's close path, which only removes handlers and stops
				// coroutines, so it is valid before m_info is looked up below.
				PauseUIActiveSelf = false;

				m_info = m_pauseUI.transform.FindChild("Info").gameObject;

				if (PVEState.Instance.IsJYZ() && !PVEState.Instance.IsSpectator)
				{
					InitEliteUI();
				}

				m_resumeBtn = m_pauseUI.transform.Find("Return_bn").gameObject;
				m_mainMenuBtn = m_pauseUI.transform.Find("main_bn").gameObject;

				// For online arena and non-spectator champion, the main-menu button is relabelled
				// with localized text; guild camp and WPJF maps hide it, which also disables
				// back-key handling in OnBackClick.
				if (PVEState.Instance.IsOnlineArena()
					|| (PVEState.Instance.IsChampion() && !PVEState.Instance.IsChampionSpectator))
				{
					Client.UIProxy.SetLabelText(m_mainMenuBtn.transform.Find("TCGK").gameObject, MultiLang.GetText("投降退出"));
				}
				else if (PVEState.Instance.CurrentMapCfg.MapType == EMapType.EMT_GUILD_CAMP ||
					PVEState.Instance.CurrentMapCfg.MapType == EMapType.TYPE_WPJF)
				{
					m_mainMenuBtn.SetActive(false);
				}

				Client.UIProxy.RegisterClickEvent(m_pauseBtn, Pause);
				Client.UIProxy.RegisterClickEvent(m_resumeBtn, Resume);
				Client.UIProxy.RegisterClickEvent(m_mainMenuBtn, ReturnMainMenu);
			}

			// Re-lays out the grid because the video and pause buttons may have been activated or
			// left hidden above.
			Client.UIProxy.GridRepositionNow(m_centerGrid);
		}

		/// <summary>
		/// The pause button stays hidden for online arena, champion, EAIT_PVP and new PK2V2 even
		/// though Initialize may have found one.
		/// </summary>
		public void Show()
		{
			if (m_pauseBtn != null && !PVEState.Instance.IsOnlineArena() && !PVEState.Instance.IsChampion() 
				&& PVEState.Instance.CurrentMapCfg.MapType != EMapType.EAIT_PVP && !PVEState.Instance.IsNewPK2V2())
			{
				m_pauseBtn.SetActive(true); 
				Client.UIProxy.GridRepositionNow(m_centerGrid);
			}

			// Starts the clock that Pause uses to enforce AvailableTime on battlefield maps.
			m_startTime = Time.realtimeSinceStartup;
		}

		public void Hide()
		{
			if (m_pauseBtn)
				m_pauseBtn.SetActive(false);
		}

		/// <summary>
		/// Returns true when the back key was consumed by toggling the panel, and false when no
		/// usable pause button, panel or visible main-menu button exists.
		/// </summary>
		public bool OnBackClick()
		{
			if (m_pauseBtn == null || false == m_pauseBtn.activeInHierarchy)
				return false;

			if (m_pauseUI == null)
				return false;

			if(m_mainMenuBtn==null || false == m_mainMenuBtn.activeSelf)
				return false;

			if (m_pauseUI.activeInHierarchy)
				Resume(null);
			else
				Pause(null);

			return true;

		}
		#endregion
		#region Private Method
		private void Pause(GameObject button)
		{
			if (PVEState.Instance.IsBattleField())
			{
				var t = UnityEngine.Time.realtimeSinceStartup;
				var dt = t - m_startTime;
				// Example: with AvailableTime 300 and 120.4 seconds elapsed, the tip shows
				// CeilToInt(179.6) = 180 and the panel does not open.
				if (dt < AvailableTime)
				{
					Client.UIProxy.ShowTip(MultiLang.GetTextF("{0}秒后允许退出", Mathf.CeilToInt(AvailableTime - dt)), 2.0f);
					return;
				}
			}

			// Game time and audio are frozen only in modes outside this list; the same list
			// appears in Resume and the two must match or a pause would never be undone.
			if (!PVEState.Instance.IsOnlineArena() && !PVEState.Instance.IsChampion()
				&& !PVEState.Instance.IsOnlineCampaign()
				&& !PVEState.Instance.IsHundredTower()
			 && !PVEState.Instance.IsGuildBoss()
			 && !PVEState.Instance.IsGuildCamp()
			 && !PVEState.Instance.IsBattleField()
			 && !PVEState.Instance.IsGuildWar()
			 && !PVEState.Instance.IsShenDiaoMap()
			 && !PVEState.Instance.IsPK2V2()
			 && !PVEState.Instance.IsJYZ()
			 && !PVEState.Instance.IsSummonBoss()
			 && !PVEState.Instance.IsNewPK2V2()
			 && !PVEState.Instance.IsCampWar())
			{
				AudioManager.Instance.PauseAll();
				TimeManager.Instance.Pause();
			}

			if (m_pauseUI)
			{
				PauseUIActiveSelf = true;
			}

			if (m_pauseBtn)
			{
				// Disables clicks on the pause button while the panel is open; Resume re-enables
				// them.
				m_pauseBtn.collider.enabled = false;
			}
		}

		/// <summary>
		/// Endless loop; it ends only when StopUpdateGuildWarStatus stops the coroutine on
		/// Client.Instance.
		/// </summary>
		private IEnumerator UpdateGuildWarStatus()
		{
			while (true)
			{
				Player.Instance.GetGuildProcessor().ReqGetWarStatus();
				yield return WaitForInterval;
			}
		}
		Coroutine updateGuildWarStatusCoroutine;
		void StartUpdateGuildWarStatus()
		{
			updateGuildWarStatusCoroutine = Client.Instance.StartCoroutine(UpdateGuildWarStatus());
		}
		void StopUpdateGuildWarStatus()
		{
			if (updateGuildWarStatusCoroutine == null)
				return;

			Client.Instance.StopCoroutine(updateGuildWarStatusCoroutine);
			updateGuildWarStatusCoroutine = null;
		}

		private void Resume(GameObject button)
		{
			if (!PVEState.Instance.IsOnlineArena() && !PVEState.Instance.IsChampion()
				&& !PVEState.Instance.IsOnlineCampaign()
				&& !PVEState.Instance.IsHundredTower()
			 && !PVEState.Instance.IsGuildBoss()
			 && !PVEState.Instance.IsGuildCamp()
			 && !PVEState.Instance.IsBattleField()
			 && !PVEState.Instance.IsGuildWar()
			 && !PVEState.Instance.IsShenDiaoMap()
			 && !PVEState.Instance.IsPK2V2()
			 && !PVEState.Instance.IsJYZ()
			 && !PVEState.Instance.IsSummonBoss()
			 && !PVEState.Instance.IsNewPK2V2()
			 && !PVEState.Instance.IsCampWar())
			{
				AudioManager.Instance.ResumeAll();
				TimeManager.Instance.Resume();
			}

			if (m_pauseUI)
			{
				PauseUIActiveSelf = false;
			}

			if (m_pauseBtn)
			{
				m_pauseBtn.collider.enabled = true;
			}
		}

		private void ReturnMainMenu(GameObject button)
		{
			// Resuming first restores time and audio and unregisters RPC handlers before the
			// scene-leave request is sent.
			Resume(null);

			CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback);
		}

		/// <summary>
		/// Toggles recording, showing the timer tip while recording and resetting the start time to
		/// the -1 "not recording" marker when stopping.
		/// </summary>
		private void OnVideoClick(GameObject button)
		{
			if (ReplayKit.IsRecording())
			{
				m_videoTips.SetActive(false);
				ReplayKit.StopRecording();

				m_videoStartTime = -1f;
				m_videoDuration = -1;
			}
			else
			{
				ReplayKit.StartRecording();
				m_videoTips.SetActive(true);

				m_videoStartTime = Time.realtimeSinceStartup;
				m_videoDuration = -1;
			}
		}

		/// <summary>
		/// Example: 125 seconds into a recording, duration is 125 and the label reads "02:05". The
		/// label is rewritten only when the whole-second count changes.
		/// </summary>
		public void UpdateVideoTimer()
		{
			if (m_isAllowVideo && m_videoStartTime > 0f)
			{
				float now = Time.realtimeSinceStartup;
				int duration = (int)(now - m_videoStartTime);
				if (m_videoDuration != duration)
				{
					m_videoDuration = duration;
					Client.UIProxy.SetLabelText(m_videoTipsText, string.Format("{0:D2}:{1:D2}", duration / 60, duration % 60));
				}
			}
		}

		public void StopVedio()
		{
			if (m_isAllowVideo)
			{
				ReplayKit.StopRecording();

				m_videoStartTime = -1f;
				m_videoDuration = -1;
			}
		}

		#region Guild War
		/// <summary>
		/// Ignored while the panel is closed. Scores are read by direct dictionary index, while
		/// player counts fall back to "0" when a map has no entry.
		/// </summary>
		private void HandleRpcGetGuildWarStatus(uint rpcID, object oArg, object oRes, object oExtendRes)
		{
			if (!PauseUIActiveSelf)
				return;

			GetGuildWarStatusRes res = (GetGuildWarStatusRes)oRes;

			// Each map ID is paired by position with the Info child of the same index.
			ushort[] mapIDs = {
				9986, 9987, 9988,
			};
			string[] info= { "Info/01","Info/02","Info/03"};
			for (int i = 0; i < mapIDs.Length; i++)
			{
				ushort mapID = mapIDs[i];
				Transform trans = m_pauseUI.transform.FindChild(info[i]);

				Client.UIProxy.SetLabelText(trans.FindChild("Name/Info").gameObject, CoreProxy.GetMapCfg(mapID).m_strMapName);
				Client.UIProxy.SetLabelText(trans.FindChild("Red/Number").gameObject, res.m_oRedGuildScore[mapID].ToString());
				Client.UIProxy.SetLabelText(trans.FindChild("Blue/Number").gameObject, res.m_oBlueGuildScore[mapID].ToString());
				Client.UIProxy.SetLabelText(trans.FindChild("Info/Blue").gameObject, res.m_oBlueMapPlayerCount.ContainsKey(mapID) ? res.m_oBlueMapPlayerCount[mapID].ToString() : "0");
				Client.UIProxy.SetLabelText(trans.FindChild("Info/Red").gameObject, res.m_oRedMapPlayerCount.ContainsKey(mapID) ? res.m_oRedMapPlayerCount[mapID].ToString() : "0");
			}
		}
		#endregion
		#region Elite

		/// <summary>
		/// Cached label objects for one of the three elite result rows in the Info panel.
		/// </summary>
		struct EliteInfo
		{
			public GameObject BlueScore;
			public GameObject BluePlayerCount;
			public GameObject RedScore;
			public GameObject RedPlayerCount;
		}

		EliteInfo[] m_goEliteInfoList;

		/// <summary>
		/// Records which division and match type the player's source zone is in, letting the
		/// polling loop switch to match-status requests; it runs even while the panel is closed.
		/// </summary>
		private void HandleRpcDivisionInfo(uint rpcID, object oArg, object oRes, object oExtendRes)
		{
			DivisionInfoRes res = oRes as DivisionInfoRes;

			var matchResults = res.m_oinfo.m_oMatchResults;

			if (matchResults.Count == 0)
				return;

			int count = matchResults.Count;
			var curTime = CoreProxy.GetGameCore().GetRoughCurrentServerDateTime();
			// DayOfWeek counts Sunday as 0, so from Sunday to Tuesday only the first two results
			// are searched; for example, three results on a Monday gives count 2.
			if ((int)curTime.DayOfWeek <= 2)
			{
				count = Mathf.Min(2, count);
			}

			int idx = -1;
			var zoneID = GameCore.CSingletonCore.Instance().Core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID;
			// No break, so if several results contain the zone the last matching index wins; no
			// match leaves the stored division and match type unchanged.
			for (int i = 0; i < count; i++)
			{
				if (matchResults[i].m_wBlueZoneID == zoneID || matchResults[i].m_wRedZoneID == zoneID)
				{
					idx = i;
				}
			}
			if (idx < 0)
				return;

			var result = matchResults[idx];

			m_currentDivisionID = res.m_oinfo.m_wDivisionID;
			m_currentMatchType = result.m_eType;
		}

		private void HandleRpcEliteMatchStatus(uint rpcID, object oArg, object oRes, object oExtendRes)
		{
			if (!PauseUIActiveSelf)
				return;

			EliteMatchStatusRes res = (EliteMatchStatusRes)oRes;

			var gameResults = res.m_oGameResults;
			// Writes at most three rows because m_goEliteInfoList has exactly three entries.
			int len = Mathf.Min(3, gameResults.Count);
			for (int i = 0; i < len; i++)
			{
				EliteInfo info = m_goEliteInfoList[i];
				EliteMatchGameResult gameRes = gameResults[i];

				Client.UIProxy.SetLabelText(info.BlueScore, gameRes.m_nBlueScore.ToString());
				Client.UIProxy.SetLabelText(info.BluePlayerCount, gameRes.m_oBluePlayers.Count.ToString());
				Client.UIProxy.SetLabelText(info.RedScore, gameRes.m_nRedScore.ToString());
				Client.UIProxy.SetLabelText(info.RedPlayerCount, gameRes.m_oRedPlayers.Count.ToString());
			}
		}

		/// <summary>
		/// Resets the cached match identity and looks up child paths "01" to "03" for i = 0 to 2;
		/// it needs m_info, so it runs after the Info lookup in Initialize.
		/// </summary>
		private void InitEliteUI()
		{
			m_currentDivisionID = 0;
			m_currentMatchType = EEliteMatchType.Count;
			m_goEliteInfoList = new EliteInfo[3];

			Transform transform = m_info.transform;
			for (int i = 0; i < m_goEliteInfoList.Length; i++)
			{
				EliteInfo info;
				info.BlueScore = transform.Find(string.Format("0{0}/Blue/Number", i + 1)).gameObject;
				info.BluePlayerCount = transform.Find(string.Format("0{0}/Info/Blue", i + 1)).gameObject;
				info.RedScore = transform.Find(string.Format("0{0}/Red/Number", i + 1)).gameObject;
				info.RedPlayerCount = transform.Find(string.Format("0{0}/Info/Red", i + 1)).gameObject;
				m_goEliteInfoList[i] = info;
			}
		}

		private IEnumerator UpdateEliteMatchStatus()
		{
			while (true)
			{
				// While the match is unknown, division info is requested each tick, so it is
				// fetched again until HandleRpcDivisionInfo fills both values.
				if (m_currentDivisionID == 0 || m_currentMatchType == EEliteMatchType.Count)
				{
					ushort divisionId = GameCore.EliteProcessor.GetDivisionID(GameCore.CSingletonCore.Instance().Core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID);
					GameCore.EliteProcessor.GetDivisionInfo(divisionId);
				}
				else
				{
					GameCore.EliteProcessor.GetEliteMatchStatus(m_currentDivisionID, m_currentMatchType);
				}

				yield return WaitForInterval;
			}
		}
		Coroutine updateEliteMatchStatusCoroutine;
		void StartUpdateEliteMatchStatus()
		{
			updateEliteMatchStatusCoroutine = Client.Instance.StartCoroutine(UpdateEliteMatchStatus());
		}
		void StopUpdateEliteMatchStatus()
		{
			if (updateEliteMatchStatusCoroutine == null)
				return;

			Client.Instance.StopCoroutine(updateEliteMatchStatusCoroutine);
			updateEliteMatchStatusCoroutine = null;
		}

		/// <summary>
		/// Unloads unused assets through ResMgr.
		/// </summary>
		void ReleaseMemory()
		{
			ResMgr.Instance.UnloadUnusedAssets();
		}
		#endregion
		#endregion
	}
}
