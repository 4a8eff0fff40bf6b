/*
 * Builds and runs the login server-selection screen from the server configs held by the game core.
 * Init copies those configs, drops zones at or above CROSS_ID, collects up to PromotionCount
 * promoted servers, finds the zone saved in PlayerPrefs, and, when SupportMultiZone is set, splits
 * the list into groups. ShowServer, GetDefaultServer and the group lookups read the lists Init
 * fills. ShowServer attaches the UI and makes one tab per group plus "my" and "promotion" tabs;
 * clicks go through OnServerGroupClick to ShowServerGroup or ShowAccountInfo, which reuse pooled
 * grid rows. Picking a server passes its config to the Lua callback and destroys the UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BRAVANIA.UI;
using BRAVANIA.Data;
using GameCore;



namespace BRAVANIA
{
	public class ServerManager
	{
		/// <summary>
		/// Single shared instance; the private constructor blocks any other.
		/// </summary>
		public static readonly ServerManager Instance = new ServerManager();
		
		/// <summary>
		/// Zone ID bases: GetDisplayZoneID subtracts the highest base that a zone ID reaches to get
		/// the number shown to players, and Init drops zones at or above CROSS_ID.
		/// </summary>
		public static bool SupportMultiZone = true;
		public static int IOSY_ID = 0;
		public static int IOS_ID = 10000;
		public static int ANDROID_ID = 20000;
		public static int ANDROID_TENCENT_ID = 30000;
		public static int ANDROID_XIAOMI_ID = 35000;
		public static int CROSS_ID = 50000;

		/// <summary>
		/// Indexed by server state; ShowServerState clamps the state to 2 so it stays in range.
		/// </summary>
		public static string[] STATE_ICON = new string[] { "Red_icon", "Yellow_icon", "Green_icon" };
		/// <summary>
		/// Cap on how many promoted servers Init collects, taken in list order.
		/// </summary>
		public static int PromotionCount = 8;

		private ServerManager() { }

		/// <summary>
		/// Read from the game core on each access, so these always give the current config text.
		/// </summary>
		public string AnnouncementTitle { get { return CoreProxy.GetGameCore().ServerCfgMgr.AnnouncementTitle; } }
		public string AnnouncementContent { get { return CoreProxy.GetGameCore().ServerCfgMgr.AnnouncementContent; } }
		public string MaintainTitle { get { return CoreProxy.GetGameCore().ServerCfgMgr.MaintainTitle; } }
		public string MaintainContent { get { return CoreProxy.GetGameCore().ServerCfgMgr.MaintainContent; } }

		private List<CServerCfg> m_promotionServerList = new List<CServerCfg>();
		private List<CServerCfg> m_allServerList = new List<CServerCfg>();
		/// <summary>
		/// Filled by Init only when SupportMultiZone is set; each inner list is one tab of servers.
		/// </summary>
		private List<List<CServerCfg>> m_groupList = new List<List<CServerCfg>>();

		private CServerCfg m_lastLoginServer = null;
		public CServerCfg LastLoginServer
		{
			get { return m_lastLoginServer; }
			// Also saves the zone ID under the "LoginServer" key that Init reads back, so the
			// value must not be null.
			set
			{
				m_lastLoginServer = value;
				PlayerPrefs.SetInt("LoginServer", m_lastLoginServer.m_wZoneID);
			}
		}

		public void Init()
		{
			// Gives 0 when nothing was saved, and zone 0 matches only a config whose zone ID is 0.
			int wZoneID = PlayerPrefs.GetInt("LoginServer", 0);
			m_lastLoginServer = null;
			m_allServerList.Clear();
			m_promotionServerList.Clear();
			m_groupList.Clear();

			CServerCfgMgr mgr = CoreProxy.GetGameCore().ServerCfgMgr;
			m_allServerList.AddRange(mgr.GetAllServerCfg().Values);
			// Walks backwards so RemoveAt does not shift entries that have not been checked yet.
			for (int i = m_allServerList.Count - 1; i >= 0; i--)
			{
				if (m_allServerList[i].m_wZoneID >= CROSS_ID)
				{
					m_allServerList.RemoveAt(i);
				}
			}
			// Starting preZoneID at 1 gives index 0, and a null lastList forces the first group to
			// be created.
			ushort preZoneID = 1;
			List<CServerCfg> lastList = null;
			for (int i = 0; i < m_allServerList.Count; i++)
			{
				CServerCfg cfg = m_allServerList[i];

				if (cfg.m_bPromotion && (m_promotionServerList.Count < PromotionCount))
				{
					m_promotionServerList.Add(cfg);
				}
				if (cfg.m_wZoneID == wZoneID)
				{
					m_lastLoginServer = cfg;
				}

				if (SupportMultiZone)
				{
					// Groups are decades of raw zone IDs: 1–10 give index 0 and 11–20 give index
					// 1, so zones 9, 10, 11 in that order end up in two groups. A new group starts
					// only when the index rises, so the grouping depends on list order.
					int preIndex = (preZoneID - 1) / 10;
					int curIndex = (cfg.m_wZoneID - 1) / 10;
					if (curIndex > preIndex || lastList == null)
					{
						lastList = new List<CServerCfg>();
						m_groupList.Add(lastList);
					}
					lastList.Add(cfg);
					preZoneID = cfg.m_wZoneID;
				}
			}
		}

		public string GetServerNameByID(UInt64 id)
		{
			// The zone ID sits in bits 32–47 of the id; for example, 0x0000000500000001 gives zone
			// 5.
			UInt16 zoneID = (UInt16)((id >> 32) & 0xffff);
			return GetServerNameByZoneID(zoneID);
		}

		public string GetServerNameByAccountId(UInt64 accountId)
		{
			return GetServerNameByID(accountId);
		}

		public string GetServerNameByAccountId2(string strAccountId) //避免uint，int32，int64转换造成bug
		{
			// Convert.ToUInt64 returns 0 for null and throws for text that is not a number or is
			// out of range.
			UInt64 accountId = Convert.ToUInt64(strAccountId);
			return GetServerNameByAccountId(accountId);
		}

		public string GetServerNameByZoneID(UInt16 zoneID)
		{
			CServerCfgMgr mgr = CoreProxy.GetGameCore().ServerCfgMgr;
			CServerCfg cfg = mgr.GetServerCfg(zoneID);
			if (cfg != null)
			{
				// For a configured zone the name is the zone modulo 1000 in three digits followed
				// by the config name; zone 20005 gives "005" and then the name.
				return string.Format("{0:D3}{1}", zoneID % 1000, cfg.m_strName);
			}

			string name = null;
			// For zones with no config, the bases are tested from the highest down, so 35003 is
			// measured from ANDROID_XIAOMI_ID and gives 3, not from ANDROID_ID.
			if (zoneID >= ANDROID_XIAOMI_ID)
			{
				name = MultiLang.GetTextF("小米{0}服", zoneID - ANDROID_XIAOMI_ID );
			}
			else if (zoneID >= ANDROID_TENCENT_ID)
			{
				name = MultiLang.GetTextF("腾讯{0}服", zoneID - ANDROID_TENCENT_ID);
			}
			else if (zoneID >= ANDROID_ID)
			{
				name = MultiLang.GetTextF("安卓{0}服", zoneID - ANDROID_ID);
			}
			else if (zoneID >= IOS_ID)
			{
				name = MultiLang.GetTextF("苹果{0}服", zoneID - IOS_ID);
			}
			else
			{
				name = MultiLang.GetTextF("{0}服", zoneID);
			}
			return name;
		}


		/// <summary>
		/// Same ordering as the fallback above: 30007 gives 7, anything below IOS_ID is returned
		/// unchanged, and CROSS_ID is not tested, so 50003 gives 15003.
		/// </summary>
		public int GetDisplayZoneID(UInt16 zoneID)
		{
			if (zoneID >= ANDROID_XIAOMI_ID)
			{
				return zoneID - ANDROID_XIAOMI_ID;
			}
			else if (zoneID >= ANDROID_TENCENT_ID)
			{
				return zoneID - ANDROID_TENCENT_ID;
			}
			else if (zoneID >= ANDROID_ID)
			{
				return zoneID - ANDROID_ID;
			}
			else if (zoneID >= IOS_ID)
			{
				return zoneID - IOS_ID;
			}
			return zoneID;
		}

		/// <summary>
		/// Without multi-zone, the group count is the last server's display ID rounded up to the
		/// next multiple of ten and divided by ten: 23 becomes 30 and gives 3 groups. An exact 20
		/// also becomes 30, so the last group can be empty; ShowServer skips empty groups.
		/// </summary>
		private int GetServerGroupCount()
		{
			if (m_allServerList.Count == 0)
			{
				return 0;
			};

			if (SupportMultiZone)
			{
				return m_groupList.Count;
			}
			CServerCfg last = m_allServerList[m_allServerList.Count - 1];
			int id = GetDisplayZoneID(last.m_wZoneID);
			id += 10 - (id % 10);
			return (id / 10);
		}


		/// <summary>
		/// groupIndex starts at 1. In multi-zone mode it indexes m_groupList directly. Otherwise
		/// group 2 collects display IDs 11–20, mixing all zone bases.
		/// </summary>
		public List<CServerCfg> GetServerList(int groupIndex) //最小值：1
		{
			if (SupportMultiZone)
			{
				return m_groupList[groupIndex - 1];
			}
			else
			{
				int beginId = groupIndex * 10 - 10 + 1;
				int endId = groupIndex * 10;
				return m_allServerList.FindAll(x => GetDisplayZoneID(x.m_wZoneID) >= beginId && GetDisplayZoneID(x.m_wZoneID) <= endId);
			}
		}

		/// <summary>
		/// Returns the internal list itself, so a caller that changes it changes this manager's
		/// state.
		/// </summary>
		public List<CServerCfg> GetAllServer()
		{
			return m_allServerList;
		}

		public List<CServerCfg> GetPromotionServerList()
		{
			return m_promotionServerList;
		}

		//验证一个服务器的合法性，
		public CServerCfg ValidateServer(CServerCfg cfg)
		{
			var mgr = CoreProxy.GetGameCore().ServerCfgMgr;
			var list = mgr.GetAllServerCfg();
			if (!list.ContainsKey(cfg.m_wZoneID))
			{
				return new CServerCfg();
			}

			var sc = list[cfg.m_wZoneID];
			if (sc.m_strIP != cfg.m_strIP || sc.m_wPort != cfg.m_wPort)
			{
				return sc;
			}

			return cfg;
		}
		/// <summary>
		/// 默认服务器规则：
		/// 1.优先返回上一次登陆的服务器
		/// 2.从推荐服务器中随机(推荐服务器最多8个)
		/// </summary>


		public CServerCfg GetDefaultServer()
		{
			// Order of choice is last login, then a random promoted server, then a random one from
			// the whole list; at least one server must be loaded after Init.
			if (m_lastLoginServer != null)
			{
				return m_lastLoginServer;
			}
			List<CServerCfg> randomList = m_promotionServerList;
			if (m_promotionServerList.Count == 0)
			{
				randomList = m_allServerList;
			}
			long tick = DateTime.Now.Ticks;
			// Folds the high and low 32 bits of the tick count into the seed; this reseeds Unity's
			// shared Random state.
			UnityEngine.Random.seed = (int)((tick & 0xffffffffL) | (tick >> 32));
			int index = UnityEngine.Random.Range(0, randomList.Count);
			return randomList[index];
		}

		public void ShowServerState(GameObject stateIcon, UInt16 state)
		{
			state = (UInt16)Mathf.Min(2, state);
			Client.UIProxy.SetSprite(stateIcon, STATE_ICON[state]);
		}

		/// <summary>
		/// Kept for the "my" tab, which OnServerGroupClick builds later from this list.
		/// </summary>
		List<AccountBriefInfo> m_accountBriefInfo; //角色信息
		public void ShowServer(string root, List<AccountBriefInfo> accountBriefInfo, LuaInterface.LuaFunction onSelectServer)
		{
			// The root and the callback are read by the click handlers and cleared in CloseUI.
			m_uiRoot = Client.UIProxy.AttachtUI(root);
			m_onSelectServer = onSelectServer;
			m_accountBriefInfo = accountBriefInfo;

			//close button
			GameObject close_btn = m_uiRoot.transform.Find("Title/Close_bn").gameObject;
			Client.UIProxy.RegisterClickEvent(close_btn, CloseUI);

			//my servicer
			GameObject recommend = m_uiRoot.transform.Find("Servicer_Final/Servicer").gameObject;
			GameObject recommendText = recommend.transform.Find("Text").gameObject;
			if (m_lastLoginServer == null)
			{
				Client.UIProxy.SetLabelText(recommendText, string.Empty);
			}
			else
			{
				Client.UIProxy.SetLabelText(recommendText, MultiLang.GetTextF("{0:D3}服 {1}",
				GetDisplayZoneID(m_lastLoginServer.m_wZoneID),
				m_lastLoginServer.m_strName));
				//ui state
				GameObject state = recommend.transform.Find("Icon/Ico_Red").gameObject;
				ShowServerState(state, m_lastLoginServer.m_wState);

				// Each row's name holds the zone ID as text because OnServerClick parses obj.name
				// to find the config.
				recommend.name = m_lastLoginServer.m_wZoneID.ToString();
				Client.UIProxy.RegisterClickEvent(recommend, OnServerClick);
			}

			GameObject group = m_uiRoot.transform.Find("Servicer_List/Scroll View/Grid").gameObject;
			//my serv for account
			GameObject myGroup = group.transform.Find("Servicer_My").gameObject;
			if ((m_accountBriefInfo != null) && (m_accountBriefInfo.Count > 0))
			{
				myGroup.SetActive(true);
				// The names "my" and "promotion" and the numbered group names are what
				// OnServerGroupClick dispatches on.
				myGroup.name = "my";
				Client.UIProxy.RegisterClickEvent(myGroup, OnServerGroupClick);
			}
			else
			{
				myGroup.SetActive(false);
			}

			//promotion serv
			GameObject promotionGroup = group.transform.Find("Servicer_Group").gameObject;
			promotionGroup.name = "promotion";
			Client.UIProxy.RegisterClickEvent(promotionGroup, OnServerGroupClick);

			// Makes one clone of the promotion tab per non-empty group, counting down from the
			// last group; each clone is named by its 1-based group index.
			for (int i = GetServerGroupCount(); i > 0; i--)
			{
				List<CServerCfg> serverGroup = GetServerList(i);
				if (serverGroup.Count > 0)
				{
					GameObject o = UnityEngine.Object.Instantiate(promotionGroup) as GameObject;
					Client.UIProxy.AddItemToGrid(o, group);
					o.name = i.ToString();
					Client.UIProxy.RegisterClickEvent(o, OnServerGroupClick);

					GameObject txt = o.transform.Find("Text").gameObject;
					{
						if (SupportMultiZone)
						{
							// The label prefix depends on where the group's first zone lies:
							// strictly above the Xiaomi base, then strictly above the Tencent
							// base, else the plain range form.
							if (serverGroup[0].m_wZoneID > ANDROID_XIAOMI_ID)
							{
								Client.UIProxy.SetLabelText(txt, MultiLang.GetTextF("小米{0:D3}-{1:D3}",
								GetDisplayZoneID(serverGroup[0].m_wZoneID),
								GetDisplayZoneID(serverGroup[serverGroup.Count - 1].m_wZoneID)));
							}
							else if (serverGroup[0].m_wZoneID > ANDROID_TENCENT_ID)
							{
								Client.UIProxy.SetLabelText(txt, MultiLang.GetTextF("腾讯{0:D3}-{1:D3}",
								GetDisplayZoneID(serverGroup[0].m_wZoneID),
								GetDisplayZoneID(serverGroup[serverGroup.Count - 1].m_wZoneID)));
							}
							else
							{
								Client.UIProxy.SetLabelText(txt, MultiLang.GetTextF("{0:D3}--{1:D3}服",
								GetDisplayZoneID(serverGroup[0].m_wZoneID),
								GetDisplayZoneID(serverGroup[serverGroup.Count - 1].m_wZoneID)));
							}
						}
						else
						{
							Client.UIProxy.SetLabelText(txt, MultiLang.GetTextF("{0:D3}--{1:D3}服",
							GetDisplayZoneID(serverGroup[0].m_wZoneID),
							GetDisplayZoneID(serverGroup[serverGroup.Count - 1].m_wZoneID)));
						}
					}
				}
			}

			//set first page
			if (myGroup.activeInHierarchy)
			{
				Client.UIProxy.SetToggleSelected(myGroup, true);
				OnServerGroupClick(myGroup);
			}
			else
			{
				Client.UIProxy.SetToggleSelected(promotionGroup, true);
				OnServerGroupClick(promotionGroup);
			}

			Client.UIProxy.GridRepositionNow(group);
		}

		void ShowAccountInfo(List<AccountBriefInfo> accountInfo, GameObject root)
		{
			root.SetActive(true);
			// Child 0 of the grid is the template. Rows are reused by index and cloned from the
			// template once the pool runs out.
			GameObject group = root.transform.Find("Scroll View/Grid").gameObject;
			int poolSize = group.transform.childCount;
			if (poolSize == 0)
			{
				Logger.LogError("Server List UI error.");
				return;
			}
			int index = 0;
			GameObject template = group.transform.GetChild(index).gameObject;
			template.SetActive(false);
			foreach (var info  in accountInfo)
			{
				// Accounts whose birth zone is not in the filtered server list are skipped and do
				// not use up a row.
				CServerCfg cfg = m_allServerList.Find(x => x.m_wZoneID == info.m_wBirthZoneID);
				if(cfg == null)
				{
					continue;
				}

				GameObject go = null;
				if (index < poolSize)
				{
					go = group.transform.GetChild(index).gameObject;
				}
				else
				{	
					go = UnityEngine.Object.Instantiate(template) as GameObject;
					Client.UIProxy.AddItemToGrid(go, group);
				}
				
				go.SetActive(true);

				GameObject acountName = go.transform.Find("Title/Player_Name").gameObject;
				Client.UIProxy.SetLabelText(acountName, info.m_strAccountName);
				GameObject head = go.transform.Find("Player_Head").gameObject;
				GameObject headRoot = null;
				//head
				if (head.transform.childCount == 0)
				{
					// The head widget is attached on first use and reused on later refreshes.
					headRoot = Client.UIProxy.AttachtUI("UI/Widget/Player_Head", head);
				}
				else
				{
					headRoot = head.transform.GetChild(0).gameObject;
				}

				string icon = String.Empty;
				// Head image IDs 1001–1082 share one fixed sprite. Other IDs are looked up in
				// IconTable, and an ID that is not found leaves the texture unchanged.
				if (info.m_dwHeadImageID >= 1001 && info.m_dwHeadImageID <= 1082)
				{
					icon = "Head003";
				}
				else
				{
					IconItem item = IconTable.Instance.GetIcon((int)info.m_dwHeadImageID);
					if (item != null)
					{
						icon = item.Name;
					}
				}

				if (icon != String.Empty)
				{
					GameObject ho = headRoot.transform.Find("Head").gameObject;
					Client.UIProxy.SetTexture(ho, icon);
				}

				//level
				GameObject lvObj = headRoot.transform.Find("Level/Number").gameObject;
				Client.UIProxy.SetLabelText(lvObj, info.m_wLevel.ToString());

				//title
				GameObject txt = go.transform.Find("Text").gameObject;
				{
					Client.UIProxy.SetLabelText(txt, MultiLang.GetTextF("{0:D3}服 {1}", GetDisplayZoneID(cfg.m_wZoneID), cfg.m_strName));
				}

				//ui state
				GameObject state = go.transform.Find("Icon/Ico_Red").gameObject;
				ShowServerState(state, cfg.m_wState);

				go.name = info.m_wBirthZoneID.ToString();
				Client.UIProxy.RegisterClickEvent(go, OnServerClick);

				++index;
			}	
			
			// Removes unused rows from the end so lower child indices stay valid; Max(index, 1)
			// always keeps child 0 as the template, even when no row was filled.
			for (int i = poolSize - 1; i >= Mathf.Max(index, 1); i--)
			{
				UnityEngine.Object.Destroy(group.transform.GetChild(i).gameObject);
			}

			Client.UIProxy.GridRepositionNow(group);
		}

		void ShowServerGroup(List<CServerCfg> serverList, string title, GameObject root)
		{
			root.SetActive(true);
			GameObject titleText = root.transform.Find("Title/Text").gameObject;
			Client.UIProxy.SetLabelText(titleText, title);
			GameObject group = root.transform.Find("Grid").gameObject;
			int poolSize = group.transform.childCount;
			if (poolSize == 0)
			{
				Logger.LogError("Server List UI error.");
				return;
			}
			int index = 0;
			// Same pooling as ShowAccountInfo: child 0 doubles as the first row and as the
			// template for clones.
			GameObject template = group.transform.GetChild(index).gameObject;
			template.SetActive(false);
			foreach (var server in serverList)
			{
				GameObject go = null;
				if (index < poolSize)
				{
					go = group.transform.GetChild(index).gameObject;
				}
				else
				{
					go = UnityEngine.Object.Instantiate(template) as GameObject;
					Client.UIProxy.AddItemToGrid(go, group);
				}
				go.SetActive(true);

				GameObject txt = go.transform.Find("Text").gameObject;
				{
					Client.UIProxy.SetLabelText(txt, MultiLang.GetTextF("{0:D3}服 {1}", GetDisplayZoneID(server.m_wZoneID), server.m_strName));
				}

				//ui state
				GameObject state = go.transform.Find("Icon/Ico_Red").gameObject;
				ShowServerState(state, server.m_wState);

				//is new?
				GameObject newFlag = go.transform.Find("New").gameObject;
				// Shows or hides the "new" badge for each row, so a reused row gets the right
				// state.
				newFlag.SetActive(server.m_bNewServer);

				go.name = server.m_wZoneID.ToString();
				Client.UIProxy.RegisterClickEvent(go, OnServerClick);
				++index;
			}

			for (int i = poolSize - 1; i >= Mathf.Max(index, 1); i--)
			{
				UnityEngine.Object.Destroy(group.transform.GetChild(i).gameObject);
			}

			if(serverList.Count == 0)
			{
				 template.SetActive(false);
			}

			Client.UIProxy.GridRepositionNow(group);
		}
		
		void CloseUI(GameObject obj)
		{
			// Destroys the whole attached UI; OnBackClick then returns false until ShowServer runs
			// again.
			UnityEngine.Object.Destroy(m_uiRoot);
			m_uiRoot = null;

			//函数参数，nil 不是null
			if (obj != null)
			{
				// The callback runs with no arguments only when obj is non-null, which is the
				// close-button case. OnBackClick and OnServerClick pass null, so after a server is
				// picked the callback is not called a second time.
				m_onSelectServer.Call();
			}
			
			m_onSelectServer = null;
		}


		/// <summary>
		/// Returns true when an open selection UI consumed the back press; that close path does not
		/// call the callback.
		/// </summary>
		public bool OnBackClick()
		{
			if (m_uiRoot != null)
			{
				CloseUI(null);
				return true;
			}
			return false;
		}

		private GameObject m_uiRoot = null;
		private LuaInterface.LuaFunction m_onSelectServer = null;
		void OnServerGroupClick(GameObject obj)
		{
			// Both list panels are hidden first and then exactly one is shown. Named tabs keep the
			// Servicer_Final background, while numbered groups switch to bg03.
			GameObject myServList = m_uiRoot.transform.Find("Servicer_Team").gameObject;
			GameObject commServList = m_uiRoot.transform.Find("Servicer").gameObject;
			GameObject bg01 = m_uiRoot.transform.Find("Servicer_Final").gameObject;
			GameObject bg02 = m_uiRoot.transform.Find("bg03").gameObject;

			myServList.SetActive(false);
			commServList.SetActive(false);

			if (obj.name == "promotion")
			{
				bg01.SetActive(true);
				bg02.SetActive(false);

				ShowServerGroup(m_promotionServerList, MultiLang.GetText("推荐服务器"), commServList);
			}
			else if (obj.name == "my")
			{
				bg01.SetActive(true);
				bg02.SetActive(false);
				ShowAccountInfo(m_accountBriefInfo, myServList);
			}
			else
			{
				bg01.SetActive(false);
				bg02.SetActive(true);
				int group = int.Parse(obj.name);
				List<CServerCfg> serverList = GetServerList(group);
				// The title uses the group's first and last servers; ShowServer makes numbered
				// tabs only for groups that have servers.
				string title = MultiLang.GetTextF("服务器 {0:D3}--{1:D3}服", GetDisplayZoneID(serverList[0].m_wZoneID), GetDisplayZoneID(serverList[serverList.Count - 1].m_wZoneID));
				ShowServerGroup(serverList, title, commServList);
			}
		}

		void OnServerClick(GameObject obj)
		{
			// Parses the zone from the row name set when the row was filled, then hands the
			// matching config to the callback before closing.
			UInt16 zoneID = UInt16.Parse(obj.name);
			CServerCfg cfg = m_allServerList.Find(x => x.m_wZoneID == zoneID);
			m_onSelectServer.Call(cfg);
			CloseUI(null);
		}
	}
}
