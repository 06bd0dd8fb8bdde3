/*
 * Front end for team actions on the client: it owns one CTeamInfoMgr per ETeamType value and turns
 * each user action into a relation protocol sent through the core. Each send method fetches the
 * protocol object by its ID from the core's send templates, casts it to the concrete type, fills
 * its fields and sends it, discarding the send result. These methods never touch the managers'
 * state themselves. The constructor builds the managers, and Init must run before any send, since
 * it supplies the core and registers the normal-team and system-team callbacks.
 */
using System;
using core;

namespace GameCore
{
	public class CRelationProcessor
	{
		/// <summary>
		/// Null until Init runs, and every send method dereferences it.
		/// </summary>
		private CCore     m_pCore;
        private CTeamInfoMgr[] m_aTeamInfoMgr = null;

		public CRelationProcessor()
		{		
            // Indexed by ETeamType cast to int, so the slot order follows the enum values 0 to
            // ETT_COUNT-1.
            m_aTeamInfoMgr = new CTeamInfoMgr[(int)ETeamType.ETT_COUNT];

			uint nUnsignedInt=0;

            // Each manager is tagged with its own type so the teams it creates and the callbacks
            // it fires carry that type.
            for (nUnsignedInt = 0; nUnsignedInt < (int)ETeamType.ETT_COUNT; ++nUnsignedInt)
            {
                m_aTeamInfoMgr[nUnsignedInt] = new CTeamInfoMgr();
                m_aTeamInfoMgr[nUnsignedInt].SetTeamType((ETeamType)nUnsignedInt);
            }
		}

		/// <summary>
		/// Always returns true, and a null callback is simply not registered for that type; calling
		/// Init twice adds the callbacks again, so each event would then reach them twice.
		/// </summary>
		public bool Init(CCore pCore, ITeamCallBack pTeamCallback, ITeamCallBack pSystemTeamCallback)
		{
			m_pCore = pCore;

            if (pTeamCallback != null)
            {
                m_aTeamInfoMgr[(int)ETeamType.ETT_NORMAL_TEAM].RegisterTeamCallBack(pTeamCallback);
            }

            if (pSystemTeamCallback != null)
            {
                m_aTeamInfoMgr[(int)ETeamType.ETT_SYSTEM_TEAM].RegisterTeamCallBack(pSystemTeamCallback);
            }

            return true;
		}

		public void UnInit()
		{
		}

        public CTeamInfoMgr GetTeamInfoMgr(ETeamType nTeamType)
        {
            // Range-checks the enum value because a cast integer outside the declared members,
            // such as -1 or ETT_COUNT, would otherwise index past the array; such values return
            // null.
            if (nTeamType < 0 || nTeamType >= ETeamType.ETT_COUNT)
            {
                return null;
            }
            return m_aTeamInfoMgr[(int)nTeamType];
        }

        public void Clear()
        {
            int  nInt;
            // Empties each manager's team and role maps but leaves registered callbacks in place.
            for (nInt = 0; nInt < (int)ETeamType.ETT_COUNT; ++nInt)
            {
                m_aTeamInfoMgr[nInt].Clear();
            }
        }


        /// <summary>
        /// 回答组队邀请 
        /// </summary>
        /// <param name="qwInviterRoleID"></param>
        /// <param name="nResult"></param>
        public void AnswerTeamInvite(UInt64 qwInviterRoleID, EInviteRes nResult)
        {
            // The cast assumes the core returns the matching protocol class for this ID; a
            // different type throws InvalidCastException, and the same pattern holds for every
            // send below.
            PtcC2MNtf_AnswerInvite oPtc = (PtcC2MNtf_AnswerInvite)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MNtf_AnswerInvite));
            oPtc.m_qwInviterRoleID = qwInviterRoleID;
            oPtc.m_eResult = nResult;
            m_pCore.SendProtocol(oPtc);
        }

        public void ChangeTeamLeader(UInt64 qwRoleID)
        {
            PtcC2MReq_ChangeTeamLeader oPtc = (PtcC2MReq_ChangeTeamLeader)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_ChangeTeamLeader));
            oPtc.m_qwRoleID = qwRoleID;
            m_pCore.SendProtocol(oPtc);
        }


        public void GetApplyTeamList()
        {
            // Carries no fields; sending the request alone asks for the list of players applying
            // to the team.
            PtcC2MReq_GetApplyList oPtc = (PtcC2MReq_GetApplyList)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_GetApplyList));
            m_pCore.SendProtocol(oPtc);
        }



        /// <summary>
        /// 离开队伍
        /// </summary>
        public void LeaveTeam()
        {
            PtcC2MReq_LeaveTeam oPtc = (PtcC2MReq_LeaveTeam)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_LeaveTeam));
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// 队长踢出队伍
        /// </summary>
        /// <param name="qwRoleID"></param>
        public void KickoutTeam(UInt64 qwRoleID)
        {
            PtcC2MReq_KickoutTeam oPtc = (PtcC2MReq_KickoutTeam)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_KickoutTeam));
            oPtc.m_qwRoleID = qwRoleID;
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// This overload takes no role ID and sends the same LeaveTeam request as LeaveTeam.
        /// </summary>
        public void KickoutTeam()
        {
            PtcC2MReq_LeaveTeam oPtc = (PtcC2MReq_LeaveTeam)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_LeaveTeam));
            m_pCore.SendProtocol(oPtc);
        }




        /// <summary>
        /// 队员 聊天窗口通过队伍的ID快速加入队伍
        /// </summary>
        /// <param name="dwTeamID"></param>
        public void JoinTeamByTeamID(uint dwTeamID)
        {
            PtcC2MReq_SendJoinTeamRequest oPtc = (PtcC2MReq_SendJoinTeamRequest)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_SendJoinTeamRequest));
            oPtc.m_dwTeamID = dwTeamID;
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// Same join request as JoinTeamByTeamID, but the team is named through a player's role ID
        /// instead of a team ID.
        /// </summary>
        public void JoinTeamByRoleID(UInt64 qwRoleID)
        {
            PtcC2MReq_SendJoinTeamRequestByRoleID oPtc = (PtcC2MReq_SendJoinTeamRequestByRoleID)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_SendJoinTeamRequestByRoleID));
            oPtc.m_qwRoleID = qwRoleID;
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// 队长邀请玩家加入队伍
        /// </summary>
        /// <param name="qwRoleID"></param>
        public void TeamInvite(UInt64 qwRoleID)
        {
            PtcC2MReq_SendTeamInvite oPtc = (PtcC2MReq_SendTeamInvite)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_SendTeamInvite));
            oPtc.m_qwRoleID = qwRoleID;
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// Accepting and rejecting act on one applicant named by role ID, while RejectAllApply
        /// below sends no ID.
        /// </summary>
        public void AcceptApply(UInt64 qwRoleID)
        {
            PtcC2MReq_AcceptApply oPtc = (PtcC2MReq_AcceptApply)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_AcceptApply));
            oPtc.m_qwRoleID = qwRoleID;
            m_pCore.SendProtocol(oPtc);
        }

        public void RejectApply(UInt64 qwRoleID)
        {
            PtcC2MReq_RejectApply oPtc = (PtcC2MReq_RejectApply)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_RejectApply));
            oPtc.m_qwRoleID = qwRoleID;
            m_pCore.SendProtocol(oPtc);
        }

        public void RejectAllApply()
        {
            PtcC2MReq_RejectAllApply oPtc = (PtcC2MReq_RejectAllApply)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_RejectAllApply));
            m_pCore.SendProtocol(oPtc);
        }

        public void ChangeTeamName(string strTeamName)
        {
            // The name is sent exactly as given, with no length or empty check here.
            PtcC2MReq_TeamChangeName oPtc = (PtcC2MReq_TeamChangeName)(m_pCore.GetSendProtocolTemplate((ushort)ERelationProtocols.PtcC2MReq_TeamChangeName));
            oPtc.m_strNewTeamName = strTeamName;
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// Prints only the normal and system managers; any other ETeamType slot is not shown.
        /// </summary>
        public void Print()
        {
            Console.Write("******************Normal Team Info*******************\n");
            m_aTeamInfoMgr[(int)ETeamType.ETT_NORMAL_TEAM].Print();
            Console.Write("\n\n******************System Team Info*******************\n");
            m_aTeamInfoMgr[(int)ETeamType.ETT_SYSTEM_TEAM].Print();
        }


    }

}
