/*
 * Runs the client side of a battle scene through one shared instance. Enter registers protocol and
 * event handlers and resets per-battle counters. InitUI builds the HUD pieces chosen by the
 * current map's type, Update ticks them once per frame, and Exit tears them down. Core events
 * reach HandleEvent, which loads a Role for each new unit, sorts it into hero, NPC or team lists,
 * removes leaving units and places door effects. Almost every member reads CurrentMapCfg through
 * the map-type predicates, so the CurrentMap setter must run before Enter, InitUI or Update.
 */
namespace BRAVANIA
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	using GameCore;
	using OBBENOR;
	using core;
	using core.buff;
	using core.chat;
	using ChatMessage = core.chat.ChatMessage;
	using core.message;
	using core.scene;
	using core.skill;
	using core.unit;
	using LuaInterface;

	/// <summary>
	/// Only the static Instance exists, because the constructor is private, so every field below
	/// keeps its value from one battle to the next unless Enter, InitUI, FinishCampaign or Exit
	/// resets it.
	/// </summary>
	public class PVEState
	{
		/// <summary>
		/// Tracks which background track is playing. SwitchBackgroundAudio lets Boss be replaced
		/// only by Normal, so a door closing during a boss fight cannot switch the music back.
		/// </summary>
		private enum BackgroundAudio
		{
			Normal,
			Regular,
			Boss,
		}

		/// <summary>
		/// Own-team hero bar, created by InitUI for most maps. In 2v2 maps opposing heroes are also
		/// added to it through InitUnitHeadFor2v2.
		/// </summary>
		private HeroButtonUI m_heroButton = null;
		/// <summary>
		/// Enemy hero bar, built only for the arena and TaoHua map types and kept disabled;
		/// ChangeHero updates it for the non-player side.
		/// </summary>
		private HeroButtonUI m_heroButton2 = null;
		/// <summary>
		/// Small own-team bar, used instead of m_heroButton when IsOfflineArena or IsRealArena
		/// holds.
		/// </summary>
		private SmallHeroButtonUI m_heroButton3 = null;
		/// <summary>
		/// Small bar for the other side: arena enemies, 3v3 team two, or allies in 2v2 maps.
		/// </summary>
		private SmallHeroButtonUI m_heroButton4 = null;
		private SkillButton m_skillButton = null;
		private PveHud m_hudUI = null;
		private PveArrow m_ArrowUI = null;
		private PvePauseUI m_pauseUI = null;
		private ComboUI m_comboUI = null;
		private MissionUI m_missionUI = null;
		private PveTopMenu m_topMenu = null;
		private BossControllerUI m_bossController = null;

		private WarUI m_warUI = null;

		private RenderTexture m_rt = null;
		private GameObject m_uiRT = null;
		
		/// <summary>
		/// Seconds left before the fight starts on maps without the arena countdown. Enter loads it
		/// from the map config. Any value below -1, including the -1 set by Exit, turns off that
		/// branch of UpdateCountDown.
		/// </summary>
		private float m_countdown = -1f;
		private GameObject m_countdownObj = null;
		/// <summary>
		/// Start-of-battle buff on the current hero. In arena and champion maps its remaining time
		/// drives the countdown instead of a plain timer.
		/// </summary>
		private IBuffWrapper m_buffForCount = null;
		/// <summary>
		/// Arena countdown in seconds. It is refreshed from m_buffForCount while the buff exists
		/// and decremented with unscaled time otherwise.
		/// </summary>
		private float m_oaCountDown;
		/// <summary>
		/// Set by Enter to 1 when more than 3 s remain, so that UpdateCountDown plays the start
		/// effect once at 3 s and then moves to 2. A value of 0 means the effect is never played,
		/// and 2 hides the countdown label.
		/// </summary>
		private int m_oaLastThreeSecond;	//0未决定，1已经播放3-2-1，2已经播放start

		private GameObject m_warnTimeObj = null;

		private GameObject m_remianTimeObj = null;
		/// <summary>
		/// Last whole second written to the remaining-time label, so the label text is rebuilt only
		/// when the second changes.
		/// </summary>
		private int m_remianTime = 0;

		private GameObject m_webTypeObj = null;
		private GameObject m_webPingObj = null;
		/// <summary>
		/// Starts above PingFreq (2 s), so the first call to UpdateNetworkStatus sends a ping at
		/// once instead of waiting.
		/// </summary>
		private float m_curTime = 6f;
		/// <summary>
		/// Cleared when a ping is sent and set again by OnPing. If it is still false at the next
		/// send, the label shows "&gt;1000 ms".
		/// </summary>
		private bool m_isPingComeback = true;

		/// <summary>
		/// The account's current hero, copied on every new unit once one exists. While it is null,
		/// 2v2 opponent heads are queued in Pk2v2CacheList because relations cannot be computed
		/// yet.
		/// </summary>
		public GameCore.CUnit CurUnitCache = null;
		/// <summary>
		/// The battlefield NPC whose template ID equals HorseRoleID. InitUI clears it on
		/// battlefield maps.
		/// </summary>
		public GameCore.CUnit HorseUnit = null;

		private BattleDropInfo m_dropInfo = null;
		private int m_goldNum;
		private int m_itemNum;
		private int m_npcCount = 0;
		private ChestMgr m_chestMgr = null;

		private MapCfg m_currentMap = null;
		private LuaFunction m_introCSCallback = null;

		private List<Role> m_npcList = new List<Role>();
		private List<Role> m_oHeroList = new List<Role>();
		/// <summary>
		/// Team-one heroes that arrive before the player's own hero. They are appended after it, so
		/// Pk3v3Team1[0] is the player's hero whenever that hero has arrived.
		/// </summary>
		private List<GameCore.CUnit> m_Pk3v3TempTeam1 = new List<GameCore.CUnit>();

		public List<GameCore.CUnit> Pk3v3Team1 = new List<GameCore.CUnit>();
		public List<GameCore.CUnit> Pk3v3Team2 = new List<GameCore.CUnit>();

		/// <summary>
		/// Other accounts' heroes seen in 2v2 maps before CurUnitCache is known. They are flushed
		/// into head UIs when the next such hero arrives.
		/// </summary>
		public List<GameCore.CUnit> Pk2v2CacheList = new List<GameCore.CUnit>();

		/// <summary>
		/// One door effect per door ID. Each is created the first time that door changes and
		/// destroyed by DestoryAllDoors on Exit.
		/// </summary>
		private Dictionary<uint, GameObject> m_doors = new Dictionary<uint, GameObject>();

		public bool IsDoorClose = false;

		public GameObject BattleUI = null;
		public object LeaveSceneCallback = null;

		public EHeroType CurrentPriorHero = EHeroType.EHERO_TYPE_INVALIDE;
		public bool ToLeave = true;

		/// <summary>
		/// Chat channels whose messages are shown in battle. InitUI fills it per map type and
		/// OnChatMsgComing drops every other channel.
		/// </summary>
		public List<int> speechChannels = new List<int>();
		public string defaultMessageNGUIColorTag = "[ffffff]";
		/// <summary>
		/// NGUI colour tag per chat channel, falling back to defaultMessageNGUIColorTag. Because
		/// the instance is shared, entries stay in it across battles.
		/// </summary>
		public Dictionary<int, string> channelMessageNGUIColorTags = new Dictionary<int, string>();
		/// <summary>
		/// Seconds a chat line stays visible before ShowSpeechMessageText hides it.
		/// </summary>
		public int speechTextShowTime = 10;
		private GameObject uiSpeeckMessageArea;
		private GameObject uiSpeechMessageText;
		private Coroutine showSpeechMessageTextCoroutine;

		/// <summary>
		/// Gradient colours for ShowTip, written as 0–255 channel values divided by 255 to get
		/// Unity's 0–1 range.
		/// </summary>
		public Color RedColorTop = new Color(255f / 255f, 103f / 255f, 73f / 255f);
		public Color RedColorBottom = new Color(255f / 255f, 0f, 0f);
		public Color BlueColorTop = new Color(21f / 255f, 216f / 255f, 1f);
		public Color BlueColorBottom = new Color(0f, 88f / 255f, 208f / 255f);

		private BackgroundAudio m_curAudio = BackgroundAudio.Normal;

		#region Singleton
		private PVEState() {}
		/// <summary>
		/// Created once when the class is first used. All callers share this object and its state.
		/// </summary>
		public static readonly PVEState Instance = new PVEState();
		#endregion

		#region static config
		/// <summary>
		/// Effect paths and tuning values, read at use time so they can be changed before a battle
		/// starts.
		/// </summary>
		public static string Res_DropCoin = "Fx/FX_drop_qianbi";
		public static string Res_DropCoin_Boss = "Fx/FX_drop_qianbi_boss";
		public static float Fx_DropCoin_Duration = 5f;
		/// <summary>
		/// Account level at or above which InitUI hides the restrain icon.
		/// </summary>
		public static ushort HideRestrainLevel = 30;
		public static float BG_Music_Volume = 0.2f;
		public static bool Show_LiansuoFx = false;
		public static float UI_Refresh_Interval = 0.1f;
		public static bool UseBuffCount = true;
		/// <summary>
		/// PingFreq is the seconds between pings. OnPing colours a reply green below PingHigh ms,
		/// yellow below PingMiddle ms and red below 1000 ms.
		/// </summary>
		public static float PingFreq = 2f;
		public static float PingHigh = 100f;
		public static float PingMiddle = 300f;

		/// <summary>
		/// Team IDs and the horse template ID are compared with IDs from core data.
		/// </summary>
		public static uint RedTeamID = 2U;
		public static uint BlueTeamID = 1U;
		public static uint HorseRoleID = 8103;
		#endregion

		#region interface
		/// <summary>
		/// Map ID of the current map, or 0 when none is set. Setting it replaces the whole config.
		/// </summary>
		public ushort CurrentMap
		{
			get { return (null == m_currentMap) ? (ushort)0 : m_currentMap.ID; }
			set
			{
				m_currentMap = CoreProxy.GetMapCfg(value);
				// This runs after m_currentMap is replaced, because every predicate in the
				// expression reads the new config. Damage-number filtering is switched on for team
				// and PVP-style maps and off for all others.
				RoleSkill.EnableShowDamageFilter = IsOnlineCampaign() || IsBattleField() || IsGuildBoss() || IsSummonBoss() || IsGuildWar() || IsShenDiaoMap() || IsPK2V2() || IsJYZ() || IsNewPK2V2() || IsCampWar();
			}
		}

		public MapCfg CurrentMapCfg
		{
			get { return m_currentMap; }
		}

		public string CurrentMapName
		{
			get { return (null == m_currentMap) ? string.Empty : m_currentMap.MapResource; }
		}

		public ushort CurrentLoadingBGIndex
		{
			get { return (null == m_currentMap) ? (ushort)0 : m_currentMap.m_wLoadingBGIndex; }
		}

		public List<Role> NPCList
		{
			get { return m_npcList; }
		}

		public List<Role> HEROList
		{
			get { return m_oHeroList; }
		}
		#endregion

		/// <summary>
		/// Gives callers the skill bar. It is null before InitUI, after Exit, and on maps where
		/// InitUI builds no skill bar.
		/// </summary>
		public SkillButton GetSkillButton()
		{
			return m_skillButton;
		}

		/// <summary>
		/// Handles EVENT_NEW_UNIT. It updates the caches and per-mode team UI for the unit, then
		/// starts an asynchronous role load whose callback is InitRole.
		/// </summary>
		private void NewUnit(GameCore.CUnit unit)
		{
			if (null != unit.Core.Account.CurHero)
			{
				CurUnitCache = unit.Core.Account.CurHero;
				// When the arriving unit is the player's own hero, the current control target is
				// cleared so that InitRole can assign the new role. Its skills are reset on the
				// skill bar.
				if (unit.UnitID == unit.Core.Account.CurHero.UnitID)
				{
					UserControl.Instance.CurrentHero = null;
					
					if( null != m_skillButton )
					{
						m_skillButton.ResetSkill(unit);
						TutorialManager.Instance.ReceivedServerMessageType = "resetSkill";
					}
				}
			}

			#region battle field hero
			if (IsBattleField() && unit.UnitType == EUnitType.EUT_HERO)
			{
				// Team one holds at most three heroes and never holds duplicates.
				if (Pk3v3Team1.Count < 3 && !Pk3v3Team1.Contains(unit) && unit.Core.PK3V3Processor.IsUnitBelongToTeam(1, unit))
				{
					// Example: teammates A and B arrive first and wait in the temporary list. When
					// own hero H arrives, the branch below gives [H, A, B]. Any later teammate is
					// appended because index 0 is already H.
					if (Pk3v3Team1.Count > 0 && Pk3v3Team1[0] == unit.Core.Account.CurHero)
					{
						Pk3v3Team1.Add(unit);
					}
					else if (unit == unit.Core.Account.CurHero)
					{
						Pk3v3Team1.Add(unit);
						Pk3v3Team1.AddRange(m_Pk3v3TempTeam1);
						m_Pk3v3TempTeam1.Clear();
					}
					else
					{
						m_Pk3v3TempTeam1.Add(unit);
					}
				}

				// Team two has no ordering rule. Heroes are added in arrival order, up to three.
				if (Pk3v3Team2.Count < 3 && !Pk3v3Team2.Contains(unit) && unit.Core.PK3V3Processor.IsUnitBelongToTeam(2, unit))
				{
					Pk3v3Team2.Add(unit);
				}
			}
			else if (IsBattleField() && unit.UnitType == EUnitType.EUT_NPC && unit.UnitTemplate.ID == HorseRoleID)
			{
				HorseUnit = unit;
			}
				

			// Only heroes of other accounts are handled here. The player's own heroes never reach
			// the 2v2 head UIs.
			if (IsPK2V2() || IsNewPK2V2())
			{
				if (unit.UnitType == EUnitType.EUT_HERO
					&& unit.AccountID != CoreProxy.GetGameCore().Account.AccountInfo.m_qwAccountID)
				{
					if (CurUnitCache == null)
					{
						if (!Pk2v2CacheList.Contains(unit))
						{
							Pk2v2CacheList.Add(unit);
						}
					}
					else
					{
						// Heads queued before CurUnitCache existed are created first, so they come
						// before the unit that triggered the flush.
						if (Pk2v2CacheList.Count > 0)
						{
							for (int i = 0; i < Pk2v2CacheList.Count; i++)
							{
								InitUnitHeadFor2v2(Pk2v2CacheList[i]);
							}

							Pk2v2CacheList.Clear();
						}
					
						InitUnitHeadFor2v2(unit);
					}
				}
			}

			if (IsJYZ())
			{
				if (unit.UnitType == EUnitType.EUT_HERO)
				{
					// Spectators see every hero in SpectatorUI. Players see only other accounts'
					// heroes in JYZHeadUI.
					if (IsSpectator)
					{
						SpectatorUI.Instance.SetHeadInfo(unit);
					}
					else
					{
						ulong accountID = CoreProxy.GetGameCore().GetAccount().GetAccountID();

						if (unit.AccountID != accountID)
						{
							JYZHeadUI.Instance.SetHeadInfo(unit);
						}
					}
				}
			}
			#endregion

			// The core position's X and Z become the 2D ground position and FaceTo becomes a Y
			// rotation. InitRole runs later from the loader callback, so the unit may have left
			// the scene by then.
			RoleLoader.Instance.LoadUnit(unit, new Vector2(unit.Position.Coordinate.m_fX, unit.Position.Coordinate.m_fZ), Quaternion.Euler(0, unit.Position.FaceTo, 0),
				(Object obj) => { InitRole(unit, (GameObject)obj); }, false);

			return;
		}

		/// <summary>
		/// Decides the head UI from CurUnitCache's point of view: friendly units go to the small
		/// bar and all others to the main bar. Callers call it only after checking that
		/// CurUnitCache is not null.
		/// </summary>
		private void InitUnitHeadFor2v2(GameCore.CUnit unit)
		{
			if (CurUnitCache.GetOriginalRelation(unit) == EBattleRelation.BATTLE_RELATION_AMICABLE)
			{
				if (m_heroButton4 != null)
				{
					m_heroButton4.InitHeadByUnit(unit);
				}
			}
			else
			{
				if (m_heroButton != null)
				{
					m_heroButton.InitHeadByUnit(unit);
				}
			}
		}

		/// <summary>
		/// Binds a freshly loaded role object to its core unit, files it into the hero or NPC
		/// lists, and replays the unit's current buffs on it.
		/// </summary>
		private void InitRole(GameCore.CUnit unit, GameObject roleGO)
		{
			Role role = roleGO.GetComponent<Role>();
			// The unit left the scene while its role was loading, so the new role is destroyed at
			// once and nothing is bound.
			if (null == unit.Scene)
			{
				role.Destroy(0.0f);
				unit = null;
				return;
			}

			// A unit that already has a role, for example after a second load, has the old role
			// destroyed immediately so that only one role stays attached.
			if (null != unit.ClientRole)
			{
				Role tmp = unit.ClientRole as Role;
				tmp.Destroy(0.0f);
			}

			// The binding goes both ways: core events are delivered to role.HandleEvent, and the
			// role can reach its core unit and ID.
			unit.ClientRole = role;
			unit.OnEventHandler = new GameCore.CUnit.HandleEventDelegate(role.HandleEvent);
			role.CoreUnit = unit;

			role.UnitID = (int)unit.UnitID;

			GameCore.CUnit curHero = unit.Core.Account.CurHero;
			// Without a current hero no relation can be computed, so list filing and buff replay
			// are skipped.
			if (null == curHero)
				return;

			if (unit.UnitType == EUnitType.EUT_HERO)
			{
				if (unit.UnitID == curHero.UnitID)
				{
					role.gameObject.tag = "Player";
					UserControl.Instance.CurrentHero = role;
					m_oHeroList.Add(role);
				}
				else
				{
					// Friendly heroes go into m_npcList and hostile ones into m_oHeroList.
					if(curHero.GetOriginalRelation(unit) == EBattleRelation.BATTLE_RELATION_AMICABLE)
					{
						m_npcList.Add(role);
					}
					else
					{
						m_oHeroList.Add(role);
					}
				}
			}
			else if (unit.UnitType == EUnitType.EUT_NPC)
			{
				// Only boss, elite and follow NPCs that are hostile to the current hero are
				// listed. ShowDrop and GetNPC rely on that list, so other NPCs never give drops.
				if (unit.NpcType == ENpcType.ENT_BOSS || unit.NpcType == ENpcType.ENT_ELITE_NPC || unit.NpcType == ENpcType.ENT_FOLLOW)
				{
					if (unit.GetOriginalRelation(curHero) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
					{
						m_npcList.Add(role);
					}
				}

				// Boss music starts whatever the boss's relation to the hero.
				if (unit.NpcType == ENpcType.ENT_BOSS)
				{
					SwitchBackgroundAudio(BackgroundAudio.Boss);
				}
			}

			InitUnitBuff(unit, role);
		}

		/// <summary>
		/// Starts every buff already on the unit, so that a role loaded after its buffs were
		/// applied still shows them. Only heroes and boss, elite or follow NPCs are handled.
		/// </summary>
		private void InitUnitBuff(GameCore.CUnit unit, Role role)
		{
			if (unit.UnitType == EUnitType.EUT_HERO || unit.NpcType == ENpcType.ENT_BOSS ||
				unit.NpcType == ENpcType.ENT_ELITE_NPC || unit.NpcType == ENpcType.ENT_FOLLOW)
			{
				core.buff.BuffList buffs = unit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
				if (null != buffs)
				{
					foreach (var buff in buffs)
					{
						role.RoleSkillCaster.BuffStart(buff);
					}
				}
			}
		}

		/// <summary>
		/// Handles EVENT_UNIT_LEAVE. It notifies the per-mode UIs, plays an exit, schedules the
		/// role's destruction and removes it from the tracking lists. The default aniID of -500
		/// means no leave animation.
		/// </summary>
		private void RemoveUnit(GameCore.CUnit unit, int aniID = -500, bool bDisappearSoon = false)
		{
			// The event handler is detached first so the core stops calling into the role even if
			// the method returns early below.
			unit.OnEventHandler = null;
			Role role = unit.ClientRole as Role;
			// With no bound role, for example while the load callback has not yet run, nothing
			// else is cleaned up here.
			if (null == role)
			{
				return;
			}
			
			// The unit drops its role before the role is destroyed, so later lookups through
			// ClientRole see null.
			unit.ClientRole = null;

			if (IsOnlineCampaign() || IsShenDiaoMap())
			{
				// Only living heroes are taken off the hero bar. A dead hero's head is left as it
				// is.
				if (null != m_heroButton && unit.UnitType == EUnitType.EUT_HERO && !role.RoleAttribute.IsDead)
				{
					m_heroButton.OnUnitLeave(unit);
				}
			}
			
			if (IsBattleField())
			{
				if (unit.UnitType == EUnitType.EUT_HERO && !role.RoleAttribute.IsDead)
				{
					if (Pk3v3Team1.Contains(unit) && null != m_heroButton)
					{
						m_heroButton.OnUnitLeave(unit);
					}
					else if (Pk3v3Team2.Contains(unit) && null != m_heroButton4)
					{
						m_heroButton4.OnUnitLeave(unit);
					}
				}
			}

			if (IsJYZ() && unit.UnitType == EUnitType.EUT_HERO && !role.RoleAttribute.IsDead)
			{
				if (IsSpectator)
				{
					SpectatorUI.Instance.OnLeave(unit);
				}
				else
				{
					JYZHeadUI.Instance.OnLeave(unit);
				}

			}

			if (IsPK2V2() || IsNewPK2V2())
			{
				if (unit.UnitType == EUnitType.EUT_HERO && Pk2v2CacheList.Contains(unit))
				{
					Pk2v2CacheList.Remove(unit);
				}
			}

			// A living hero plays its exit. Any other unit plays the given animation only when
			// aniID is above -100, so the default -500 skips it.
			if (unit.UnitType == EUnitType.EUT_HERO && !role.RoleAttribute.IsDead)
			{
				role.HideShadowProjecter();
				role.Exit();
			}
			else if (aniID > -100)
			{
				role.PlaySomeAniByID(aniID);
			}

			// Example: a boss is destroyed after 5 s, birth and drop objects at once, and
			// everything else after 2 s. bDisappearSoon forces 0 for any unit.
			float delay = 2.0f;
			if (unit.NpcType == ENpcType.ENT_BOSS)
			{
				delay = 5.0f;
			}
			else if (unit.NpcType == ENpcType.eNT_BirthObj || unit.NpcType == ENpcType.eNT_DropObj)
			{
				delay = 0.0f;
			}

			if (bDisappearSoon)
			{
				delay = 0.0f;
			}
			
			role.Destroy(delay);

			if (m_oHeroList.Contains(role))
			{
				m_oHeroList.Remove(role);
			}

			// Clearing the own hero ends control of it. Every other role is also taken out of the
			// NPC list and the off-screen arrows.
			if (UserControl.Instance.CurrentHero == role)
			{
				UserControl.Instance.CurrentHero = null;
			}
			else
			{
				if (NPCList.Contains(role))
				{
					NPCList.Remove(role);
				}
				if (null != m_ArrowUI)
				{
					m_ArrowUI.RemoveArrow(role);
				}
			}
		}

		/// <summary>
		/// Handles EVENT_DOOR_CHANGE. It creates the door effect for the ID on first use, places
		/// and orients it, stretches its X scale to LandScape, and shows it only while the door is
		/// closed.
		/// </summary>
		private void ChangeDoor(GameCore.CEvent poEvent)
		{
			CDoorChangeEvent doorEvent = poEvent as CDoorChangeEvent;
			if (!m_doors.ContainsKey(doorEvent.DoorID))
			{
				// The effect starts inactive, so it is never seen before the transform below has
				// been set.
				var door = ResMgr.Instance.Load("Fx/DoorFx") as GameObject;
				door.SetActive(false);
				m_doors.Add(doorEvent.DoorID, door);
			}
			GameObject trap = m_doors[doorEvent.DoorID];
			trap.transform.position = SceneUtility.Instance.GetGroundPosition(doorEvent.X, doorEvent.Y);
			trap.transform.rotation = Quaternion.Euler(0, doorEvent.Angle, 0);
			trap.transform.localScale = new Vector3(doorEvent.LandScape, trap.transform.lossyScale.y, trap.transform.lossyScale.z);
			trap.SetActive(doorEvent.IsClose);

			IsDoorClose = doorEvent.IsClose;
			// A closed door asks for Regular music and an open one for Normal. While boss music
			// plays, only the open door's Normal request can replace it.
			SwitchBackgroundAudio(doorEvent.IsClose ? BackgroundAudio.Regular : BackgroundAudio.Normal);
		}

		/// <summary>
		/// Destroys every door effect and empties the map, so the next battle creates fresh ones.
		/// </summary>
		private void DestoryAllDoors()
		{
			foreach (GameObject door in m_doors.Values)
			{
				Object.Destroy(door);
			}
			m_doors.Clear();
		}

		/// <summary>
		/// Example: the boss appears, giving Boss. A door then closes and asks for Regular, which
		/// is ignored. When the door opens and asks for Normal, the map music comes back. Normal
		/// and Regular play the same map track.
		/// </summary>
		private void SwitchBackgroundAudio(BackgroundAudio audio)
		{
			if (m_curAudio == BackgroundAudio.Boss && audio != BackgroundAudio.Normal)
			{
				return;
			}

			switch (audio)
			{
				case BackgroundAudio.Normal:
				case BackgroundAudio.Regular:
					// m_currentMap must be set here. The map track is started with a third
					// argument of 2 and the boss track with 1.
					AudioManager.Instance.PlayBackground(m_currentMap.m_strBackgoundMusic, BG_Music_Volume, 2f);

					break;

				case BackgroundAudio.Boss:
					AudioManager.Instance.PlayBackground(m_currentMap.m_strBossMusic, BG_Music_Volume, 1f);
					break;
			}

			m_curAudio = audio;
		}

		/// <summary>
		/// Shows the "Dead" panel only in online campaign or ShenDiao maps, and only when the dead
		/// role is the one currently controlled.
		/// </summary>
		public void ShowDeadMyselfTip(Role role)
		{
			if (IsOnlineCampaign() || IsShenDiaoMap())
			{
				if (null != BattleUI && role == UserControl.Instance.CurrentHero)
				{
					Transform tipDead = BattleUI.transform.Find("Dead");
					tipDead.gameObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Shows a gradient-coloured tip, red by default and blue on request. The tip object is
		/// created once under UIAttach and found again by its clone name on later calls.
		/// </summary>
		public void ShowTip(string tip, bool isBlue = false)
		{
			Transform tipTransform = Client.Instance.UIAttach.transform.Find("UI_Battle_Tips(Clone)");
			if (tipTransform == null)
			{
				var cur = Client.UIProxy.AttachtUI("UI/Battle/UI_Battle_Tips", Client.Instance.UIAttach);
				tipTransform = cur.transform;
			}
			// Turning the object off and on again makes Unity repeat its disable and enable steps
			// for every tip, even when the same object is reused.
			tipTransform.gameObject.SetActive(false);
			tipTransform.gameObject.SetActive(true);
			var label = tipTransform.transform.Find("Title02/bg01").gameObject;

			if (isBlue)
			{
				Client.UIProxy.SetLabelGradientColor(label, tip, BlueColorTop, BlueColorBottom);
			}
			else
			{
				Client.UIProxy.SetLabelGradientColor(label, tip, RedColorTop, RedColorBottom);
			}
		}

		/// <summary>
		/// Creates a new notice on each call, writes the same text into all three labels, and
		/// destroys the notice after 1.5 s.
		/// </summary>
		public void ShowNotice(string notice)
		{
			var notice1 = Client.UIProxy.AttachtUI("UI/Battle/UI_Battle_Notice", BattleUI);
			var label1 = notice1.transform.Find("Title02/bg01").gameObject;
			var label2 = notice1.transform.Find("Title02/bg01/sd").gameObject;
			var label3 = notice1.transform.Find("Title02/bg02").gameObject;
			Client.UIProxy.SetLabelText(label1, notice);
			Client.UIProxy.SetLabelText(label2, notice);
			Client.UIProxy.SetLabelText(label3, notice);

			Object.Destroy(notice1, 1.5f);
		}

		/// <summary>
		/// Starts the coroutine on Client.Instance, because this class is not a MonoBehaviour.
		/// </summary>
		public void DelayShowStartFx(float delay)
		{
			Client.Instance.StartCoroutine(DoShowStartFx(delay));
		}

		/// <summary>
		/// Waits the given seconds, then shows the battle start effect for 5 s.
		/// </summary>
		private IEnumerator DoShowStartFx(float delay)
		{ 
			yield return new WaitForSeconds(delay);
			GameObject startFx = Client.UIProxy.AttachtUI("Fx/UI/Fx_UI_BattleStart", BattleUI);
			Object.Destroy(startFx, 5.0f);
		}

		private void ShowStartFx()
		{
			GameObject startFx = Client.UIProxy.AttachtUI("Fx/UI/Fx_UI_BattleStart", BattleUI);
			Object.Destroy(startFx, 5.0f);
		}

		private void ShowTipTopRight(string tip)
		{
		}

		/// <summary>
		/// Passes the three core events this state handles to their methods. Any other event type
		/// is ignored.
		/// </summary>
		private void HandleEvent(GameCore.CEvent poEvent)
		{
			switch (poEvent.EventType)
			{
				case EEventType.EVENT_NEW_UNIT:
					NewUnit(poEvent.Entity);
					break;
				case EEventType.EVENT_UNIT_LEAVE:
					RemoveUnit(poEvent.Entity, ((CUnitLeaveEvent)poEvent).m_nAniID, ((CUnitLeaveEvent)poEvent).m_bDisappearSoon);
					break;
				case EEventType.EVENT_DOOR_CHANGE:
					ChangeDoor(poEvent);
					break;
			}
		}

		/// <summary>
		/// RPC reply handler for pings. The sent value is DateTime.Ticks, in 100 ns units, so
		/// dividing the difference by 10000 gives milliseconds. Example: 1,500,000 ticks elapsed
		/// gives 150 ms, which is yellow because it is at least PingHigh and below PingMiddle.
		/// </summary>
		private void OnPing(uint rpcID, object oArg1, object oRes1, object oRes2)
		{
			m_isPingComeback = true;
			var arg = (PingArg)oArg1;
			ulong ms = arg.m_qwSendTimeMS;
			ulong newms = (ulong)System.DateTime.Now.Ticks;
			ulong delay = (newms - ms) / 10000UL;
			string des = string.Format("{0} ms", delay);
			if (delay < PingHigh)
			{
				Client.UIProxy.SetLabelText(m_webPingObj, des, Color.green);
			}
			else if (delay < PingMiddle)
			{
				Client.UIProxy.SetLabelText(m_webPingObj, des, Color.yellow);
			}
			else if (delay < 1000)
			{
				Client.UIProxy.SetLabelText(m_webPingObj, des, Color.red);
			}
			else
			{
				Client.UIProxy.SetLabelText(m_webPingObj, ">1000 ms", Color.red);
			}
		}

		/// <summary>
		/// Runs only when a ping label exists. Every PingFreq seconds it sends a ping stamped with
		/// the current ticks. If the previous reply has not returned, the label first shows
		/// "&gt;1000 ms".
		/// </summary>
		private void UpdateNetworkStatus()
		{
			if (null != m_webPingObj)
			{
				if (m_curTime >= PingFreq)
				{
					if (!m_isPingComeback)
					{
						Client.UIProxy.SetLabelText(m_webPingObj, ">1000 ms", Color.red);
					}

					CoreProxy.GetGameCore().CallPingRpc((ulong)System.DateTime.Now.Ticks);
					// The timer is reset only when a ping is sent. Time is added only on frames
					// that do not send.
					m_curTime = 0f;
					m_isPingComeback = false;
				}
				else
				{
					m_curTime += Time.deltaTime;
				}
			}
		}

		/// <summary>
		/// The scene reports remaining time in milliseconds. Example: 95000 ms gives 95 s, shown as
		/// "01:35". Below 30 s the label animates in red, at 0 it stops and turns white, and at 30
		/// s or more any running animation is stopped.
		/// </summary>
		private void UpdateRemainTime()
		{
			if (null != m_remianTimeObj)
			{
				// Remain time
				CScene scene = CSingletonCore.Instance().Core.Scene;
				int curTime = scene.GetRemainTime() / 1000;
				if (m_remianTime != curTime)
				{
					m_remianTime = curTime;
					int minute = curTime / 60;
					int sec = curTime % 60;
					string strTime = MultiLang.GetTextF("{0:D2}:{1:D2}", minute, sec);
					Client.UIProxy.SetLabelText(m_remianTimeObj, strTime);
				}
				if (curTime < 30 && !m_remianTimeObj.animation.isPlaying)
				{
					m_remianTimeObj.animation.Play();
					Client.UIProxy.SetLabelColor(m_remianTimeObj, Color.red);
				}
				if (curTime == 0)
				{
					m_remianTimeObj.animation.Stop();
					Client.UIProxy.SetLabelColor(m_remianTimeObj, Color.white);
				}
				else if (curTime >= 30)
				{
					if (m_remianTimeObj.animation.isPlaying)
					{
						m_remianTimeObj.animation.Stop();
						Client.UIProxy.SetLabelColor(m_remianTimeObj, Color.white);
					}
				}
			}
		}

		/// <summary>
		/// Two modes. Arena and champion players count down from the start buff. Every other map
		/// counts down from the config's fight start time. When the count reaches zero, control and
		/// skills are enabled, the pause UI is shown and the core is told the countdown is over.
		/// </summary>
		private void UpdateCountDown()
		{
			if (IsOnlineArena() || (IsChampion() && !IsChampionSpectator))
			{
				// The start effect fires once, on the first frame at or below 3 s, and only when
				// Enter chose state 1.
				if (m_oaCountDown <= 3.0f && m_oaLastThreeSecond == 1)
				{ 
					ShowStartFx();
					m_oaLastThreeSecond = 2;
				}

				if (m_oaCountDown >= -1.0f)
				{
					if (null != m_countdownObj)
					{
						if (UseBuffCount && m_buffForCount != null)
						{
							// The buff time is shifted back by one second. Example: LeftTime 4500
							// ms gives 3.5 s, and the ceiling makes the label show 4.
							int leftime = (int)m_buffForCount.LeftTime - 1000;
							if (leftime <= 0)
							{
								m_buffForCount = null;
								m_oaCountDown = 0f;
							}
							else
							{
								m_oaCountDown = (float)leftime / 1000f;
							}
						}
						else if (UseBuffCount && m_buffForCount == null && m_oaCountDown > 0f)
						{
							m_oaCountDown = 0f;
						}
						else
						{
							// Uses unscaled time so a paused or slowed time scale does not stretch
							// the countdown.
							m_oaCountDown -= Time.unscaledDeltaTime;
						}

						int count = Mathf.CeilToInt(m_oaCountDown);
						// The label is hidden once the start effect has played (state 2) or when
						// the value falls below 0.
						m_countdownObj.SetActive(count >= 0 && m_oaLastThreeSecond < 2);
						if (count > 0)
						{
							if (null != m_heroButton)
							{
								// Hero switching stays locked while the count runs, but movement
								// is allowed.
								m_heroButton.Enable = false;
							}
							UserControl.Instance.Enable = true;

							if (m_oaLastThreeSecond < 2)
							{
								Client.UIProxy.SetLabelText(m_countdownObj, MultiLang.GetTextF("倒计时 {0}", count));
							}
						}
						else
						{
							if (m_oaLastThreeSecond < 2)
							{
								Client.UIProxy.SetLabelText(m_countdownObj, MultiLang.GetText("战斗开始"));
							}
							UserControl.Instance.Enable = true;
							if (null != m_skillButton)
							{
								m_skillButton.Enable = true;
							}
							if (null != m_heroButton)
							{
								m_heroButton.Enable = true;
							}
							// m_pauseUI is used without a null check. InitUI always creates it.
							m_pauseUI.Show();
							CoreProxy.OnCountdownOver();
						}
					}
				}
			}
			else if (m_countdown >= -1.0)
			{
				if (null != m_countdownObj)
				{
					m_countdown -= Time.deltaTime;
					int count = Mathf.CeilToInt(m_countdown);
					m_countdownObj.SetActive(count >= 0);
					if (count <= 0)
					{
						// Player control is enabled only on non-PVP maps and only for players, not
						// spectators.
						UserControl.Instance.Enable = (!IsPVPMap() && !(IsJYZ() && IsSpectator) && !(IsChampion() && IsChampionSpectator));
						if (null != m_skillButton)
						{
							m_skillButton.Enable = true;
						}
						if (null != m_pauseUI)
						{
							m_pauseUI.Show();
						}
						CoreProxy.OnCountdownOver();
					}
				}
			}
		}
		/// <summary>
		/// Picks the transform the camera follows. The controlled hero comes first. Otherwise
		/// spectator modes return the watched or living unit. If the player's hero is dead, the
		/// first living, loaded unit from the mode's hero list is used. Returns null when nothing
		/// qualifies.
		/// </summary>
		public Transform GetCameraTarget()
		{
			if( UserControl.Instance.CurrentHero != null ) return UserControl.Instance.CurrentHero.transform;
			
			CCore core = CoreProxy.GetGameCore();
			List<CUnit> roles = null;
			if (IsTaoHua() || IsEnChou())
			{
				roles = core.Account.BattleHeros;
			}
			else if (IsOnlineCampaign() || IsGuildBoss() || IsSummonBoss() || IsShenDiaoMap() || IsCampWar())
			{
				roles = core.Account.TeamHeros;
			}
			else if (IsBattleField())
			{
				roles = Pk3v3Team1;
			}
			else if (IsGuildWar())
			{
				roles = core.GuildProcessor.GetMyUnits();
			}
			else if (IsCampaign() && IsChampionSpectator) // 冠军赛观战
			{
				if (null != SpectatorUI.Instance)
				{
					CUnit unit = SpectatorUI.Instance.CurrentUnit;
					if (null != unit)
					{
						Role role = unit.ClientRole as Role;
						if (null != role)
						{
							return role.transform;
						}
					}
				}
			}
			else if (IsJYZ())
			{
				if (IsSpectator)
				{
					if (null != SpectatorUI.Instance)
					{
						var cur = SpectatorUI.Instance.CurrentUnit;
						if (null != cur)
						{
							Role role = cur.ClientRole as Role;
							if (null != role)
							{
								return role.transform;
							}
						}
					}
				}
				else
				{
					if (null != JYZHeadUI.Instance)
					{
						var cur = JYZHeadUI.Instance.GetAliveUnit();
						if (null != cur)
						{
							Role role = cur.ClientRole as Role;
							if (null != role)
							{
								return role.transform;
							}
						}
					}
				}
			}
			else if (IsNewPK2V2())
			{
				if (null != m_heroButton)
				{
					var cur = m_heroButton.GetTeamMate();
					if (null != cur)
					{
						Role role = cur.ClientRole as Role;
						if (null != role)
						{
							return role.transform;
						}
					}
				}
			}
			// The hero list is used only when the player's own hero exists and is dead. A living
			// hero without a role gives no target here.
			if (null != roles)
			{
				CUnit curHero = core.Account.CurHero;
				if (null != curHero && curHero.UnitState == EUnitState.EUS_DEAD)
				{
					for (int i = 0; i < roles.Count; ++i)
					{
						CUnit unit = roles[i];
						if (null == unit)
							continue;
						if (unit != curHero && unit.UnitState != EUnitState.EUS_DEAD)
						{
							Role role = unit.ClientRole as Role;
							if (null != role)
							{
								return role.transform;
							}
						}
					}
				}
			}
			else if (IsChampion() && IsChampionSpectator)
			{
				CUnit unit = SpectatorUI.Instance.CurrentUnit;
				if (null != unit)
				{
					Role role = unit.ClientRole as Role;
					if (null != role)
					{
						return role.transform;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Call after CurrentMap is set, because the drop lookup and the countdown read
		/// m_currentMap directly. Resets the per-battle counters and subscribes to core events.
		/// </summary>
		public void Enter()
		{
			// Mobile builds run battles at 60 fps. Exit sets 30 again.
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				Application.targetFrameRate = 60;
			}

			// Registers the finish handlers for each match type against the protocol IDs the core
			// uses.
			GameCore.CSingletonCore.Instance().Core.AddProtocolHandlerDelegate(623U, new ProtocolHandlerDelegate(MessageHandler.Instance.FinishTianTi));
			GameCore.CSingletonCore.Instance().Core.AddProtocolHandlerDelegate(884U, new ProtocolHandlerDelegate(MessageHandler.Instance.FinishPK3V3));
			GameCore.CSingletonCore.Instance().Core.AddProtocolHandlerDelegate(1195U, new ProtocolHandlerDelegate(MessageHandler.Instance.FinishPK2V2));
			GameCore.CSingletonCore.Instance().Core.AddProtocolHandlerDelegate(1402U, new ProtocolHandlerDelegate(MessageHandler.Instance.FinishChampion));
			GameCore.CSingletonCore.Instance().Core.AddProtocolHandlerDelegate(1106U, new ProtocolHandlerDelegate(MessageHandler.Instance.FinishShenDiao));

			ToLeave = false;
			CurrentPriorHero = EHeroType.EHERO_TYPE_INVALIDE;
			m_npcList.Clear();
			m_oHeroList.Clear();

			m_dropInfo = null;
			m_goldNum = 0;
			m_itemNum = 0;
			m_npcCount = 0;

			// Only room scenes report an NPC count. Elsewhere it stays 0, and ShowDrop then gives
			// nothing.
			GameCore.CSceneController curController = GameCore.CSingletonCore.Instance().Core.Scene.SceneController;
			if (curController is GameCore.CRoomSceneController)
			{
				GameCore.CRoomSceneController roomCurController = curController as GameCore.CRoomSceneController;
				m_npcCount = roomCurController.GetAllNpcCount();
			}
			// Gold and item totals are copied so ShowDrop can hand them out until they run out.
			m_dropInfo = GameCore.CSingletonCore.Instance().Core.GetBattleDrop(m_currentMap.ID);
			if (null != m_dropInfo)
			{
				m_goldNum = m_dropInfo.m_nGold;
				m_itemNum = m_dropInfo.m_oItems.Count;
			}

			// Exit removes this handler with a new delegate to the same method, which C# treats as
			// equal.
			CoreProxy.RegisterEventHandler(new CoreCallBack.HandleEventDelegate(HandleEvent));

			SwitchBackgroundAudio(BackgroundAudio.Normal);

			// The fight start time doubles as the plain countdown. A value of 3 or 4 shows the
			// start effect straight away, except on arena and champion maps, which time it from
			// the buff.
			m_countdown = (float)m_currentMap.m_wFightStartTime;
			if (m_countdown == 3f || m_countdown == 4f)
			{
				if (!IsOnlineArena() && !IsChampion())
				{
					ShowStartFx();
				}
			}

			// Input and skills stay locked until UpdateCountDown finds the countdown finished.
			UserControl.Instance.Enable = false;
			if (null != m_skillButton)
			{
				m_skillButton.Enable = false;
			}

			if (IsOnlineArena() || (IsChampion() && !IsChampionSpectator))
			{
				m_buffForCount = null;
				m_oaCountDown = 0f;
				CUnit curHero = CoreProxy.GetGameCore().Account.CurHero;

				if (curHero != null)
				{
					BuffList buffs = curHero.GetComponent(EUnitComponentType.BuffList) as BuffList;
					if (null != buffs)
					{
						// The buff ID to look for comes from global config entry 1.
						uint defenseBuffID = CoreProxy.GetGameCore().TableMgr.GlobalTable.GetGlobalCfg(1).m_dwTianTiStartBattleBuffID;
						m_buffForCount = buffs.FindBuffByID((ushort)defenseBuffID);
						if (null != m_buffForCount)
						{
							m_oaCountDown = (float)m_buffForCount.LeftTime / 1000f;
						}
					}
				}

				// Example: a buff with 5000 ms left gives 5 s and state 1, so the effect plays at
				// 3 s. A buff with 2000 ms left, or no buff, gives state 0 and no effect.
				m_oaLastThreeSecond = (m_oaCountDown <= 3f) ? 0 : 1;	// 先让判断通不过
			}
		}

		/// <summary>
		/// Called once per frame. Skips all work while ToLeave is true, which covers the time
		/// before Enter and after it is set again, and while no scene exists.
		/// </summary>
		public void Update()
		{
			if (ToLeave || null == CSingletonCore.Instance().Core.Scene)	//场景结束再创建房间，会导致无法正常退出
				return;

			if (null != UserControl.Instance.CurrentHero)
			{
				UserControl.Instance.Update();

				if (!IsPVPMap())
				{
					IAttributes attr = UserControl.Instance.CurrentHero.RoleAttribute;
					float curHP = attr[EAttribute.ATTR_HP];
					float maxHP = attr[EAttribute.ATTR_MAX_HP];
					// Example: 150 HP out of 1000 is 0.15, below 0.2, so the warning object is
					// created once and shown. It is hidden again when HP recovers.
					if (curHP / maxHP < 0.2f)
					{
						if (null == m_warnTimeObj)
						{
							m_warnTimeObj = Client.UIProxy.AttachtUI("UI/Battle/UI_Battle_TimeOver", BattleUI);
						}
						if (!m_warnTimeObj.activeInHierarchy)
						{
							m_warnTimeObj.SetActive(true);
						}
					}
					else
					{
						if (null != m_warnTimeObj && m_warnTimeObj.activeInHierarchy)
						{
							m_warnTimeObj.SetActive(false);
						}
					}
				}
			}

			// Network, remaining time and countdown are updated before the UI pieces, so the UI
			// reads this frame's enable states.
			UpdateNetworkStatus();
			UpdateRemainTime();
			UpdateCountDown();
			if (null != m_heroButton)
			{
				m_heroButton.UpdateHeroUI();
			}
			if (null != m_heroButton2)
			{
				m_heroButton2.UpdateHeroUI();
			}
            if (null != m_heroButton3)
            {
                m_heroButton3.UpdateHeroUI();
            }
			if (null != m_heroButton4)
			{
				m_heroButton4.UpdateHeroUI();
			}
			if (null != m_skillButton)
			{
				m_skillButton.UpdateSkillUI();
			}
			if (null != m_missionUI)
			{
				m_missionUI.Update();
			}
			if (null != m_hudUI)
			{
				m_hudUI.UpdateHudUI();
			}
			if (null != m_ArrowUI)
			{
				m_ArrowUI.UpdateArrow();
			}
			if (null != m_comboUI)
			{
				m_comboUI.UpdateComboUI();
			}

			if (m_bossController != null)
			{
				m_bossController.Update();
			}

			if (null != m_pauseUI)
			{
				m_pauseUI.UpdateVideoTimer();
			}
		}

		/// <summary>
		/// Tears down battle UI state and handlers. Most UI pieces are only dropped, while the top
		/// menu, skill bar, arrows and boss controller get explicit cleanup.
		/// </summary>
		public void Exit()
		{
			if (null != m_pauseUI)
			{
				m_pauseUI.StopVedio();
			}

			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				Application.targetFrameRate = 30;
			}

			// A new delegate to the same method compares equal, so this removes the handler Enter
			// added.
			CoreProxy.UnRegisterEventHandler(new CoreCallBack.HandleEventDelegate(HandleEvent));

			DestoryAllDoors();

			m_hudUI = null;
			m_missionUI = null;
			if (null != m_topMenu)
			{
				m_topMenu.UnInit();
				m_topMenu = null;
			}
			if (null != m_skillButton)
			{
				m_skillButton.UnInit();
				m_skillButton = null;
			}
			m_pauseUI = null;
			m_comboUI = null;
			if (null != m_ArrowUI)
			{
				m_ArrowUI.Destroy();
				m_ArrowUI = null;
			}
			if (m_bossController != null)
			{
				m_bossController.Destroy();
			}

			m_heroButton = null;
			m_heroButton2 = null;
			m_heroButton3 = null;
			m_heroButton4 = null;
			m_bossController = null;

			m_npcList.Clear();
			m_oHeroList.Clear();
			SkillIndicatorPool.Instance.Clear();
			CurrentPriorHero = EHeroType.EHERO_TYPE_INVALIDE;

			m_countdown = -1f;
			m_countdownObj = null;
			m_remianTimeObj = null;
			m_warnTimeObj = null;
			m_remianTime = 0;

			m_webTypeObj = null;
			m_webPingObj = null;

			// Removes the ping handler and chat handler whether or not InitUI added them.
			GameCore.CSingletonCore.Instance().Core.RemoveRpcHandlerDelegate(645U, new RpcHandlerDelegate(OnPing));
			GameCore.CSingletonCore.Instance().Core.MessageDispatcher.RemoveHandler(MessageType.ChatMsgComing, OnChatMsgComing);
		}

		/// <summary>
		/// Renders the main camera into a texture scaled to baseHeight while keeping the screen's
		/// aspect ratio. Example: baseHeight 720 on a 1920x1080 screen gives factor 0.667 and a
		/// 1280x720 texture.
		/// </summary>
		public void InitRenderTexture(float baseHeight, int depth)
		{
			if (null == m_rt)
			{
				float factor = baseHeight / Screen.height;
				int width = Mathf.RoundToInt(Screen.width * factor);
				int height = Mathf.RoundToInt(Screen.height * factor);
				m_rt = new RenderTexture(width, height, depth);
				m_rt.name = "MainScreen";
			}

			// A texture that was released, or whose contents were lost, reports false and is
			// created again here.
			if (!m_rt.IsCreated())
			{
				m_rt.Create();
			}

			if (null == m_uiRT)
			{
				// The full-screen UI that shows the texture is created once and reused until
				// ReleaseRenderTexture destroys it.
				m_uiRT = Client.UIProxy.AttachtUI("UI/Standalone/UI_MainScreen", Client.Instance.UIRoot);
				Client.UIProxy.SetRenderTexture(m_uiRT, m_rt);
			}

			Camera mainCam = Camera.main;
			mainCam.targetTexture = m_rt;
		}

		/// <summary>
		/// Frees the texture's GPU memory but keeps the object, so the next InitRenderTexture
		/// recreates it at the same size.
		/// </summary>
		public void ReleaseRenderTexture()
		{
			if (null != m_rt)
			{
				m_rt.Release();
			}
			if (null != m_uiRT)
			{
				UnityEngine.Object.Destroy(m_uiRT);
				m_uiRT = null;
			}
		}

		/// <summary>
		/// Adds and configures GameCamera only once per camera object. A camera that already has
		/// one is left untouched.
		/// </summary>
		public void InitCamera()
		{
			GameObject mainCamera = Camera.main.gameObject;
			if (null == mainCamera.GetComponent<GameCamera>())
			{
				float cameraScale = (float)Screen.width / (float)Screen.height;
				// On 4:3 screens the field of view is scaled by 16/9 × 3/4. Example: 60 becomes
				// 80.
				if (Mathf.Abs(cameraScale - 4.0f / 3f) < 0.001f)
				{
					float fov = mainCamera.camera.fieldOfView;
					float newFov = fov * 16f / 9f * 3f / 4f;
					mainCamera.camera.fieldOfView = newFov;
				}
				GameCamera cameraController = mainCamera.AddComponent<GameCamera>();
				// The map's maximum distance is used, and the camera starts there, only when it
				// exceeds the controller's minimum.
				if (m_currentMap.m_fCameraMaxDistance > cameraController.MinDistance)
				{
					cameraController.MaxDistance = m_currentMap.m_fCameraMaxDistance;
					cameraController.Distance = cameraController.MaxDistance;
				}

				// Maps with a camera cutscene get a fixed camera and return before the target
				// position is set.
				if (string.Empty != m_currentMap.m_strCameraCutScene)
				{
					cameraController.FixedCamera = true;
					cameraController.IsFromCutscene = true;
					return;
				}
				else if(IsPVPMap() || m_currentMap.m_oCameraParam.m_fX != 0 || m_currentMap.m_oCameraParam.m_fY != 0 || m_currentMap.m_oCameraParam.m_fZ != 0)
				{
					cameraController.Distance = m_currentMap.m_oCameraParam.m_fZ != 0 ? m_currentMap.m_oCameraParam.m_fZ : 16f;
					if( m_currentMap.m_oCameraParam.m_fX != 0 || m_currentMap.m_oCameraParam.m_fY != 0 )
						cameraController.OriginRotation = new Vector2(m_currentMap.m_oCameraParam.m_fX, m_currentMap.m_oCameraParam.m_fY);
					cameraController.FixedCamera = true;
				}

				cameraController.SetTargetPosition(SceneUtility.Instance.GetGroundPosition(
					m_currentMap.BornPosition.m_fX, m_currentMap.BornPosition.m_fZ));
			}
		}

		/// <summary>
		/// Builds the battle HUD for the current map type and resets per-battle team state.
		/// Different map types get different hero bars, top menus, ping labels, chest manager and
		/// chat channels. It fills the field references that Update and UpdateCountDown later use.
		/// </summary>
		public void InitUI(GameObject battleUI, object leaveSceneCallback)
		{
			CCore core = GameCore.CSingletonCore.Instance().Core;
			CurUnitCache = null;
			BattleUI = battleUI;
			LeaveSceneCallback = leaveSceneCallback;
			m_countdownObj = battleUI.transform.Find("Tip_CountDown").gameObject;

			#region 处理限制技能图标
			if (core.Account.GetLevel() >= HideRestrainLevel || IsGuildBoss() || IsTaoHua())
			{
				GameObject restrain = battleUI.transform.Find("AP_Control/Control/Restrain").gameObject;
				restrain.SetActive(false);
			}
			#endregion


			#region 处理精英组队
			// In JYZ matches the player is a spectator unless their account is in the scene's
			// queue team list. MyTeamId comes from that entry and is 0 for spectators.
			if (IsJYZ())
			{
				IsSpectator = true;
				MyTeamId = 0u;
				ulong accountId = core.GetAccount().GetAccountID();

				List<CQueueTeamInfo> teamList = core.Scene.m_oVecQueueTeamInfo;
				for (int i = 0; i < teamList.Count; ++i)
				{
					CQueueTeamInfo ti = teamList[i];
					if (ti.m_qwAccountID == accountId)
					{
						IsSpectator = false;
						MyTeamId = ti.m_dwBattleTeamID;
						break;
					}
				}

				if (IsSpectator)
				{
					BattleUI.AddComponent<SpectatorUI>();
				}
				else
				{
					BattleUI.AddComponent<JYZHeadUI>();
				}

				BattleUI.AddComponent<JYZBulletScreen>();
			}
			else
			{
				IsSpectator = false;
			}

			// 处理冠军赛
			if (IsChampion())
			{
				IsChampionSpectator = true;
				ulong accountId = core.GetAccount().GetAccountID();

				List<CQueueTeamInfo> teamList = core.Scene.m_oVecQueueTeamInfo;
				for (int i = 0; i < teamList.Count; ++i)
				{
					CQueueTeamInfo ti = teamList[i];
					if (ti.m_qwAccountID == accountId)
					{
						IsChampionSpectator = false;
						break;
					}
				}

				if (IsChampionSpectator)
				{
					BattleUI.AddComponent<SpectatorUI>();
				}

				BattleUI.AddComponent<JYZBulletScreen>();
			}
			else
			{
				IsChampionSpectator = false;
			}

			#endregion
			
			if (IsSummonBoss())
			{
				BattleUI.AddComponent<FriendBossDamageRankUI>();
			}


			//游戏暂停
			m_pauseUI = new PvePauseUI();
			m_pauseUI.Initialize(battleUI.transform);

			// Battlefield and 2v2 team lists are rebuilt by NewUnit for every battle, so they are
			// cleared before units arrive.
			if (IsBattleField())
			{
				HorseUnit = null;
				m_Pk3v3TempTeam1.Clear();
				Pk3v3Team1.Clear();
				Pk3v3Team2.Clear();
			}

			if (IsPK2V2() || IsNewPK2V2())
			{
				Pk2v2CacheList.Clear();
			}

			CheckShowHeroChangeTip();
			// Battlefield and guild war start with empty hero lists. Battlefield heads are added
			// as units arrive.
			List<CUnit> heros = null;
			if (IsOnlineCampaign() || IsShenDiaoMap())
			{
				heros = core.Account.TeamHeros;
			}
			else if (IsBattleField())
			{
				heros = new List<CUnit>();
			}
			else if (IsGuildWar())
			{
				heros = new List<CUnit>();
			}
			else
			{
				heros = core.Account.BattleHeros;
			}

			List<CUnit> myUnits = null;
			if (IsGuildWar())
			{
				// 不允许替换英雄
				List<CUnit> allHeros = core.Account.BattleHeros;
				myUnits = new List<CUnit>();
				foreach (var c in allHeros)
				{
					if (null == c || null == c.HeroInfo)
					{
						Logger.LogError("Get unit failed");
						continue;
					}

					myUnits.Add(c);
				}
			}

			List<HeroInfo> heroInfoList = new List<HeroInfo>();
			List<CUnit> heroUnitList = new List<CUnit>();
			// Units without hero info are logged and skipped, so both lists stay the same length
			// and in the same order.
			foreach (var c in heros)
			{
				if (null == c || null == c.HeroInfo)
				{
					Logger.LogError("Get unit failed");
					continue;
				}

				heroInfoList.Add(c.HeroInfo);
				heroUnitList.Add(c);
			}
			
			if (IsOfflineArena() || IsRealArena())
			{
				m_heroButton3 = new SmallHeroButtonUI();
				m_heroButton3.Initialize(battleUI.transform, heroInfoList, heroUnitList, false);
				m_heroButton = null;
			}
			else if (IsGuildCamp())
			{
				m_heroButton = null;
				m_heroButton3 = null;
			}

			//JYZ观战   冠军赛观战
			else if (IsJYZ() && IsSpectator || IsChampion() && IsChampionSpectator)
			{
				m_heroButton = null;
				m_heroButton3 = null;
			}
			else
			{
				m_heroButton = new HeroButtonUI();
				m_heroButton.Initialize(battleUI.transform, heroInfoList, heroUnitList, false,
					IsOnlineCampaign() || IsBattleField() || IsGuildBoss() || IsGuildWar() || IsShenDiaoMap() || IsNewPK2V2());
				m_heroButton3 = null;
			}
            
			// In guild war the WarUI supplies the remaining-time and network labels instead of the
			// top menu.
			if (IsGuildWar())
			{
				m_warUI = BattleUI.AddComponent<WarUI>();
				m_warUI.m_myUnits = myUnits;
				m_remianTimeObj = m_warUI.RemianTimeObj;
				m_webTypeObj = m_warUI.WebTypeObj;
				m_webPingObj = m_warUI.WebPingObj;
			}

			// PVP, guild camp and spectator modes get no combo, HUD, skill bar or arrows. The
			// hundred-tower map shows its control panel with every button hidden and keeps a
			// mission panel.
			if (IsPVPMap() || IsGuildCamp() || (IsJYZ() && IsSpectator) || (IsChampion() && IsChampionSpectator))
			{
				m_comboUI = null;
				m_hudUI = null;
				m_skillButton = null;
				m_ArrowUI = null;
				if (IsHundredTower())
				{
					GameObject HideBoss = battleUI.transform.FindChild("AP_Control").gameObject;
					HideBoss.SetActive(true);
					HideBoss.transform.FindChild("Control/Collider").gameObject.SetActive(false);
					HideBoss.transform.FindChild("Control/Dodge_bn").gameObject.SetActive(false);
					HideBoss.transform.FindChild("Control/Attack_bn").gameObject.SetActive(false);
					HideBoss.transform.FindChild("Control/Skill").gameObject.SetActive(false);
					HideBoss.transform.FindChild("Control/Restrain").gameObject.SetActive(false);

					m_missionUI = new MissionUI();
					m_missionUI.Initialize(battleUI.transform, true);
				}
				else
				{
					m_missionUI = null;
				}
			}
			else
			{
				m_comboUI = new ComboUI();
				m_comboUI.Initialize(battleUI.transform);

				// The PveHud, which ShowDrop needs, is built only for modes outside this list.
				if (!IsPK2V2() && !IsNewPK2V2() && !IsOnlineArena() && !IsChampion() && !IsBattleField() && !IsGuildWar() && !IsTaoHua() && !IsJYZ())
				{
					m_hudUI = new PveHud();
					m_hudUI.Initialize(battleUI.transform);
				}

				m_skillButton = new SkillButton();
				m_skillButton.Initialize(battleUI.transform);

				m_ArrowUI = new PveArrow();
				m_ArrowUI.Initialize(battleUI.transform);

				m_missionUI = new MissionUI();
				m_missionUI.Initialize(battleUI.transform, false);
			}

			if( IsGuildBoss() )
			{
				m_bossController = new BossControllerUI();
				m_bossController.Initialize(battleUI.transform, heroUnitList);
			}

			if (IsGuildCamp())
			{
				GuildCampUI ui = BattleUI.AddComponent<GuildCampUI>();
				ui.m_unit = heroUnitList[0];
			}

			if (IsOnlineCampaign())
			{
				GuardUI ui = BattleUI.AddComponent<GuardUI>();
			}

			// Enemy bar for arena-type and TaoHua maps. The lists come from the arena controller
			// when the scene has one.
			if (CurrentMapCfg.MapType == EMapType.EMT_OFFLINE_ARENA||
			    CurrentMapCfg.MapType == EMapType.EMT_ONLINE_ARENA|| CurrentMapCfg.m_eMapType == EMapType.EMT_TAOHUA)
			{
				m_heroButton2 = new HeroButtonUI();
				CArenaSceneController controller = CSingletonCore.Instance().Core.Scene.SceneController as CArenaSceneController;
				if (null != controller)
				{
					List<HeroInfo> enemy = controller.GetHeroTeamInfo();
					List<CUnit> units = new List<CUnit>();
					foreach (HeroInfo hi in enemy)
					{
						CUnit unit = controller.GetBattleHeroUnit(hi.m_dwTemplateID);
						if (null == unit)
						{
							enemy.Clear();	// 对应enemy.Count < 3，取假数据
							units.Clear();
							break;
						}
						units.Add(unit);
					}
					m_heroButton2.Initialize(battleUI.transform, enemy, units, true, true);
				}
				else
				{
					m_heroButton2.Initialize(battleUI.transform, null, null, true, true);
				}
				m_heroButton2.Enable = false; 
			}
			else
			{
				m_heroButton2 = null;
			}

			if (IsOfflineArena())
			{
				CArenaSceneController controller = CSingletonCore.Instance().Core.Scene.SceneController as CArenaSceneController;
				if (null != controller)
				{
					List<HeroInfo> enemy = controller.GetHeroTeamInfo();
					List<CUnit> units = new List<CUnit>();
					foreach (HeroInfo hi in enemy)
					{
						CUnit unit = controller.GetBattleHeroUnit(hi.m_dwTemplateID);
						if (null == unit)
						{
							enemy.Clear();	// 对应enemy.Count < 3，取假数据
							units.Clear();
							break;
						}
						units.Add(unit);
					}
					m_heroButton4 = new SmallHeroButtonUI();
					m_heroButton4.Initialize(battleUI.transform, enemy, units, true);
				}
			}
			else if (IsOnlineArena() || (IsChampion() && !IsChampionSpectator) 
				|| IsPK2V2() || IsNewPK2V2() || IsRealArena() || IsBattleField() || IsGuildWar())
			{
				List<HeroInfo> enemy = new List<HeroInfo>();
				List<CUnit> units = new List<CUnit>();

				// Arena-type modes take enemies from the account. Battlefield, guild war and 2v2
				// start empty and are filled later by NewUnit.
				if (!IsBattleField() && !IsGuildWar() && !IsPK2V2() && !IsNewPK2V2())
				{
					List<CUnit> enemyList = core.Account.EnemyHeros;
					foreach (CUnit c in enemyList)
					{
						if (null == c || null == c.HeroInfo)
						{
							Logger.LogError("Get unit failed");
							continue;
						}

						enemy.Add(c.HeroInfo);
						units.Add(c);
					}
				}

				m_heroButton4 = new SmallHeroButtonUI();
				m_heroButton4.Initialize(battleUI.transform, enemy, units, true);
			}
			else
			{
				m_heroButton4 = null;
			}
			
			// Modes with a top menu read the remaining time from it. Guild camp shows no timer,
			// and the remaining modes except guild war use the battle UI's own "Time/Number"
			// label.
			if (IsOfflineArena() || IsRealArena() || IsOnlineArena() || IsChampion() || IsPK2V2() || IsNewPK2V2()
                || IsBattleField() || IsTaoHua() || IsJYZ())
			{
				m_topMenu = new PveTopMenu();
				m_topMenu.Initialize(battleUI.transform);
				m_remianTimeObj = m_topMenu.RemainTime;
			}
			else if (IsGuildCamp())
			{
				m_topMenu = null;
				m_remianTimeObj = null;
			}
			else if(!IsGuildWar())
			{
				m_topMenu = null;
				m_remianTimeObj = battleUI.transform.Find("Time/Number").gameObject;
				m_remianTimeObj.transform.parent.gameObject.SetActive(true);
			}


			// Every mode in this first branch also created m_topMenu in the block above, so its
			// ping labels exist here.
			if (IsOnlineArena() || IsChampion() || IsRealArena() || IsBattleField() || IsPK2V2() || IsNewPK2V2() || IsJYZ())
			{
				m_webTypeObj = m_topMenu.WebType;
				Client.UIProxy.SetLabelText(m_webTypeObj, Client.Instance.GetNetworkDescWithLinkType());
				m_webPingObj = m_topMenu.WebPing;
				GameCore.CSingletonCore.Instance().Core.AddRpcHandlerDelegate(645U, new RpcHandlerDelegate(OnPing));
			}
			else if(IsOnlineCampaign() || IsShenDiaoMap())
			{
				m_webTypeObj = battleUI.transform.Find("Web/WS").gameObject;
				Client.UIProxy.SetLabelText(m_webTypeObj, Client.Instance.GetNetworkDescWithLinkType());
				m_webPingObj = battleUI.transform.Find("Web/Ping").gameObject;
				m_webPingObj.transform.parent.gameObject.SetActive(true);
				GameCore.CSingletonCore.Instance().Core.AddRpcHandlerDelegate(645U, new RpcHandlerDelegate(OnPing));
			}
			else if (IsGuildWar())
			{
				Client.UIProxy.SetLabelText(m_webTypeObj, Client.Instance.GetNetworkDescWithLinkType());
				GameCore.CSingletonCore.Instance().Core.AddRpcHandlerDelegate(645U, new RpcHandlerDelegate(OnPing));
			}
			else
			{
				m_webTypeObj = null;
				m_webPingObj = null;
			}

			// The main hero bar is disabled in these modes.
			if (IsOperateMap() || IsOnlineCampaign() || IsShenDiaoMap())
			{
				if (!IsOfflineArena() && !IsRealArena())
				{
					m_heroButton.Enable = false;
				}
			}

            //JYZ观战  冠军赛观战
			if (IsJYZ() && IsSpectator || IsChampion() && IsChampionSpectator)
			{
				UserControl.Instance.Enable = false;

				m_chestMgr = null;
			}
			else
			{
				UserControl.Instance.Init(battleUI.transform);

				m_chestMgr = new ChestMgr();
				m_chestMgr.Initialize(battleUI.transform);

				speechChannels.Clear();
				if (IsOnlineCampaign() || IsShenDiaoMap())
				{
					speechChannels.Add(4);
				}
				else if (IsGuildBoss() || IsGuildCamp())
				{
					speechChannels.Add(1);
				}
				else if (IsSummonBoss())
				{
					speechChannels.Add(13);
				}
				else if (IsCampWar())
				{
					speechChannels.Add(13);
				}
				else if (IsBattleField())
				{
					speechChannels.Add(7);
				}
				else if (IsGuildWar())
				{
					speechChannels.Add(7);
					speechChannels.Add(9);
				}
				else if (IsPK2V2() || IsNewPK2V2())
				{
					speechChannels.Add(11);
				}

				if (speechChannels.Count > 0)
				{
					var viewObject = Client.UIProxy.AttachtUI("UI/Battle/UI_Battle_Sound", BattleUI);

					Transform saveTransform = viewObject.transform;
					saveTransform.gameObject.SetActive(!IsGuildCamp());
					core.MessageDispatcher.AddHandler(MessageType.ChatMsgComing, OnChatMsgComing);
					// The channel 9 colour tag is added only while the dictionary is empty, so it
					// stays in place for later battles.
					if (0 == channelMessageNGUIColorTags.Count)
					{
						channelMessageNGUIColorTags.Add(9, "[FFFF00]");   //工会战信息
					}

					Transform bnTransform = saveTransform.FindChild("bn");
					Client.UIProxy.EnsureUISpeechButton(bnTransform.gameObject);
					// The main speech button is bound to the first channel in the list.
					Client.UIProxy.SetUISpeechButtonChannel(bnTransform.gameObject,
                        (uint)(speechChannels.Count > 0 ? speechChannels[0] : 0), 0U);
					uiSpeeckMessageArea = saveTransform.FindChild("Messenger_info").gameObject;
					uiSpeeckMessageArea.gameObject.SetActive(false);
					uiSpeechMessageText = uiSpeeckMessageArea.transform.FindChild("Text").gameObject;

					// hide bn 1
					bnTransform = saveTransform.FindChild("bn1");
					bnTransform.gameObject.SetActive(false);
					// In guild war the second button is shown, on channel 9, only for a leader or
					// vice leader.
					if (IsGuildWar())
					{
						saveTransform.localPosition = new Vector3(0f, -218f, 0f);
						bool bflag = (core.GuildProcessor.GetMyTitle() == EGuildTitleType.EGTT_VICE_LEADER ||
									  core.GuildProcessor.GetMyTitle() == EGuildTitleType.EGTT_LEADER);
						if (bflag)
						{
							bnTransform.gameObject.SetActive(true);
							Client.UIProxy.EnsureUISpeechButton(bnTransform.gameObject);
							Client.UIProxy.SetUISpeechButtonChannel(bnTransform.gameObject,
								(uint)9, 0U);
						}
					}
				}
			}
		}

		#region interface for apples
		/// <summary>
		/// True for the arena, zhengba and hundred-tower map types. These maps skip the low-HP
		/// warning and the automatic enabling of player control.
		/// </summary>
		public bool IsPVPMap()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_OFFLINE_ARENA
				|| CurrentMapCfg.MapType == EMapType.EMT_REAL_ARENA
				|| CurrentMapCfg.MapType == EMapType.EMT_REAL_ZHENGBA
				|| CurrentMapCfg.MapType == EMapType.EMT_ONLINE_ARENA
				|| CurrentMapCfg.MapType == EMapType.EMT_ZHENGBA
				|| CurrentMapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS;
		}

		/// <summary>
		/// PVP maps plus PK and TaoHua maps.
		/// </summary>
		public bool IsOperateMap()
		{
			return IsPVPMap() || CurrentMapCfg.MapType == EMapType.PK
				|| CurrentMapCfg.MapType == EMapType.EMT_TAOHUA;
		}
		public bool IsCampaign()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_CAMPAIGN;
		}
		public bool IsShenDiaoMap()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_SHEN_DIAO_MAP_COPY;
		}

		public bool IsOnlineCampaign()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_ONLINE_CAMPAIGN;
		}

		public bool IsGuildBoss()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_GUILD_BOSS;
		}
         
		public bool IsSummonBoss()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_SUMMON_BOSS;
		}

		public bool IsGuildCamp()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_GUILD_CAMP;
		}

		public bool IsCampWar()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_CAMP_WAR;
		}

		/// <summary>
		/// Passes a unit death to the boss controller and the guild war UI when they exist.
		/// </summary>
		public void NotifyUnitDead(UnitDiedMessage m)
		{
			if (null != m_bossController)
			{
				m_bossController.OnUnitDead(m);
			}

			if (null != m_warUI)
			{
				m_warUI.OnUnitDead(m);
			}
		}
        public bool IsBattleField()
        {
            return CurrentMapCfg.MapType == EMapType.EMT_BATTLE_FIELD;
        }

		public bool IsOnlineArena()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_ONLINE_ARENA;
		}

		public bool IsChampion()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_CHAMPION;
		}

		public bool IsOfflineArena()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_REAL_ARENA;
		}
		
		public bool IsRealArena()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_REAL_ZHENGBA;
		}

		public bool IsWuShuang()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_WUSHUANG;
		}

		public bool IsGuildWar()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_GUILD_WAR;
		}

		public bool IsTaoHua()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_TAOHUA;
		}

		public bool IsEnChou()
		{
			return CurrentMapCfg.MapType == EMapType.PK;
		}

		public bool IsHundredTower()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS;
		}

		public bool IsPK2V2()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_PK2V2;
		}
        
		public bool IsNewPK2V2()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_NEW_PK2V2;
		}

		public bool IsJYZ()
		{
			return CurrentMapCfg.MapType == EMapType.EMT_ELITE_MATCH;
		}

		/// <summary>
		/// Set by InitUI for JYZ maps and false elsewhere.
		/// </summary>
		public bool IsSpectator { get; private set; }
        
		public bool IsChampionSpectator { get; private set; }
        
		public uint MyTeamId	{ get; private set; }

		/// <summary>
		/// Finds the unit's battle team by matching its account in the queue team list. Units not
		/// in the list are reported as SpectatorUI.BlueTeamId.
		/// </summary>
		public uint GetUnitTeamId(CUnit unit)
		{
			List<CQueueTeamInfo> teamList = CoreProxy.GetGameCore().Scene.m_oVecQueueTeamInfo;
			for (int i = 0; i < teamList.Count; ++i)
			{
				CQueueTeamInfo ti = teamList[i];
				if (ti.m_qwAccountID == unit.AccountID)
				{
					return ti.m_dwBattleTeamID;
				}
			}

			return SpectatorUI.BlueTeamId;
		}

		/// <summary>
		/// Updates the hero bar after a hero switch. The player's side goes to WarUI in guild war
		/// and to the main bar otherwise, and other sides go to the enemy bar. A chained switch
		/// shows an effect or a notice, depending on Show_LiansuoFx.
		/// </summary>
		public void ChangeHero(uint roleId, bool isPlayer, bool showChain)
		{
			if (isPlayer)
			{
				if (null != m_warUI)
				{
					m_warUI.OnChangeHeroSuccess(roleId);
				}
				else
				{
					m_heroButton.ChangeHeroUIByRoleID(roleId);
				}

				if (m_bossController != null)
				{
					m_bossController.OnChangeHeroSuccess(roleId);
				}
			}
			else
			{
				m_heroButton2.ChangeHeroUIByRoleID(roleId);
			}

			if (showChain)
			{
				if (Show_LiansuoFx)
				{
					GameObject fxLiansuo = Client.UIProxy.AttachtUI("Fx/UI/FX_UI_common_liansuo", BattleUI.transform.Find("Liansuo").gameObject);
					Object.Destroy(fxLiansuo, 2f);
				}
				else
				{
					ShowNotice(MultiLang.GetText("连锁"));
				}
			}
		}

		/// <summary>
		/// Heal effects appear only for hero units and only when the main hero bar exists.
		/// </summary>
		public void TriggerHealFx(CUnit unit)
		{
			if (null != m_heroButton && null != unit && unit.UnitType == EUnitType.EUT_HERO)
			{
				m_heroButton.TriggerHealFx(unit);
			}
		}

		public void ShowDrop(Role role, ENpcType npcType, Vector3 position)
		{
			// A drop needs the HUD, a drop table with positive gold and a positive NPC count. Only
			// roles in m_npcList qualify, and NPCs are added there only when they count as
			// enemies of the current hero.
			if (null == m_hudUI || null == m_dropInfo || m_dropInfo.m_nGold <= 0 || m_npcCount <= 0)
			{
				return;
			}
			if (!m_npcList.Contains(role))
			{
				return;
			}

			// Example: 1000 gold and 5 NPCs give 1000 / (2 × 4) = 125 with integer division. After
			// the random factor the drop is 100 to 150 gold, capped by what is left. With a single
			// NPC, all remaining gold drops at once.
			if (npcType == ENpcType.ENT_ELITE_NPC || npcType == ENpcType.ENT_FOLLOW)
			{
				float factor = UnityEngine.Random.Range(0.8f, 1.2f);
				if (1 == m_npcCount)
				{
					m_hudUI.AddMoney(m_goldNum);
					m_goldNum = 0;
				}
				else
				{
					// val = Random(0.8 ~ 1.2) * m_nGold / ((m_npcCount - 1) * 2) 
					int val = (int)((m_dropInfo.m_nGold / (2 * (m_npcCount - 1))) * factor);
					// last drop may not complete
					val = m_goldNum < val ? m_goldNum : val;
					m_goldNum -= val;
					m_hudUI.AddMoney(val);
				}

				// create fx coin
				FxManager.Instance.Play(Res_DropCoin, position, Quaternion.identity, Vector3.one, Fx_DropCoin_Duration,
					(UnityEngine.Object obj) =>
						{
							GameObject.Destroy(obj, Fx_DropCoin_Duration);
						});

				// try to drop a chest
				if (m_itemNum > 0)
				{
					// ceiling: drop count / item count, random 0 ~ ceiling
					int ceiling = m_npcCount / m_dropInfo.m_oItems.Count;
					int rand = UnityEngine.Random.Range(0, ceiling + 1); // contains
					if (0 == rand)
					{
						--m_itemNum;
						m_chestMgr.AddChest(position, m_dropInfo.m_oItems[m_itemNum].m_dwItemID);
						m_hudUI.AddChest(1);
					}
				}
			}
			else if (npcType == ENpcType.ENT_BOSS)
			{
				int goldValue = m_goldNum;
				m_goldNum = 0;
				m_hudUI.AddMoney(goldValue);
				while (m_itemNum > 0)
				{
					--m_itemNum;
					m_chestMgr.AddChest(position, m_dropInfo.m_oItems[m_itemNum].m_dwItemID);
					m_hudUI.AddChest(1);
				}

				// create fx coin
				FxManager.Instance.Play(Res_DropCoin_Boss, position, Quaternion.identity, Vector3.one, Fx_DropCoin_Duration,
					(UnityEngine.Object obj) =>
					{
						GameObject.Destroy(obj, Fx_DropCoin_Duration);
					});
			}
		}
		
		/// <summary>
		/// Called when the battle ends. It locks all input, clears the role lists and arrows, and
		/// on success pays out any gold the kills did not give. The boss controller is told only
		/// about a failure.
		/// </summary>
		public void FinishCampaign(bool isSucessed)
		{
			Client.AllowShowWaitDlg = true;

			if (null != m_warnTimeObj)
			{
				Object.Destroy(m_warnTimeObj);
				m_warnTimeObj = null;
			}

			if (null != m_remianTimeObj)
			{
				m_remianTimeObj.animation.Stop();
			}

			if (null != m_pauseUI)
			{
				m_pauseUI.Hide();
			}
			NPCList.Clear();
			m_oHeroList.Clear();
			if (null != m_ArrowUI)
			{
				m_ArrowUI.ClearArrow();
			}
			UserControl.Instance.Enable = false;
			if (null != m_skillButton)
			{
				m_skillButton.Enable = false;
			}
			if (null != m_heroButton)
			{
				m_heroButton.Enable = false;
			}
			if (isSucessed && m_goldNum > 0 && null != m_hudUI)
			{
				m_hudUI.AddMoney(m_goldNum);
				m_goldNum = 0;
			}

			if (!isSucessed && m_bossController != null)
			{
				m_bossController.NotifyFinishCampain(isSucessed);
			}
		}

		/// <summary>
		/// Fades out the battle music, plays the report sound and, on success, plays the controlled
		/// hero's win action.
		/// </summary>
		public void ShowFinishPresentation(bool isSuccessed)
		{
			AudioManager.Instance.StopBackground(2.0f);
			AudioManager.Instance.Play("Audio/background/report", 0.8f);
            if (isSuccessed && UserControl.Instance.CurrentHero != null)
            {
                UserControl.Instance.CurrentHero.Win();
            }
        }

		/// <summary>
		/// Hides the battle UI and shows a result screen. PVP-style maps always use the loot screen
		/// with IgnoreResult set. Other maps use the loot screen on success and the failure screen
		/// otherwise. The map type is read from the core scene.
		/// </summary>
		public void ShowFinishUI(bool isSuccessed)
		{
			if (null == BattleUI)
			{
				return;
			}

			BattleUI.SetActive(false);

			GameObject goResultUI = null;
            EMapType nMapType = CSingletonCore.Instance().Core.Scene.MapCfg.m_eMapType;
            if (EMapType.EMT_OFFLINE_ARENA == nMapType ||
				EMapType.EMT_ONLINE_ARENA == nMapType ||
				EMapType.EMT_ONLINE_ARENA == nMapType ||
				EMapType.EMT_CHAMPION == nMapType ||
				EMapType.EMT_REAL_ARENA == nMapType ||
				EMapType.EMT_REAL_ZHENGBA == nMapType ||
				EMapType.EMT_BATTLE_FIELD == nMapType ||
				EMapType.EMT_GUILD_WAR == nMapType ||
				EMapType.EMT_PK2V2 == nMapType ||
				EMapType.EMT_NEW_PK2V2 == nMapType)
            {
                goResultUI = Client.UIProxy.AttachtUI("UI/Battle/UI_Loot_New");
                PveFinishUI fui = goResultUI.AddComponent<PveFinishUI>();
                fui.IsSuccessed = isSuccessed;
                fui.IgnoreResult = true;
            }
            else if (isSuccessed)
            {
                goResultUI = Client.UIProxy.AttachtUI("UI/Battle/UI_Loot_New");
                PveFinishUI fui = goResultUI.AddComponent<PveFinishUI>();
                fui.IsSuccessed = isSuccessed;
			}
			else
			{
                goResultUI = Client.UIProxy.AttachtUI("UI/Battle/UI_BattleFailure");
                PveFinishUI fui = goResultUI.AddComponent<PveFinishUI>();
                fui.IsSuccessed = isSuccessed;
			}
		}

		/// <summary>
		/// Shows the wave notice using the index passed in.
		/// </summary>
		public void ShowNextGroup(int index)
		{
			WuShuangProcessor wush = CoreProxy.GetGameCore().GetWuShuang();
			int curGroup = wush.GetCurGroup();
			int total = wush.GetGroupCount();
			ShowNotice(MultiLang.GetTextF("第{0}波敌人即将来袭!", index));
		}

		/// <summary>
		/// Combo counts are shown only for hits by the controlled hero, and only on maps that have
		/// a combo UI.
		/// </summary>
		public void ShowCombo(SkillHitComboMessage msg)
		{
            if( UserControl.Instance.CurrentHero != null && m_comboUI != null && msg.Caster == UserControl.Instance.CurrentHero.CoreUnit )
            {
                m_comboUI.PopupCombo(msg.HitCombo);
            }
		}

		/// <summary>
		/// Returns the first listed hostile NPC whose template ID equals id, or null.
		/// </summary>
		public Role GetNPC(int id)
		{
			for (int i = 0; i < NPCList.Count; i++)
			{
				Role role = NPCList[i];
				if (null == role)
					continue;
				if ((long)role.CoreUnit.UnitTemplate.ID == id)
				{
					return role;
				}
			}
			return null;
		}
		#endregion
		/// <summary>
		/// Offers the back key to the story player, then the pause UI, then the finish UI. The
		/// first one that consumes it stops the chain.
		/// </summary>
		public bool OnBackClick()
		{
			bool ret = false;
			if (!ret && null != StoryPlayer.Instance)
			{
				ret = StoryPlayer.Instance.OnBackClick();
			}

			if (!ret && null != m_pauseUI)
			{
				ret = m_pauseUI.OnBackClick();
			}

			if (!ret && null != PveFinishUI.Instance)
			{
				ret = PveFinishUI.Instance.OnBackClick();
			}
			return ret;
		}

		/// <summary>
		/// In campaign maps the hero-change tip shows only before chapter
		/// OtherHeroUI.ShowChangeHeroTipChapter. All other maps turn it off.
		/// </summary>
		public void CheckShowHeroChangeTip()
		{
			if (IsCampaign())
			{
				CampaignProcessor campaign = CSingletonCore.Instance().Core.GetCampaign();
				int curChapter = campaign.GetCurChapterID(1);
				OtherHeroUI.ShowChangeHeroTip = curChapter < OtherHeroUI.ShowChangeHeroTipChapter;
			}
			else
			{
				OtherHeroUI.ShowChangeHeroTip = false;
			}
		}

		/// <summary>
		/// The intro cutscene plays only on non-Android platforms, and only for the first minor
		/// mission of chapter 1 on difficulty 1 that the campaign has not yet recorded as
		/// accomplished.
		/// </summary>
		public bool ShouldPlayIntroCS()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				return false;
			}

			// 检查关卡
			if (CurrentMapCfg.MapType != EMapType.EMT_CAMPAIGN || CurrentMapCfg.CampaignMissionType != ECampaignMissionType.ECMT_MINOR)
			{
				return false;
			}

			if (CurrentMapCfg.ChapterID != 1 || CurrentMapCfg.IndexInChapter != 0)
			{
				return false;
			}

			if (CurrentMapCfg.Difficulty != 1)
			{
				return false;
			}

			CampaignProcessor campaign = CSingletonCore.Instance().Core.GetCampaign();
			bool hasAccomplished = campaign.HasAccomplished(CurrentMapCfg.ID);
			if (hasAccomplished)
			{
				return false;
			}
			return true;
		}

		public LuaFunction GetIntroCSCallback()
		{
			return m_introCSCallback;
		}

		/// <summary>
		/// Stores the callback as a LuaFunction. The cast throws if a non-null object of another
		/// type is passed.
		/// </summary>
		public void SetIntroCSCallback(object func)
		{
			m_introCSCallback = (LuaFunction)func;
		}

		/// <summary>
		/// Loads the map's cutscene level additively when the config names one.
		/// </summary>
		public void PlayCameraCS()
		{
			if (string.Empty != m_currentMap.m_strCameraCutScene)
			{
				ResMgr.Instance.StartLoadLevelAdditive(m_currentMap.m_strCameraCutScene);
			}
		}

		/// <summary>
		/// Collects resource paths to preload and passes them to ResMgr: the heroes' animation and
		/// mesh, with a fashion overriding the template, then the first preloadEnemyCount enemy
		/// roles, then the effect of every skill presentation in the scene. Nothing is queued when
		/// there is no scene. Duplicate paths are not removed.
		/// </summary>
		public void PreparePreload(bool preLoadChar, bool preLoadFx, int preloadEnemyCount)
		{
			List<string> ress = new List<string>();
			CCore core = GameCore.CSingletonCore.Instance().Core;
			if (null == core.Scene)
			{
				return;
			}

			if (preLoadChar && null != core.Scene.MapCfg)
			{
				List<CUnit> heros = null;
				if (core.Scene.MapCfg.m_eMapType == EMapType.EMT_ONLINE_CAMPAIGN ||
                    core.Scene.MapCfg.m_eMapType == EMapType.EMT_SHEN_DIAO_MAP_COPY ||
                    IsGuildBoss() ||
                    IsSummonBoss() ||
                    IsCampWar())
				{
					heros = core.Account.TeamHeros;
				}
				else
				{
					heros = core.Account.BattleHeros;
				}
                
				for (int i = 0; i < heros.Count; i++)
				{
					string animationPath = string.Empty;
					string meshPath = string.Empty;
					bool done = false;
					if (null != heros[i].HeroInfo)
					{
						uint fashionId = heros[i].HeroInfo.m_dwFashionID;
						if (fashionId > 0)
						{
							FashionCfg fashionCfg = core.TableMgr.FashionTable.GetFashionCfg(fashionId);
							animationPath = fashionCfg.m_strAnimation;
							meshPath = fashionCfg.m_strSkinnedMesh;
							done = true;
						}
					}
					if (!done)
					{
						RoleItem ri = heros[i].UnitTemplate;
						animationPath = ri.Animation;
						meshPath = ri.SkinnedMesh;
					}
					if (!string.IsNullOrEmpty(animationPath))
					{
						ress.Add(animationPath);
					}
					if (!string.IsNullOrEmpty(meshPath))
					{
						ress.Add(meshPath);
					}
				}
			}

			//预加载敌人
			if (preloadEnemyCount > 0 && null != m_currentMap)
			{
				int preloadCount = ress.Count;
				List<RoomEnemyRoleInfo> enemyRoleIDList = m_currentMap.EnemeyRoleIDList;
				if (null != enemyRoleIDList)
				{
					for (int enemyIndex = 0; enemyIndex < enemyRoleIDList.Count; enemyIndex++)
					{
						// The loop stops after preloadEnemyCount entries, whatever the list's
						// length.
						if (enemyIndex >= preloadEnemyCount)
							break;
					
						RoomEnemyRoleInfo enemyRoleInfo = m_currentMap.EnemeyRoleIDList[enemyIndex];
						RoleItem ri = CoreProxy.GetGameCore().GetRoleItem(enemyRoleInfo.roleID);
						if (!string.IsNullOrEmpty(ri.Animation))
						{
							ress.Add(ri.Animation);
						}
						if (!string.IsNullOrEmpty(ri.SkinnedMesh))
						{
							ress.Add(ri.SkinnedMesh);
						}
					}
				}
			}

			if (preLoadFx)
			{
				int skillCount = ress.Count;

				List<uint> allId = core.Scene.GetAllSkillID(true);
				for (int allIdIndex = 0; allIdIndex < allId.Count; allIdIndex++)
				{
					GameCore.Skill skill = GameCore.CSingletonCore.Instance().Core.SkillManager.Find((ushort)allId[allIdIndex]);
					if (null == skill)
					{
						Logger.LogError("skill id {0} is invalid", allId[allIdIndex]);
						continue;
					}
					int presentationId = skill.PresentationID;

					List<BRAVANIA.Data.AnimationEffectItem> aeiList = BRAVANIA.Data.AnimationEffectTable.Instance.GetAnimationEffect(presentationId);
					if (null != aeiList)
					{
						for (int i = 0; i < aeiList.Count; i++)
						{
							var aei = aeiList[i];

							if (aei.Fx != string.Empty)
							{
								ress.Add(aei.Fx);
							}
						}
					}
				}
			}
			ResMgr.Instance.PreparePreload(ress);
		}

		// chat relative private method
		private void OnChatMsgComing(Message msg)
		{
			var msgChat = msg as CChatMsgComingMessage;
			if (0 > speechChannels.IndexOf((int)msgChat.Channel))
			{
				return;
			}

			if (null != msgChat.Msg.Voice && msgChat.Msg.Voice.Count > 0)
			{
				Client.UIProxy.SaveAudioFile(msgChat.Msg);
				Client.UIProxy.PlayAudio(msgChat.Msg);
			}

			if (null != showSpeechMessageTextCoroutine)
			{
				Client.UIProxy.StopCoroutineEx(showSpeechMessageTextCoroutine);
			}

			string messageNGUIColorTag;
			if (!channelMessageNGUIColorTags.TryGetValue((int)msgChat.Channel, out messageNGUIColorTag))
			{
				messageNGUIColorTag = defaultMessageNGUIColorTag;
			}
			showSpeechMessageTextCoroutine = Client.UIProxy.StartCoroutineEx(
				ShowSpeechMessageText(msgChat.Msg, speechTextShowTime, messageNGUIColorTag));
		}

		/// <summary>
		/// Shows one chat line as the sender's name in yellow, a green colon, and the text in the
		/// channel's colour, then hides it after showTime seconds. The area is checked again
		/// because the UI may have been destroyed during the wait.
		/// </summary>
		private IEnumerator ShowSpeechMessageText(ChatMessage msg, float showTime, string messageNGUIColorTag)
		{
			uiSpeeckMessageArea.SetActive(true);

			Client.UIProxy.SetLabelText(uiSpeechMessageText,
                string.Format("[ffff00]{0}[-][00ff00]:[-]{1}{2}",
					    msg.SourceName, messageNGUIColorTag, msg.Text));
			
			yield return new WaitForSeconds(showTime);

			if (uiSpeeckMessageArea != null)
			{
				uiSpeeckMessageArea.SetActive(false);
			}
		}
	}
}
