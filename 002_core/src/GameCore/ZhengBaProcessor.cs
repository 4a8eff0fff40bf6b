/*
 * Client side of a boss-challenge mode. The three message classes carry purchase results,
 * bonus-attempt notices and other players' attack reports to the UI through the core's message
 * dispatcher. ZhengBaProcessor sends open, close, buy, start, finish and sweep requests, and
 * writes server updates into the ZhengBaData it was given. It queues incoming attack reports so
 * ShowAttackBoss can present them one at a time. m_bFinished stops AutoFinishZhengBa from sending
 * a second finish until Finished is reset.
 */
using System;
using System.Collections.Generic;
using core.message;

namespace GameCore
{
	public class BuyZhengBaTimesMessage : CliRetCodeMessage
	{
		public BuyZhengBaTimesMessage(ECliRetCode eCode)
			: base(MessageType.BuyZhengBaTimes, eCode)
		{
		}
	}

	public class KillBossAddTimesMessage : Message
	{
		public KillBossAddTimesMessage()
			: base(MessageType.KillBossAddTimes)
		{ }
	}

	/// <summary>
	/// Immutable copy of one AttackBoss entry, posted for display.
	/// </summary>
	public class AttackBossMessage : Message
	{
		private string m_strName;
		private UInt32 m_dwHeroID;
		private UInt32 m_dwDamageValue;
		private UInt32 m_dwCurBoss;
		private UInt32 m_dwBossCurHP;

		public AttackBossMessage(string strName, UInt32 dwHeroID, UInt32 dwDamageValue, UInt32 dwCurBoss, UInt32 dwBossCurHP)
			: base(MessageType.AttackBoss)
		{
			m_strName = strName;
			m_dwHeroID = dwHeroID;
			m_dwDamageValue = dwDamageValue;
			m_dwCurBoss = dwCurBoss;
			m_dwBossCurHP = dwBossCurHP;
		}

		public string Name
		{
			get
			{
				return m_strName;
			}
		}
		public UInt32 dwHeroID
		{
			get
			{
				return m_dwHeroID;
			}
		}

		public UInt32 DamageValue
		{
			get
			{
				return m_dwDamageValue;
			}
		}

		public UInt32 CurBoss
		{
			get { return m_dwCurBoss; }
		}

		public UInt32 BossCurHP
		{
			get { return m_dwBossCurHP; }
		}
	}

	public class GetZhengBaInfoMessage : Message
	{
		public GetZhengBaInfoMessage(ZhengBaInfo info)
			: base(MessageType.GetZhengBaInfo)
		{
			ZhengBaInfo = info;
		}

		public ZhengBaInfo ZhengBaInfo
		{
			get;
			private set;
		}
	}

	public class ZhengBaProcessor
	{
		private CCore m_pCore;

		private ZhengBaData m_oZhengBaData;
		/// <summary>
		/// The initial 58 is replaced in the constructor by m_wZhengbaMap from global config row 1.
		/// </summary>
		public UInt16 ZhengBaMapID = 58; // 挑战boss副本地图ID

		/// <summary>
		/// Index of the last report shown by ShowAttackBoss; UpdateAttackBoss drops reports at or
		/// below it so none is shown twice.
		/// </summary>
		private UInt32 m_dwIndex = 0;
		private bool m_bFinished = false;

		private bool m_bFirst = true;

		/// <summary>
		/// Pending attack reports, oldest first, capped at 30 by AddAttackBoss.
		/// </summary>
		private List<AttackBoss> m_oVecAttackBoss = new List<AttackBoss>();

		public ZhengBaProcessor(CCore pCore, ZhengBaData oZhengBaData)
		{
			m_pCore = pCore;
			m_oZhengBaData = oZhengBaData;
			ZhengBaMapID = pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wZhengbaMap;
		}

		/// <summary>
		/// 向服务器发送打开征霸请求
		/// </summary>
		public bool OpenZhengBaReq()
		{
			PtcC2MReq_GetZhengBaInfo oPtc = new PtcC2MReq_GetZhengBaInfo();
			if (!m_pCore.SendProtocol(oPtc, false))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 向服务器发送关闭征霸请求
		/// </summary>
		public bool CloseZhengBaReq()
		{
			PtcC2MReq_CloseZhengBa oPtc = new PtcC2MReq_CloseZhengBa();
			if (!m_pCore.SendProtocol(oPtc, false))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 发送请求购买
		/// </summary>
		public bool BuyZhengBaTimesReq()
		{
			PtcC2GReq_BuyZhengBaTimes oPtc = new PtcC2GReq_BuyZhengBaTimes();
			if (!m_pCore.SendProtocol(oPtc, false))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Overwrites the day's damage totals in the shared data object; AutoFinishZhengBa later
		/// submits m_dwDayMaxDamage.
		/// </summary>
		public void UpdateZhengBaData(UInt32 dwDayAllDamage, UInt32 dwDayMaxDamage)
		{
			m_oZhengBaData.m_dwDayAllDamage = dwDayAllDamage;
			m_oZhengBaData.m_dwDayMaxDamage = dwDayMaxDamage;
		}

		public void UpdateDayBuyTimes(UInt16 wRemainTimes, UInt16 wBuyCount)
		{
			m_oZhengBaData.m_wRemainTimes = wRemainTimes;
			m_oZhengBaData.m_wBuyCount = wBuyCount;
		}
		
		/// <summary>
		/// Requires a team of 1 to 4 owned heroes and a configured map of either zhengba map type;
		/// unlike the dungeon check, there is no hero-type, stamina or count test.
		/// </summary>
		public bool CanStartZhengBa(List<UInt32> heroTeam)
		{
			int nIndex = 0;
			if (heroTeam == null)
			{
				return false;
			}
			if (heroTeam.Count > 4 || heroTeam.Count < 1)
			{
				return false;
			}
			for (nIndex = 0; nIndex < heroTeam.Count; ++nIndex)
			{
				HeroInfo hero = m_pCore.GetAccount().GetSingleHero(heroTeam[nIndex]);
				if (hero == null) // 不存在的英雄不能上阵
				{
					return false;
				}
			}
			MapCfg mapCfg = m_pCore.MapTableMgr.GetMap(ZhengBaMapID);
			if (mapCfg == null || (mapCfg.MapType != EMapType.EMT_ZHENGBA && mapCfg.MapType != EMapType.EMT_REAL_ZHENGBA)) // 检查地图类型
			{
				return false;
			}
			return true;
		}

		public bool StartZhengBa(List<UInt32> heroTeam)
		{
			if (!CanStartZhengBa(heroTeam))
			{
				return false;
			}

			EnterSceneInfo enterSceneInfo = new EnterSceneInfo();
			enterSceneInfo.m_oVecHeroID = heroTeam;
			if (!m_pCore.EnterScene(ZhengBaMapID, enterSceneInfo))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sends the damage dealt; the result reflects only whether the send succeeded, not the
		/// server's reply.
		/// </summary>
		public bool FinishZhengBa(UInt32 dwDamageValue)
		{
			PtcC2GReq_FinishZhengBa oPtc = new PtcC2GReq_FinishZhengBa();
			oPtc.m_dwDamageValue = dwDamageValue;
			if (!m_pCore.SendProtocol(oPtc, false))
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// 发送结束副本的自动挂机请求
		/// </summary>
		public void AutoFinishZhengBa()
		{
			// Returns at once when no scene is loaded or the finish was already sent. Otherwise it
			// stops AI and scene updates, posts a failure message, shows the day's best damage in
			// an arena controller if one is active, submits that same damage and marks the run
			// finished.
			if (m_pCore.Scene == null || m_bFinished)
				return;
			m_pCore.Scene.StopAllAi();
			m_pCore.Scene.StopSceneKeepPost();
			m_pCore.MessageDispatcher.PostMessage(new FailCampaignMessage());
			CArenaSceneController arenaController = m_pCore.Scene.SceneController as CArenaSceneController;
			if (arenaController != null)
			{
				arenaController.AllDamage = m_oZhengBaData.m_dwDayMaxDamage;
			}
			FinishZhengBa(m_oZhengBaData.m_dwDayMaxDamage);
			m_bFinished = true;
		}

		public bool SaoDang()
		{
			PtcC2GReq_ZhengBaSaoDang oPtc = new PtcC2GReq_ZhengBaSaoDang();
			if (!m_pCore.SendProtocol(oPtc, false))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 获得副本剩余次数
		/// </summary>
		/// <returns>副本剩余次数</returns>
		public UInt16 GetDayRemainTimes()
		{
			return m_oZhengBaData.m_wRemainTimes;
		}

		/// <summary>
		/// 获得购买征霸次数需要花费的元宝数量
		/// </summary>
		/// <returns>元宝数量</returns>
		public UInt32 GetBuyCost()
		{
			// The price row is chosen by the number of purchases already made, so the price
			// follows the purchase count; 0 when the table has no row for that count.
			SystemBuyCostCfg oCfg = m_pCore.TableMgr.SystemBuyCostTable.GetSystemBuyCostCfg(m_oZhengBaData.m_wBuyCount);
			if (oCfg == null)
				return 0;
			return oCfg.m_dwZhengBaCost;
		}

		/// <summary>
		/// Replaces the queue with the server's list, keeping input order but only entries whose
		/// index is past the last one shown.
		/// </summary>
		public void UpdateAttackBoss(List<AttackBoss> oVecAttackBoss)
		{
			m_oVecAttackBoss.Clear();
			for (int i = 0; i < oVecAttackBoss.Count; ++i)
			{
				if(oVecAttackBoss[i].m_dwIndex > m_dwIndex)
					m_oVecAttackBoss.Add(oVecAttackBoss[i]);
			}
		}

		public void AddAttackBoss(AttackBoss oAttackBoss)
		{
			// When nothing is queued, the report is posted straight away without being stored, and
			// m_dwIndex is not advanced; otherwise it waits at the back of the queue.
			if (m_oVecAttackBoss.Count > 0)
			{
				m_oVecAttackBoss.Add(oAttackBoss);
			}
			else
			{
				AttackBossMessage oMessage = new AttackBossMessage(oAttackBoss.m_strName, oAttackBoss.m_dwHeroID, oAttackBoss.m_dwDamageValue, oAttackBoss.m_dwCurBoss, oAttackBoss.m_dwBossCurHP);
				m_pCore.MessageDispatcher.PostMessage(oMessage);
			}
			// Past 30 entries the oldest report is dropped.
			if (m_oVecAttackBoss.Count > 30)
			{
				m_oVecAttackBoss.RemoveAt(0);
			}
		}

		/// <summary>
		/// Posts the oldest queued report, records its index and removes it; returns false when the
		/// queue is empty, so a caller can poll until it gets false.
		/// </summary>
		public bool ShowAttackBoss()
		{
			if (m_oVecAttackBoss.Count > 0)
			{
				AttackBossMessage oMessage = new AttackBossMessage(m_oVecAttackBoss[0].m_strName, m_oVecAttackBoss[0].m_dwHeroID, m_oVecAttackBoss[0].m_dwDamageValue, m_oVecAttackBoss[0].m_dwCurBoss, m_oVecAttackBoss[0].m_dwBossCurHP);
				m_pCore.MessageDispatcher.PostMessage(oMessage);

				m_dwIndex = m_oVecAttackBoss[0].m_dwIndex;
				m_oVecAttackBoss.RemoveAt(0);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Set by AutoFinishZhengBa; setting it back to false lets the next automatic finish run.
		/// </summary>
		public bool Finished
		{
			get
			{
				return m_bFinished;
			}
			set
			{
				m_bFinished = value;
			}
		}
	}
}
