/*
 * Defines the messages that carry guild data and server result codes, each tagged with its
 * MessageType through the Message base constructor. Every class here takes its whole payload in
 * the constructor and exposes it through properties with private setters, so a message's content
 * is fixed once it is built. List and object payloads are stored by reference, not copied.
 * CMyGuildUpdatedMessage also holds the static comparer that orders guild members for display.
 */
using System;
using core;
using core.message;
using System.Collections.Generic;

namespace core.guild
{
    public class CMyGuildUpdatedMessage : Message
    {
        public CMyGuildUpdatedMessage(GuildClientData data)
            : base(MessageType.MyGuildDataUpdated)
        {
            MyGuild = data;
        }

        // 负整数：lhs排在前面；正整数：rhs排在前面；0：相同
        public static int MemberDisplayPriorityCompare( GuildMemberClientData lhs, GuildMemberClientData rhs)
        {
            // Keys are checked in this order: joined members before EGMS_NOT_JOINED ones, then
            // leader, then vice leader, then higher contribution, then higher level, then lower
            // account ID. Membership state is tested before title, so a not-joined leader still
            // sorts after every joined member. For example, two joined plain members with
            // contributions 500 and 300 return -1, which puts the 500 one first; with equal
            // contribution and level, IDs 10 and 20 also return -1.
            if(lhs.m_qwAccountID == rhs.m_qwAccountID)
            {
                return 0;
            }
            if(lhs.m_eMemberState == EGuildMemberState.EGMS_NOT_JOINED && rhs.m_eMemberState != EGuildMemberState.EGMS_NOT_JOINED)
            {
                return 1;
            }
            if(lhs.m_eMemberState != EGuildMemberState.EGMS_NOT_JOINED && rhs.m_eMemberState == EGuildMemberState.EGMS_NOT_JOINED)
            {
                return -1;
            }
            // Two leaders pass both leader tests and fall through to the vice leader tests and
            // then to contribution.
            if (lhs.m_eTitle == EGuildTitleType.EGTT_LEADER && rhs.m_eTitle != EGuildTitleType.EGTT_LEADER)
            {
                return -1;
            }
            if (rhs.m_eTitle == EGuildTitleType.EGTT_LEADER && lhs.m_eTitle != EGuildTitleType.EGTT_LEADER)
            {
                return 1;
            }
            if (lhs.m_eTitle == EGuildTitleType.EGTT_VICE_LEADER && rhs.m_eTitle != EGuildTitleType.EGTT_VICE_LEADER)
            {
                return -1;
            }
            if (rhs.m_eTitle == EGuildTitleType.EGTT_VICE_LEADER && lhs.m_eTitle != EGuildTitleType.EGTT_VICE_LEADER)
            {
                return 1;
            }
            if(lhs.m_dwContribution < rhs.m_dwContribution )
            {
                return 1;
            }
            if(lhs.m_dwContribution > rhs.m_dwContribution )
            {
                return -1;
            }
            if (lhs.m_dwLevel < rhs.m_dwLevel)
            {
                return 1;
            }
            if (lhs.m_dwLevel > rhs.m_dwLevel)
            {
                return -1;
            }
            // Distinct IDs never compare equal, so the order is total and sorting the same members
            // always gives the same sequence; 0 comes only from the equal-ID test at the start.
            // The signature fits Comparison<GuildMemberClientData>, so the method can be passed to
            // List.Sort.
            return lhs.m_qwAccountID < rhs.m_qwAccountID ? -1 : 1;
        }

        /// <summary>
        /// Set only by the constructor; it holds the caller's own data object.
        /// </summary>
        public GuildClientData MyGuild
        {
            get;
            private set;
        }
    }

    public class CGuildListForApplyUpdatedMessage : Message
    {
        public CGuildListForApplyUpdatedMessage(List<GuildForApplyData> list)
            : base(MessageType.GuildListForApplyUpdated)
        {
            // Stores the list reference, so the message and its creator share the same list
            // object.
            ApplyList = list;
        }

        public List<GuildForApplyData> ApplyList
        {
            get;
            private set;
        }
    }

    public class CGuildMsgListUpdatedMessage : Message
    {
        public CGuildMsgListUpdatedMessage(List<GuildMsg> list)
            : base(MessageType.GuildMsgListUpdated)
        {
            MsgList = list;
        }

        public List<GuildMsg> MsgList
        {
            get;
            private set;
        }
    }

    public class CGuildApplierListUpdatedMessage : Message
    {
        public CGuildApplierListUpdatedMessage(List<GuildApplierData> list)
            : base(MessageType.GuildApplierListUpdated)
        {
            ApplierList = list;
        }

        public List<GuildApplierData> ApplierList
        {
            get;
            private set;
        }
    }

    public class CApplyForGuildFinishMessage : Message
    {
        public CApplyForGuildFinishMessage(bool success)
            : base(MessageType.ApplyForGuildFinish)
        {
            // Carries only a success flag, unlike the return messages below, which carry an
            // ECliRetCode.
            Success = success;
        }

        public bool Success
        {
            get;
            private set;
        }
    }

    public class CGuildForApplyByNameReturnMessage : Message
    {
        public CGuildForApplyByNameReturnMessage(GuildForApplyData data)
            : base(MessageType.GuildForApplyByNameReturn)
        {
            Data = data;
        }

        public GuildForApplyData Data
        {
            get;
            private set;
        }
    }

    public class CCreateGuildReturnMessage : Message
    {
        public CCreateGuildReturnMessage(ECliRetCode ret)
            : base(MessageType.CreateGuildReturn)
        {
            // Holds only the server result code. The apply, process, kick, leave, transfer and
            // dismiss return messages below repeat this single-ErrCode shape.
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CApplyForGuildReturnMessage : Message
    {
        public CApplyForGuildReturnMessage(ECliRetCode ret)
            : base(MessageType.ApplyForGuildReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CProcessApplicationForGuildReturnMessage : Message
    {
        public CProcessApplicationForGuildReturnMessage(ECliRetCode ret)
            : base(MessageType.ProcessApplicationForGuildReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CKickoutGuildMemberReturnMessage : Message
    {
        public CKickoutGuildMemberReturnMessage(ECliRetCode ret)
            : base(MessageType.KickoutGuildMemberReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CLeaveGuildReturnMessage : Message
    {
        public CLeaveGuildReturnMessage(ECliRetCode ret)
            : base(MessageType.LeaveGuildReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CChangeGuildMemberTitleMessage : Message
    {
        public CChangeGuildMemberTitleMessage(ECliRetCode ret, UInt64 memberID, EGuildTitleType newTitle)
            : base(MessageType.ChangeGuildMemberTitleReturn)
        {
            // Besides the result code, this carries the member and the new title that the result
            // refers to.
            ErrCode = ret;
            MemberID = memberID;
            NewTitle = newTitle;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }

        public UInt64 MemberID
        {
            get;
            private set;
        }

        public EGuildTitleType NewTitle
        {
            get;
            private set;
        }
    }

    

    public class CTransferGuildLeaderReturnMessage : Message
    {
        public CTransferGuildLeaderReturnMessage(ECliRetCode ret)
            : base(MessageType.TransferGuildLeaderReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CDismissGuildReturnMessage : Message
    {
        public CDismissGuildReturnMessage(ECliRetCode ret)
            : base(MessageType.DismissGuildReturn)
        {
            ErrCode = ret;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

    public class CChangeGuildNoticeReturnMessage : Message
    {
        public CChangeGuildNoticeReturnMessage(ECliRetCode ret,string notice)
            : base(MessageType.ChangeGuildNoticeReturn)
        {
            ErrCode = ret;
            // The notice text travels together with its result code.
            Notice = notice;
        }

        public string Notice
        {
            get;
            private set;
        }

        public ECliRetCode ErrCode
        {
            get;
            private set;
        }
    }

	public class CChangeGuildSettingReturnMessage : Message
	{
		public CChangeGuildSettingReturnMessage(ECliRetCode ret,UInt32 iconID,EGuildAccessType accessType,UInt32 minMemberLevel,string ad)
			 : base(MessageType.ChangeGuildSettingReturn)
		{
			// Carries every changed setting together with its result code: icon, access type,
			// minimum member level and the AD text.
			ErrCode = ret;
			IconID = iconID;
			AccessType = accessType;
			MinMemberLevel = minMemberLevel;
			AD = ad;
		}

		public ECliRetCode ErrCode
		{
			get;
			private set;
		}

		public UInt32 IconID
		{
			get;
			private set;
		}

		public EGuildAccessType AccessType
		{
			get;
			private set;
		}

		public UInt32 MinMemberLevel
		{
			get;
			private set;
		}

		public string AD
		{
			get;
			private set;
		}
	}

}
