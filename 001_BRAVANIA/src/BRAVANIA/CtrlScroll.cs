/*
 * Shows a scrolling banner of supporter notices while watching elite or champion battles. Protocol
 * handlers registered in Awake turn successful notifications into localized messages and queue
 * them. ProcessMsg, invoked every ProcessInterval seconds, hands at most one queued message to a
 * row that is not moving and starts that row's position tween. A row is marked busy when its tween
 * starts and freed by OnTweenFinish, so the five rows act as a fixed pool. OnDestroy removes the
 * two handlers that Awake added.
 */
using System;
using System.Collections.Generic;


using UnityEngine;
using LuaInterface;

using BRAVANIA;
using core;

using GameCore;

using BRAVANIA.UI;


namespace BRAVANIA
{
	/// <summary>
	/// 滚动条显示
	/// </summary>
    public class JYZBulletScreen : MonoBehaviour
    {
        public static int MaxShowCount = 5;
        public static float ProcessInterval = 0.5f;
        /// <summary>
        /// Splits a localized message into its four label texts: from, give, to and content.
        /// </summary>
        public static string[] MsgSeperator = new string[] { "|||" };
        private const string uiPath = "UI/Battle/UI_JYZHorn";
        private const int MaxCount = 5;
        private Transform m_root;

        private CCore m_core;
        private EliteWatchingBattleMgr m_EliteWatchingMgr;
        private WatchingChampionMgr m_WatchingChampionMgr;

        /// <summary>
        /// Fixed pool of banner rows, filled in Awake from the first MaxCount children of the
        /// attached UI root.
        /// </summary>
        private BulletScreenItem[] m_bullets = new BulletScreenItem[MaxCount];
        private List<string> m_msgQueue = new List<string>();

        void Awake()
        {
            m_core = CSingletonCore.Instance().Core;
            m_EliteWatchingMgr = m_core.Scene.m_EliteWatchingMgr;
            m_WatchingChampionMgr = m_core.Scene.m_WatchingChampion;

            m_root = Client.UIProxy.AttachtUI(uiPath).transform;

            for (int i = 0; i < MaxCount; ++i)
            {
                BulletScreenItem item = new BulletScreenItem();
                // Each row must have at least four children, taken in order as the from, give, to
                // and content labels.
                Transform one = m_root.GetChild(i);
                item.Root = one.gameObject;
                item.From = one.GetChild(0).gameObject;
                item.Give = one.GetChild(1).gameObject;
                item.To = one.GetChild(2).gameObject;
                item.Content = one.GetChild(3).gameObject;
                item.IsInTween = false;

                Client.UIProxy.RegisterTweenOnFinishedEvent(item.Root, OnTweenFinish);
                m_bullets[i] = item;
            }

            // Both handlers stay registered for the object's lifetime and are removed with the
            // same delegates in OnDestroy.
            m_core.AddProtocolHandlerDelegate(1248u, OnEliteBuyPlane);
            m_core.AddProtocolHandlerDelegate(1383u, OnBuyPlane);

            // The first call comes ProcessInterval seconds after Awake and then repeats at that
            // interval; it is invoked by name, so the string must match the method name.
            InvokeRepeating("ProcessMsg", ProcessInterval, ProcessInterval);
        }

        void OnDestroy()
        {
            m_core.RemoveProtocolHandlerDelegate(1248u, OnEliteBuyPlane);
            m_core.RemoveProtocolHandlerDelegate(1383u, OnBuyPlane);
        }

        private void OnEliteBuyPlane(uint dwProtocolID, object oProtocol, object oExtendProtoco)
        {
            // Notifications are ignored when the scene has no elite watching manager.
            if (m_EliteWatchingMgr == null)
            {
                return;
            }

            PtcG2CNtf_EliteBuyFlight msg = (oProtocol as PtcG2CNtf_EliteBuyFlight);
            if (msg.m_eResult != ECliRetCode.ECRC_SUCCESS)
            {
                return;
            }

            // TryGetValue always assigns its out arguments, so these empty initial values are
            // overwritten; the null check below drops the message if either name comes back null.
            string from = string.Empty;
            string to = string.Empty;
            m_EliteWatchingMgr.m_pInfo.m_oNameInfo.TryGetValue(msg.m_qwSupporter, out from);
            m_EliteWatchingMgr.m_pInfo.m_oNameInfo.TryGetValue(msg.m_qwBeSupporter, out to);
            if (from != null && to != null)
            {
                // ProcessMsg shows this text only if it splits into exactly four parts on the |||
                // separator.
                AddMessage(MultiLang.GetTextF("JYZSendPlaneDesc", from, to));
            }
        }

        /// <summary>
        /// Same flow as OnEliteBuyPlane, but it uses the champion watching manager and its name
        /// table.
        /// </summary>
        private void OnBuyPlane(uint dwProtocolID, object oProtocol, object oExtendProtoco)
        {
            if (m_WatchingChampionMgr == null)
            {
                return;
            }

            PtcG2CNtf_BuyFlight msg = (oProtocol as PtcG2CNtf_BuyFlight);
            if (msg.m_eResult != ECliRetCode.ECRC_SUCCESS)
            {
                return;
            }

            string from = string.Empty;
            string to = string.Empty;
            m_WatchingChampionMgr.m_pInfo.m_oNameInfo.TryGetValue(msg.m_qwSupporter, out from);
            m_WatchingChampionMgr.m_pInfo.m_oNameInfo.TryGetValue(msg.m_qwBeSupporter, out to);
            if (from != null && to != null)
            {
                AddMessage(MultiLang.GetTextF("JYZSendPlaneDesc", from, to));
            }
        }

        private void AddMessage(string msg)
        {
            m_msgQueue.Add(msg);
        }

        // call every ProcessInterval seconds
        private void ProcessMsg()
        {
            if (m_msgQueue.Count == 0)
            {
                return;
            }

            // Messages wait in the queue while all rows are tweening. Only one message is taken
            // per tick, so three queued messages with free rows start 0.5 s apart.
            BulletScreenItem item = GetAvailableItem();
            if (item == null)
            {
                return;
            }
            
            string msg = m_msgQueue[0];
            m_msgQueue.RemoveAt(0);

            // Empty pieces are dropped before counting. Any result other than four pieces is
            // discarded, because the message has already left the queue, and the row stays free.
            string[] left = msg.Split(MsgSeperator, StringSplitOptions.RemoveEmptyEntries);
            if (left.Length == 4)
            {
                item.IsInTween = true;
                Client.UIProxy.SetLabelText(item.From, left[0]);
                Client.UIProxy.SetLabelText(item.Give, left[1]);
                Client.UIProxy.SetLabelText(item.To, left[2]);
                Client.UIProxy.SetLabelText(item.Content, left[3]);

                // The row stays busy until OnTweenFinish clears IsInTween for its root.
                Client.UIProxy.TweenPositionPlayForward(item.Root);
            }
        }

        // get the one that not in moving
        private BulletScreenItem GetAvailableItem()
        {
            int maxShow = Mathf.Min(MaxShowCount, MaxCount);
            // Returns the first idle row in array order, or null when every row is busy.
            for (int i = 0; i < MaxCount; ++i)
            {
                BulletScreenItem item = m_bullets[i];
                if (!item.IsInTween)
                {
                    return item;
                }
            }

            return null;
        }

        // call after an item's tween finished
        private void OnTweenFinish(GameObject go)
        {
            // Matches the finished tween's object against each row root; an object that is not a
            // row root changes nothing.
            for (int i = 0; i < MaxCount; ++i)
            {
                BulletScreenItem item = m_bullets[i];
                if (item.Root == go)
                {
                    item.IsInTween = false;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Holder for one row's objects and its busy flag. As a class it is shared by reference, so
    /// setting IsInTween on a fetched item updates the pool.
    /// </summary>
    public class BulletScreenItem
    {
        public GameObject Root;
        public GameObject From;
        public GameObject Give;
        public GameObject To;
        public GameObject Content;
        public bool IsInTween;
    }
}
