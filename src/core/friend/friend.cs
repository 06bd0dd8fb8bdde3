/*
 * Client-side friend handling for one account. FriendProcessor keeps two views of each list: plain
 * account-ID lists in the account's friend data, and dictionaries of ClientFriendNode details
 * keyed by account ID. The Load methods rebuild both views from a given node list and post a
 * matching update message through the core's dispatcher. The request methods send packets or RPCs,
 * and some of them first edit the ID lists. The Get*Details methods turn ID lists back into nodes,
 * and friends are ordered by ClientFriendNodeComparer. OnLogin must run before any method that
 * reads the ID lists.
 */
using System;
using System.Collections.Generic;
using core;
using GameCore;
using core.message;

namespace core.friend
{
	/// <summary>
	/// Each message class below carries one payload, set only in its constructor, plus the
	/// MessageType passed to the base. The list messages hold the caller's list object itself.
	/// </summary>
	public class CFriendListUpdateMessage : Message
	{
		public List<ClientFriendNode> Friends
        {
            get;
            private set;
        }

        public CFriendListUpdateMessage(List<ClientFriendNode> friends)
            : base(MessageType.FriendListUpdate)
        {
            this.Friends = friends;
        }
	}

    public class CFriendApplierListUpdateMessage : Message
    {
        public List<ClientFriendNode> Appliers
        {
            get; 
            private set;
        }

        public CFriendApplierListUpdateMessage(List<ClientFriendNode> appliers)
            : base(MessageType.FriendApplierUpdate) 
        {
            this.Appliers = appliers;
        }
    }

    public class CBlackAccountListUpdateMessage : Message
    {
        public List<ClientFriendNode> BlackAccounts
        {
            get;
            private set;
        }

        public CBlackAccountListUpdateMessage(List<ClientFriendNode> blackAccounts)
            : base(MessageType.BlackAccountListUpdate) 
        {
            this.BlackAccounts = blackAccounts;
        }

    }

    public class CRecommandedFriendsUpdateMessage : Message
    {
        public List<ClientFriendNode> Friends
        {
            get;
            private set;
        }

        public CRecommandedFriendsUpdateMessage(List<ClientFriendNode> friends)
            : base(MessageType.RecommandedFriendsUpdate)
        {
            this.Friends = friends;
        }
    }

    public class CAfterApplyForFriendMessage : Message
    {
        public ECliRetCode Result
        {
            get;
            private set;
        }

        public CAfterApplyForFriendMessage(ECliRetCode result)
            : base(MessageType.AfterApplyForFriend)
        {
            this.Result = result;
        }
    }

    public class CAfterAckFriendApplicationMessage : Message
    {
        public ECliRetCode Result
        {
            get;
            private set;
        }

        public CAfterAckFriendApplicationMessage(ECliRetCode result)
            : base(MessageType.AfterAckFriendApplication)
        {
            this.Result = result;
        }
    }

    public class CAfterAddBlackListMessage : Message
    {
        public ECliRetCode Result { get; private set; }

        public CAfterAddBlackListMessage(ECliRetCode result)
            : base(MessageType.AfterAddBlackList)
        {
            this.Result = result;
        }
    }

    public class CAppliedForFriendMessage : Message
    {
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

        public CAppliedForFriendMessage( ulong accountID, string accountName )
			: base( MessageType.AppliedForFriendMessage )
		{
            this.AccountID = accountID;
            this.AccountName = accountName;
		}
	}

    public class CRemoveFriendReturnMessage : Message
    {
        public CRemoveFriendReturnMessage( ECliRetCode ret )
            : base(MessageType.RemoveFriendReturn)
        {
            this.ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class ClientFriendNodeComparer : IComparer<ClientFriendNode>
    {
        /// <summary>
        /// Orders friends for display. Online friends come before offline ones. Between two offline
        /// friends, the later m_dwLogoutTime comes first. Then the higher m_dwFightingGrade comes
        /// first, then the lower account ID. Example: offline A with logout time 500 against
        /// offline B with 300 gives -1, so A leads; with equal logout times, grade 20 comes before
        /// grade 10. Two online friends skip the logout check and go straight to grade.
        /// </summary>
        public int Compare(ClientFriendNode left, ClientFriendNode right) 
        {
            if (left.m_bOnline && !right.m_bOnline)
            {
                return -1;
            }
            else if (!left.m_bOnline && right.m_bOnline)
            {
                return 1;
            }
            else if (!left.m_bOnline && !right.m_bOnline)
            {
                if (left.m_dwLogoutTime > right.m_dwLogoutTime)
                {
                    return -1;
                }
                else if (left.m_dwLogoutTime < right.m_dwLogoutTime)
                {
                    return 1;
                }
            }

            if (left.m_dwFightingGrade > right.m_dwFightingGrade)
            {
                return -1;
            }
            else if ( left.m_dwFightingGrade < right.m_dwFightingGrade )
            {
                return 1;
            }
            else if (left.m_qwAccountID < right.m_qwAccountID)
            {
                return -1;
            }
            else if (left.m_qwAccountID > right.m_qwAccountID)
            {
                return 1;
            }
            // Zero only when the accounts tie on every compared field, including account ID, so
            // two distinct accounts never compare equal.
            return 0;
        }
    }
    

	/// <summary>
	/// Holds the friend, applier, blacklist and recommendation state of the account behind one
	/// CCore, and sends the matching requests to the server.
	/// </summary>
	public class FriendProcessor
    {
        CCore core;
        /// <summary>
        /// These dictionaries hold the full nodes from the last Load call of each kind. IsFriend
        /// and IsInBlackList read them, not the ID lists in data.
        /// </summary>
        private Dictionary<ulong, ClientFriendNode> friendDetail = new Dictionary<ulong, ClientFriendNode>();
        private Dictionary<ulong, ClientFriendNode> applierDetail = new Dictionary<ulong, ClientFriendNode>();
        private Dictionary<ulong, ClientFriendNode> blackDetail = new Dictionary<ulong, ClientFriendNode>();
        private Dictionary<ulong, ClientFriendNode> recommandedFriends = new Dictionary<ulong, ClientFriendNode>();
        /// <summary>
        /// Assigned only in OnLogin from core.Account.FriendData, so every method that reads the ID
        /// lists depends on OnLogin having run first.
        /// </summary>
        AccountFriendDBData data;

        public FriendProcessor(CCore core)
		{
            this.core = core;
		}

        public bool Init()
        {
            return true;
        }

        public void OnLogin()
        {
            this.data = core.Account.FriendData;
        }

        /// <summary>
        /// Rebuilds the ID list and friendDetail from the given nodes in their order, then posts
        /// that same list object. The input must not repeat an account ID: Dictionary.Add throws on
        /// a duplicate key, after the ID list has already been cleared and partly refilled.
        /// </summary>
        public bool LoadFriends(List<ClientFriendNode> friends)
        {
            data.m_oList.Clear();
            friendDetail.Clear( );

            for (int i = 0; i < friends.Count; i++)
            {
                data.m_oList.Add(friends[i].m_qwAccountID);
                friendDetail.Add( friends[i].m_qwAccountID, friends[i] );
            }

            CFriendListUpdateMessage message = new CFriendListUpdateMessage( friends );
            core.MessageDispatcher.PostMessage( message);

            return true;
        }

        public bool LoadApplier(List<ClientFriendNode> appliers)
        {
            data.m_oApplierList.Clear();
            applierDetail.Clear();

            for (int i = 0; i < appliers.Count; i++)
            {
                data.m_oApplierList.Add(appliers[i].m_qwAccountID);
                applierDetail.Add(appliers[i].m_qwAccountID, appliers[i]);
            }

            CFriendApplierListUpdateMessage message = new CFriendApplierListUpdateMessage(appliers);
            core.MessageDispatcher.PostMessage(message);
            // CanFriendNotice reads the applier ID list that was just rebuilt, so the notice is
            // refreshed only after the rebuild.
            core.NoticeProcessor.UpdateFriendNotice();
            return true;
        }

        /// <summary>
        /// Adds only the ID; applierDetail gets no node. GetApplierDetails therefore returns an
        /// ID-only node for this applier until the next LoadApplier.
        /// </summary>
        public void AddApplier(ulong accountID,string name)
        {
            data.m_oApplierList.Add(accountID);
            core.NoticeProcessor.UpdateFriendNotice();
        }

        /// <summary>
        /// Same rebuild as LoadFriends, for the blacklist, with no notice refresh.
        /// </summary>
        public bool LoadBlackAccounts(List<ClientFriendNode> blackAccounts)
        {
            data.m_oBlackList.Clear();
            blackDetail.Clear();

            for (int i = 0; i < blackAccounts.Count; i++)
            {
                data.m_oBlackList.Add( blackAccounts[i].m_qwAccountID );
                blackDetail.Add(blackAccounts[i].m_qwAccountID, blackAccounts[i]);
            }

            CBlackAccountListUpdateMessage message = new CBlackAccountListUpdateMessage(blackAccounts);
            core.MessageDispatcher.PostMessage(message);

            return true;
        }

        /// <summary>
        /// The given list is changed in place and then sent in the message. Example: nodes with IDs
        /// 5, 7, 5 and the player's own ID leave the list holding one node each for 5 and 7, and
        /// for 5 it is the first node seen.
        /// </summary>
        public bool LoadRecommandedFriends(List<ClientFriendNode> friends)
        {
            recommandedFriends.Clear();

            // 去掉列表中的重复项和自己
            for (int i = 0; i < friends.Count; i++)
            {
                if (recommandedFriends.ContainsKey(friends[i].m_qwAccountID))
                {
                    continue;
                }

                if (friends[i].m_qwAccountID == core.Account.AccountInfo.m_qwAccountID)
                {
                    continue;
                }

                recommandedFriends.Add(friends[i].m_qwAccountID, friends[i]);
            }

            // Cleared only after the loop, because the loop still reads from this list.
            friends.Clear();
            foreach (ClientFriendNode node in recommandedFriends.Values)
            {
                friends.Add(node);
            }

            CRecommandedFriendsUpdateMessage message = new CRecommandedFriendsUpdateMessage(friends);
            core.MessageDispatcher.PostMessage(message);

            return true;
        }

        /// <summary>
        /// The four Update methods send a newly created argument object with no fields set. They
        /// return true whatever CallRpc returns, and no reply is handled in this class.
        /// </summary>
        public bool UpdateFriends()
        {
            GetFriendsArg arg = new GetFriendsArg();

            core.CallRpc( (uint)PtcOpC2MRPC.GetFriends, arg);
            return true;
        }

        public bool UpdateAppliers()
        {
            GetAppliersArg arg = new GetAppliersArg();
           
            core.CallRpc((uint)PtcOpC2MRPC.GetAppliers, arg);
            return true;
        }

        public bool UpdateBlackList()
        {
            GetBlackAccountsArg arg = new GetBlackAccountsArg();
           
            core.CallRpc((uint)PtcOpC2MRPC.GetBlackAccounts, arg);
            return true;
        }

        public bool UpdateRecommandList()
        {
            GetRecommandFriendsArg arg = new GetRecommandFriendsArg();

            core.CallRpc((uint)PtcOpC2MRPC.GetRecommandFriends, arg);
            return true;
        }

        /// <summary>
        /// The two apply methods only send a packet and change no local list. The result of
        /// SendProtocol is not used.
        /// </summary>
        public bool ApplyForFriendByID(ulong accountID)
        {
            PtcC2MReq_ApplyForFriend packet = new PtcC2MReq_ApplyForFriend( );
            packet.m_qwAccountID = accountID;

            core.SendProtocol(packet);
            return true;
        }

        public bool ApplyForFriend(string accountName)
        {
            PtcC2MReq_ApplyForFriendByName packet = new PtcC2MReq_ApplyForFriendByName();
            packet.m_strAccountName = accountName;

            core.SendProtocol(packet);
            return true;
        }

        /// <summary>
        /// Removes the ID from the applier list first; an ID that is not pending returns false and
        /// nothing is sent. On success it sends the answer, requests a fresh applier list by RPC,
        /// and refreshes the notice. applierDetail keeps the old node, but GetApplierDetails walks
        /// the ID list, so that node is no longer returned.
        /// </summary>
        public bool AckForApplication(ulong accountID, bool accept)
        {
            if (!data.m_oApplierList.Remove(accountID))
            {
                return false;
            }

            PtcC2MAck_FriendApplication packet = new PtcC2MAck_FriendApplication();
            packet.m_qwAccountID = accountID;
            packet.m_bAccept = accept;
            core.SendProtocol(packet);
            UpdateAppliers();
            core.NoticeProcessor.UpdateFriendNotice();
            return true;
        }

        /// <summary>
        /// Finds the ID by a linear scan, then removes it from both the ID list and friendDetail
        /// and sends the request. An ID that is not a friend returns false without sending. Remove
        /// by value drops the first match, which is the entry the scan found.
        /// </summary>
        public bool RemoveFriend(ulong accountID)
        {
            bool removeFriend = false;
            for (int i = 0; i < data.m_oList.Count; i++)
            {
                if (data.m_oList[i] == accountID)
                {
                    data.m_oList.Remove(data.m_oList[i]);
                    removeFriend = true;
                    break;
                }
            }

            if (!removeFriend)
            {
                return false;
            }

            friendDetail.Remove(accountID);

            PtcC2MReq_RemoveFriend packet = new PtcC2MReq_RemoveFriend();
            packet.m_qwAccountID = accountID;
            core.SendProtocol(packet);
            return true;
        }

        /// <summary>
        /// Returns false for an ID already present; otherwise adds it and sends the request.
        /// blackDetail is not updated, so IsInBlackList stays false for this ID until a
        /// LoadBlackAccounts call includes it.
        /// </summary>
        public bool AddAccountToBlackList(ulong accountID)
        {
            for (int i = 0; i < data.m_oBlackList.Count; i++)
            {
                if (data.m_oBlackList[i] == accountID)
                {
                    return false;
                }
            }

            data.m_oBlackList.Add(accountID);

            PtcC2MReq_AddAccountToBlackList packet = new PtcC2MReq_AddAccountToBlackList();
            packet.m_qwAccountID = accountID;
            core.SendProtocol(packet);
            return true;
        }

        /// <summary>
        /// Removes the ID only from the ID list, then sends the request; an unlisted ID returns
        /// false and nothing is sent. blackDetail still holds any node for it, and IsInBlackList
        /// reads blackDetail.
        /// </summary>
        public bool RemoveAccountFromBlackList(ulong accountID)
        {
            if (!data.m_oBlackList.Remove(accountID))
            {
                return false;
            }

            PtcC2MReq_RemoveAccountFromBlackList packet = new PtcC2MReq_RemoveAccountFromBlackList();
            packet.m_qwAccountID = accountID;
            core.SendProtocol(packet);
            return true;
        }
        
		/// <summary>
		/// Returns the list stored in data itself, so a caller that changes it changes the stored
		/// friend IDs.
		/// </summary>
		public List<ulong> Friends
		{
			get { return data.m_oList; }
		}

		/// <summary>
		/// Builds one node per friend ID in list order. It uses the stored node when friendDetail
		/// has one and a node carrying only the ID otherwise, then sorts the new list. Unlike the
		/// applier and blacklist versions, this result is sorted.
		/// </summary>
		public List<ClientFriendNode> GetFriendDetails()
		{
			List<ClientFriendNode> nodes = new List<ClientFriendNode>();

			for (int i = 0; i < Friends.Count; i++)
			{
				if (!friendDetail.ContainsKey(Friends[i]))
				{
					ClientFriendNode node = new ClientFriendNode();
					node.m_qwAccountID = Friends[i];
					nodes.Add(node);
				}
				else
				{
					nodes.Add(friendDetail[Friends[i]]);
				}
			}

			return _SortList( nodes );
		}

        /// <summary>
        /// Checks friendDetail, which only LoadFriends fills and RemoveFriend trims.
        /// </summary>
        public bool IsFriend( ulong iID )
        {
            if (friendDetail.ContainsKey(iID))
            {
                return true;    
            }
            return false;
        }

        /// <summary>
        /// Checks blackDetail, which changes only in LoadBlackAccounts.
        /// </summary>
        public bool IsInBlackList( ulong iID )
        {
            if (blackDetail.ContainsKey(iID))
            {
                return true;
            }
            return false;
        }

        public List<ulong> Appliers
        {
            get { return data.m_oApplierList; }
        }

        /// <summary>
        /// Same build as GetFriendDetails, but the result keeps the ID list's order and is not
        /// sorted.
        /// </summary>
        public List<ClientFriendNode> GetApplierDetails()
        {
            List<ClientFriendNode> nodes = new List<ClientFriendNode>();

            for (int i = 0; i < Appliers.Count; i++)
            {
                if (!applierDetail.ContainsKey(Appliers[i]))
                {
                    ClientFriendNode node = new ClientFriendNode();
                    node.m_qwAccountID = Appliers[i];
                    nodes.Add(node);
                }
                else
                {
                    nodes.Add(applierDetail[Appliers[i]]);
                }
            }
            return nodes;
        }

        public List<ulong> BlackAccounts
        {
            get { return data.m_oBlackList; }
        }

        public List<ClientFriendNode> GetBlackDetails()
        {

            List<ClientFriendNode> nodes = new List<ClientFriendNode>();

            for (int i = 0; i < BlackAccounts.Count; i++)
            {
                if (!blackDetail.ContainsKey(BlackAccounts[i]))
                {
                    ClientFriendNode node = new ClientFriendNode();
                    node.m_qwAccountID = BlackAccounts[i];
                    nodes.Add(node);
                }
                else
                {
                    nodes.Add(blackDetail[BlackAccounts[i]]);
                }
            }
            return nodes;
        }

        /// <summary>
        /// True while at least one applier ID is pending. LoadApplier, AddApplier and
        /// AckForApplication change that count.
        /// </summary>
        public bool CanFriendNotice()
        {
            return  data.m_oApplierList.Count > 0;		
        }

        /// <summary>
        /// The two fight requests return CallRpc's result directly, unlike the Update methods.
        /// </summary>
        public bool RequestInviteFight(ulong targetID)
        {
            InviteFightArg arg = new InviteFightArg();
            arg.m_qwTargetID = targetID;

            return core.CallRpc((uint)PtcOpC2MRPC.ReqInviteFight, arg);
        }

        public bool RequestAnswerFight(ulong TargetID, bool Accept)
        {
            AnswerFightArg arg = new AnswerFightArg();
            arg.m_qwTargetID = TargetID;
            arg.m_bAccept = Accept;

            return core.CallRpc((uint)PtcOpC2MRPC.ReqAnswerFight, arg);
        }

        public bool RequestCancelFight()
        {
            PtcC2MReq_CancelInviteFight req = new PtcC2MReq_CancelInviteFight();
            return core.SendProtocol(req);
        }

		/// <summary>
		/// Sorts in place and returns the same list object it was given.
		/// </summary>
		private List<ClientFriendNode> _SortList( List<ClientFriendNode> list )
		{
			list.Sort( new ClientFriendNodeComparer() );
			return list;
		}
    }
}
