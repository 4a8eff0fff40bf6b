/*
 * Keeps the client-side friend, applier, blacklist and recommended-friend state, sends friend
 * requests to the server, and reports list changes to the UI through message objects.
 * FriendProcessor holds the account-ID lists inside the account's AccountFriendDBData, which
 * OnLogin binds, plus dictionaries that map each ID to its full ClientFriendNode. The Load
 * callbacks replace an ID list and its dictionary together, then post a message carrying the node
 * list. Request methods build an RPC argument or protocol and pass it to the core, and some of
 * them first edit the local ID list. OnLogin must run before any member that reads the bound data,
 * or that access throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameCore;

namespace core.friend
{
    /// <summary>
    /// Posted by LoadFriends. It holds a reference to the same list it was given, not a copy.
    /// </summary>
    public class CFriendListUpdateMessage : core.message.Message
    {
        public CFriendListUpdateMessage(List<ClientFriendNode> friends)
            : base(core.message.MessageType.FriendListUpdate)
        {
            Friends = friends;
        }

        public List<ClientFriendNode> Friends
        {
            get;
            private set;
        }
    }

    public class CFriendApplierListUpdateMessage : core.message.Message
    {
        public CFriendApplierListUpdateMessage(List<ClientFriendNode> appliers)
            : base(core.message.MessageType.FriendApplierUpdate)
        {
            Appliers = appliers;
        }

        public List<ClientFriendNode> Appliers
        {
            get;
            private set;
        }
    }

    public class CBlackAccountListUpdateMessage : core.message.Message
    {
        public CBlackAccountListUpdateMessage(List<ClientFriendNode> blackAccounts)
            : base(core.message.MessageType.BlackAccountListUpdate)
        {
            BlackAccounts = blackAccounts;
        }

        public List<ClientFriendNode> BlackAccounts
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Posted by LoadRecommandedFriends with the list after duplicates and the player's own account
    /// have been removed.
    /// </summary>
    public class CRecommandedFriendsUpdateMessage : core.message.Message
    {
        public CRecommandedFriendsUpdateMessage(List<ClientFriendNode> friends)
            : base(core.message.MessageType.RecommandedFriendsUpdate)
        {
            Friends = friends;
        }

        public List<ClientFriendNode> Friends
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Carries a single ECliRetCode for the result of a friend application.
    /// </summary>
    public class CAfterApplyForFriendMessage : core.message.Message
    {
        public CAfterApplyForFriendMessage(ECliRetCode result)
            : base(core.message.MessageType.AfterApplyForFriend)
        {
            Result = result;
        }

        public ECliRetCode Result
        {
            get;
            private set;
        }
    }

    public class CAfterAckFriendApplicationMessage : core.message.Message
    {
        public CAfterAckFriendApplicationMessage(ECliRetCode result)
            : base(core.message.MessageType.AfterAckFriendApplication)
        {
            Result = result;
        }

        public ECliRetCode Result
        {
            get;
            private set;
        }
    }

    public class CAfterAddBlackListMessage : core.message.Message
    {
        public CAfterAddBlackListMessage(ECliRetCode result)
            : base(core.message.MessageType.AfterAddBlackList)
        {
            Result = result;
        }

        public ECliRetCode Result
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Carries the account ID and name of an account that applied to become a friend.
    /// </summary>
    public class CAppliedForFriendMessage : core.message.Message
    {
        public CAppliedForFriendMessage(ulong accountID, string accountName)
            : base(core.message.MessageType.AppliedForFriendMessage)
        {
            AccountID = accountID;
            AccountName = accountName;
        }

        public ulong AccountID
        {
            get;
            private set;
        }

        public string AccountName
        {
            get;
            private set;
        }
    }

    public class CRemoveFriendReturnMessage : core.message.Message
    {
        public CRemoveFriendReturnMessage(ECliRetCode ret)
            : base(core.message.MessageType.RemoveFriendReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Orders nodes for display: online before offline; between two offline nodes, the larger
    /// logout time first; then the higher fighting grade; then the smaller account ID. Example:
    /// offline A with logout 200 and offline B with logout 100 gives -1, so A comes first. An
    /// online node always comes before an offline one, whatever its grade.
    /// </summary>
    public class ClientFriendNodeComparer : IComparer<ClientFriendNode>
    {
        public int Compare(ClientFriendNode left, ClientFriendNode right)
        {
            if (left.m_bOnline && !right.m_bOnline)
            {
                return -1;
            }

            if (!left.m_bOnline && right.m_bOnline)
            {
                return 1;
            }

            // The logout-time step applies only when both nodes are offline; two online nodes go
            // straight to the fighting-grade comparison.
            if (!left.m_bOnline && !right.m_bOnline)
            {
                if (left.m_dwLogoutTime > right.m_dwLogoutTime)
                {
                    return -1;
                }
                if (left.m_dwLogoutTime < right.m_dwLogoutTime)
                {
                    return 1;
                }
            }

            if (left.m_dwFightingGrade > right.m_dwFightingGrade)
            {
                return -1;
            }
            if (left.m_dwFightingGrade < right.m_dwFightingGrade)
            {
                return 1;
            }

            // The account-ID tie-break makes the order total for distinct IDs, so the result of
            // the unstable List.Sort does not depend on input order.
            if (left.m_qwAccountID < right.m_qwAccountID)
            {
                return -1;
            }
            if (left.m_qwAccountID > right.m_qwAccountID)
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Keeps the friend ID lists and the matching detail nodes, and sends every friend-related
    /// request through the core.
    /// </summary>
    public class FriendProcessor
    {
        #region 初始化接口
        /// <summary>
        /// Stores only the core; data stays null until OnLogin.
        /// </summary>
        public FriendProcessor(GameCore.CCore core)
        {
            this.core = core;
        }

        public bool Init()
        {
            return true;
        }

        /// <summary>
        /// Binds the lists to the account's FriendData. Friends, Appliers and BlackAccounts return
        /// these same list objects afterwards.
        /// </summary>
        public void OnLogin()
        {
            data = core.Account.FriendData;
        }
        #endregion

        #region 回调接口
        /// <summary>
        /// Replaces the friend IDs and details with the server's list. Dictionary.Add throws
        /// ArgumentException if two nodes share an account ID, so the input must hold unique IDs.
        /// </summary>
        public bool LoadFriends(List<ClientFriendNode> friends)
        {
            data.m_oList.Clear();
            friendDetail.Clear();
            for (int i = 0; i < friends.Count; i++)
            {
                data.m_oList.Add(friends[i].m_qwAccountID);
                friendDetail.Add(friends[i].m_qwAccountID, friends[i]);
            }

            CFriendListUpdateMessage msg = new CFriendListUpdateMessage(friends);
            core.MessageDispatcher.PostMessage(msg);

            return true;
        }

        /// <summary>
        /// Replaces the applier IDs and details, posts the update, then refreshes the friend
        /// notice, whose state CanFriendNotice reads from the applier count.
        /// </summary>
        public bool LoadApplier(List<ClientFriendNode> appliers)
        {
            data.m_oApplierList.Clear();
            applierDetail.Clear();
            for (int i = 0; i < appliers.Count; i++)
            {
                data.m_oApplierList.Add(appliers[i].m_qwAccountID);
                applierDetail.Add(appliers[i].m_qwAccountID, appliers[i]);
            }

            CFriendApplierListUpdateMessage msg = new CFriendApplierListUpdateMessage(appliers);
            core.MessageDispatcher.PostMessage(msg);
            core.NoticeProcessor.UpdateFriendNotice();

            return true;
        }

        /// <summary>
        /// Appends the ID to the applier list only; until LoadApplier runs, GetApplierDetails
        /// returns a node holding just this ID.
        /// </summary>
        public void AddApplier(ulong accountID, string name)
        {
            data.m_oApplierList.Add(accountID);
            core.NoticeProcessor.UpdateFriendNotice();
        }

        /// <summary>
        /// Replaces the blacklist IDs and details; as in LoadFriends, a duplicate account ID in the
        /// input throws.
        /// </summary>
        public bool LoadBlackAccounts(List<ClientFriendNode> blackAccounts)
        {
            data.m_oBlackList.Clear();
            blackDetail.Clear();
            for (int i = 0; i < blackAccounts.Count; i++)
            {
                data.m_oBlackList.Add(blackAccounts[i].m_qwAccountID);
                blackDetail.Add(blackAccounts[i].m_qwAccountID, blackAccounts[i]);
            }

            CBlackAccountListUpdateMessage msg = new CBlackAccountListUpdateMessage(blackAccounts);
            core.MessageDispatcher.PostMessage(msg);

            return true;
        }

        /// <summary>
        /// Removes duplicates and the player's own account, then rewrites the caller's list in
        /// place with what remains. Example: IDs 7, 7, own ID, 9 become the two nodes for 7 and 9.
        /// </summary>
        public bool LoadRecommandedFriends(List<ClientFriendNode> friends)
        {
            recommandedFriends.Clear();
            for (int i = 0; i < friends.Count; ++i)
            {
                if (!recommandedFriends.ContainsKey(friends[i].m_qwAccountID) && (friends[i].m_qwAccountID != core.Account.AccountInfo.m_qwAccountID))
                {
                    recommandedFriends.Add(friends[i].m_qwAccountID, friends[i]);
                }
            }

            friends.Clear();
            foreach (ClientFriendNode item in recommandedFriends.Values)
            {
                friends.Add(item);
            }

            CRecommandedFriendsUpdateMessage msg = new CRecommandedFriendsUpdateMessage(friends);
            core.MessageDispatcher.PostMessage(msg);

            return true;
        }
        #endregion

        #region 请求接口
        /// <summary>
        /// Sends RPC 231 with an empty argument and returns true whether or not the call succeeded;
        /// the three Update methods below do the same with their own numbers.
        /// </summary>
        public bool UpdateFriends()
        {
            GetFriendsArg arg = new GetFriendsArg();
            core.CallRpc(231, arg);
            return true;
        }

        public bool UpdateAppliers()
        {
            GetAppliersArg arg = new GetAppliersArg();
            core.CallRpc(309, arg);
            return true;
        }

        public bool UpdateBlackList()
        {
            GetBlackAccountsArg arg = new GetBlackAccountsArg();
            core.CallRpc(310, arg);
            return true;
        }

        public bool UpdateRecommandList()
        {
            GetRecommandFriendsArg arg = new GetRecommandFriendsArg();
            core.CallRpc(311, arg);
            return true;
        }

        /// <summary>
        /// Applies by account ID; ApplyForFriend below uses a separate protocol that carries a
        /// name.
        /// </summary>
        public bool ApplyForFriendByID(ulong accountID)
        {
            PtcC2MReq_ApplyForFriend protocol = new PtcC2MReq_ApplyForFriend();
            protocol.m_qwAccountID = accountID;
            core.SendProtocol(protocol);
            return true;
        }

        public bool ApplyForFriend(string accountName)
        {
            PtcC2MReq_ApplyForFriendByName protocol = new PtcC2MReq_ApplyForFriendByName();
            protocol.m_strAccountName = accountName;
            core.SendProtocol(protocol);
            return true;
        }

        /// <summary>
        /// Sends the text as m_strAccountName and, unlike the Update methods, returns CallRpc's
        /// result.
        /// </summary>
        public bool GetStrangeList(string NameorID)
        {
            GetStrangerListArg a = new GetStrangerListArg();
            a.m_strAccountName = NameorID;
            return core.CallRpc(875, a);
        }

        /// <summary>
        /// Returns false and sends nothing when the ID is not a pending applier. The ID is removed
        /// before the notice update, so the notice sees the reduced count, and the applier list is
        /// then re-requested from the server.
        /// </summary>
        public bool AckForApplication(ulong accountID, bool accept)
        {
            if (!data.m_oApplierList.Remove(accountID))
            {
                return false;
            }

            PtcC2MAck_FriendApplication protocol = new PtcC2MAck_FriendApplication();
            protocol.m_qwAccountID = accountID;
            protocol.m_bAccept = accept;
            core.SendProtocol(protocol);
            UpdateAppliers();
            core.NoticeProcessor.UpdateFriendNotice();
            return true;
        }

        /// <summary>
        /// Finds the first matching ID; List.Remove then removes that same first occurrence.
        /// Returns false without sending anything when the ID is absent.
        /// </summary>
        public bool RemoveFriend(ulong accountID)
        {
            bool bFind = false;
            for (int i = 0; i < data.m_oList.Count; ++i)
            {
                if (data.m_oList[i] == accountID)
                {
                    data.m_oList.Remove(data.m_oList[i]);
                    bFind = true;
                    break;
                }
            }

            if (!bFind)
            {
                return false;
            }

            // Dropping the detail node too makes IsFriend, which reads friendDetail, return false
            // at once.
            friendDetail.Remove(accountID);
            PtcC2MReq_RemoveFriend protocol = new PtcC2MReq_RemoveFriend();
            protocol.m_qwAccountID = accountID;
            core.SendProtocol(protocol);
            return true;
        }

        /// <summary>
        /// Returns false for an ID already on the list. The ID goes into the list only, and
        /// IsInBlackList reads blackDetail, which only LoadBlackAccounts fills.
        /// </summary>
        public bool AddAccountToBlackList(ulong accountID)
        {
            for (int i = 0; i < data.m_oBlackList.Count; ++i)
            {
                if (data.m_oBlackList[i] == accountID)
                {
                    return false;
                }
            }

            data.m_oBlackList.Add(accountID);
            PtcC2MReq_AddAccountToBlackList protocol = new PtcC2MReq_AddAccountToBlackList();
            protocol.m_qwAccountID = accountID;
            core.SendProtocol(protocol);
            return true;
        }

        /// <summary>
        /// Returns false and sends nothing when the ID is not on the blacklist; blackDetail is not
        /// changed here.
        /// </summary>
        public bool RemoveAccountFromBlackList(ulong accountID)
        {
            if (!data.m_oBlackList.Remove(accountID))
            {
                return false;
            }

            PtcC2MReq_RemoveAccountFromBlackList protocol = new PtcC2MReq_RemoveAccountFromBlackList();
            protocol.m_qwAccountID = accountID;
            core.SendProtocol(protocol);
            return true;
        }

        /// <summary>
        /// Returns the live list, so changes made by callers change the stored data.
        /// </summary>
        public List<ulong> Friends
        {
            get { return data.m_oList; }
        }

        /// <summary>
        /// Keeps nodes whose name contains the text, using ordinal, case-sensitive matching in
        /// input order; an empty string matches every node.
        /// </summary>
        public List<ClientFriendNode> FilterFriendByName(string name, List<ClientFriendNode> all)
        {
            List<ClientFriendNode> result = new List<ClientFriendNode>();
            for (int i = 0; i < all.Count; ++i)
            {
                if (all[i].m_strName.Contains(name))
                {
                    result.Add(all[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds one node per friend ID, using a new node that holds only the ID when no detail
        /// exists, then sorts the result with ClientFriendNodeComparer.
        /// </summary>
        public List<ClientFriendNode> GetFriendDetails()
        {
            List<ClientFriendNode> result = new List<ClientFriendNode>();
            for (int i = 0; i < Friends.Count; ++i)
            {
                if (!friendDetail.ContainsKey(Friends[i]))
                {
                    ClientFriendNode node = new ClientFriendNode();
                    node.m_qwAccountID = Friends[i];                    
                    result.Add(node);
                }
                else
                {
                    result.Add(friendDetail[Friends[i]]);
                }
            }

            return _SortList(result);
        }

        /// <summary>
        /// Checks the detail dictionary, not the ID list, so an ID counts only after LoadFriends
        /// has supplied its node.
        /// </summary>
        public bool IsFriend(ulong iID)
        {
            if (friendDetail.ContainsKey(iID))
                return true;

            return false;
        }

        public bool IsInBlackList(ulong iID)
        {
            if (blackDetail.ContainsKey(iID))
                return true;

            return false;
        }

        public List<ulong> Appliers
        {
            get { return data.m_oApplierList; }
        }

        /// <summary>
        /// Same placeholder rule as GetFriendDetails, but the result stays in list order, unsorted.
        /// </summary>
        public List<ClientFriendNode> GetApplierDetails()
        {
            List<ClientFriendNode> result = new List<ClientFriendNode>();
            for (int i = 0; i < Appliers.Count; ++i)
            {
                if (!applierDetail.ContainsKey(Appliers[i]))
                {
                    ClientFriendNode node = new ClientFriendNode();
                    node.m_qwAccountID = Appliers[i];
                    result.Add(node);
                }
                else
                {
                    result.Add(applierDetail[Appliers[i]]);
                }
            }

            return result;
        }

        public List<ulong> BlackAccounts
        {
            get { return data.m_oBlackList; }
        }

        /// <summary>
        /// Same as GetApplierDetails, for the blacklist.
        /// </summary>
        public List<ClientFriendNode> GetBlackDetails()
        {
            List<ClientFriendNode> result = new List<ClientFriendNode>();
            for (int i = 0; i < BlackAccounts.Count; ++i)
            {
                if (!blackDetail.ContainsKey(BlackAccounts[i]))
                {
                    ClientFriendNode node = new ClientFriendNode();
                    node.m_qwAccountID = BlackAccounts[i];
                    result.Add(node);
                }
                else
                {
                    result.Add(blackDetail[BlackAccounts[i]]);
                }
            }

            return result;
        }

		/// <summary>
		/// True while at least one applier ID is pending.
		/// </summary>
		public bool				CanFriendNotice()
		{
			return data.m_oApplierList.Count>0;
		}

        #region 邀请切磋
        
        /// <summary>
        /// The fight methods below return the result of their CallRpc or SendProtocol call.
        /// </summary>
        public bool RequestInviteFight(ulong targetID)
        {
            InviteFightArg arg = new InviteFightArg();
            arg.m_qwTargetID = targetID;
             
            return core.CallRpc(804, arg);
        }

        public bool RequestAnswerFight(ulong TargetID, bool Accept)
        {
            AnswerFightArg arg = new AnswerFightArg();
            arg.m_qwTargetID = TargetID;
            arg.m_bAccept = Accept;
            return core.CallRpc(816, arg);
        }
        public bool RequestCancelFight()
        {
            PtcC2MReq_CancelInviteFight pro = new PtcC2MReq_CancelInviteFight();
            return core.SendProtocol(pro);
        }
        #endregion
        #endregion
        #region 内部实现
        /// <summary>
        /// Sorts the given list in place and returns that same list object.
        /// </summary>
        private List<ClientFriendNode> _SortList(List<ClientFriendNode> list)
        {
            list.Sort(new ClientFriendNodeComparer());

            return list;
        }
        #endregion

        #region 数据成员
        GameCore.CCore core;
        /// <summary>
        /// Null until OnLogin; all three ID lists live here.
        /// </summary>
        AccountFriendDBData data;

        /// <summary>
        /// The detail dictionaries map account IDs to nodes; each one is cleared and refilled by
        /// its Load method.
        /// </summary>
        Dictionary<System.UInt64, ClientFriendNode> friendDetail = new Dictionary<System.UInt64, ClientFriendNode>();
        Dictionary<System.UInt64, ClientFriendNode> applierDetail = new Dictionary<System.UInt64, ClientFriendNode>();
        Dictionary<System.UInt64, ClientFriendNode> blackDetail = new Dictionary<System.UInt64, ClientFriendNode>();
        /// <summary>
        /// Used only inside LoadRecommandedFriends to drop duplicate IDs; cleared on each load.
        /// </summary>
        Dictionary<System.UInt64, ClientFriendNode> recommandedFriends = new Dictionary<System.UInt64, ClientFriendNode>();
        #endregion
    }
}
