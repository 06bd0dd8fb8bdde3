/*
 * Manages every team of one ETeamType with two sorted maps, team ID to CTeamInfo and role ID to
 * team ID, which JoinTeam and _LeaveTeam keep in step so a role belongs to at most one team here.
 * Creating, joining, leaving, changing leader and destroying notify each registered ITeamCallBack
 * after the change, passing the manager's team type. Teams must exist before members join, and
 * DestroyTeam removes only empty teams, so DisbandTeam empties a team and DestroyTeam then removes
 * it. SetLeader, SetTeamName, SetTeamSetting and the member-data updates change state without any
 * callback.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class CTeamInfoMgr
    {
        private ETeamType m_nTeamType;
        /// <summary>
        /// 全部的队伍信息 Dictionary TeamID <-> TeamInfo
        /// </summary>
        private SortedDictionary<uint, CTeamInfo> m_oMapTeamInfo = new SortedDictionary<uint, CTeamInfo>();

        /// <summary>
        /// 角色ID对应的队伍ID
        /// </summary>
        private SortedDictionary<UInt64, uint> m_oMapRoleID2TeamID = new SortedDictionary<UInt64, uint>();

        /// <summary>
        /// Callbacks run in registration order; RegisterTeamCallBack rejects null, and the notify
        /// loops still skip null entries.
        /// </summary>
        private List<ITeamCallBack> m_oVecTeamCallBack = new List<ITeamCallBack>();


        public CTeamInfoMgr()
        {
            // ETT_COUNT serves as the unset value until SetTeamType runs, so teams created before
            // that are tagged ETT_COUNT.
            m_nTeamType = ETeamType.ETT_COUNT;
        }

        /// <summary>
        /// Unlike Clear, this also resets the type and drops the callbacks, so the manager needs
        /// SetTeamType and RegisterTeamCallBack again before reuse.
        /// </summary>
        public void UnInit()
        {
            this.Clear();
            this.m_nTeamType = ETeamType.ETT_COUNT;
            this.m_oVecTeamCallBack.Clear();
        }

        public void SetTeamType(ETeamType nTeamType)
        {
            this.m_nTeamType = nTeamType;
        }

        public bool RegisterTeamCallBack(ITeamCallBack pTeamCallback)
        {
            if (pTeamCallback == null)
            {
                return false;
            }

            this.m_oVecTeamCallBack.Add(pTeamCallback);

            return true;
        }

        /// <summary>
        /// 创建队伍
        /// </summary>
        /// <param name="dwTeamID"></param>
        /// <returns></returns>
        public bool CreateTeam(uint dwTeamID)
        {
            // An existing team ID is refused, so an existing team and its members are never
            // overwritten.
            CTeamInfo roTeamInfo = this._GetTeamInfoByTeamID(dwTeamID);

            if (roTeamInfo != null)
            {
                return false;
            }

            roTeamInfo = new CTeamInfo();
            roTeamInfo.SetTeamType(m_nTeamType);
            roTeamInfo.SetTeamID(dwTeamID);

            // A new team starts empty with leader ID 0 and no name; the first JoinTeam sets the
            // leader.
            m_oMapTeamInfo[dwTeamID] = roTeamInfo;

            uint nUnsignedInt = 0;
            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamCallBack.Count; ++nUnsignedInt)
            {
                ITeamCallBack pTeamCallback = m_oVecTeamCallBack[(int)nUnsignedInt];

                if (pTeamCallback != null)
                {
                    pTeamCallback.OnCreateTeam(m_nTeamType, dwTeamID);
                }
            }

            return true;
        }

        /// <summary>
        /// 加入队伍
        /// </summary>
        /// <param name="dwTeamID"></param>
        /// <param name="roTeamMemberData"></param>
        /// <param name="dwPos"></param>
        /// <returns></returns>
        public bool JoinTeam(uint dwTeamID, TeamMemberData roTeamMemberData, uint dwPos)
        {
            CTeamInfo roTeamInfo = null;
            // The role map is checked first, so a role already in any team of this manager is
            // refused even when the target team is a different one.
            roTeamInfo = this._GetTeamInfoByRoleID(roTeamMemberData.m_qwRoleID);
            if (roTeamInfo != null)
            {
                return false;
            }

            roTeamInfo = this._GetTeamInfoByTeamID(dwTeamID);
            if (roTeamInfo == null)
            {
                return false;
            }


            // AddMember refuses a full team or a duplicate role, and on refusal nothing is
            // recorded in the role map.
            if (!roTeamInfo.AddMember(roTeamMemberData, dwPos))
            {
                return false;
            }


            // The first member to join an empty team becomes leader; later joins leave the leader
            // unchanged.
            if (roTeamInfo.GetMemberCount() == 1)
            {
                roTeamInfo.SetLeaderID(roTeamMemberData.m_qwRoleID);
            }

            // The role is recorded only after AddMember succeeds, which keeps the two maps
            // consistent.
            m_oMapRoleID2TeamID[roTeamMemberData.m_qwRoleID] = dwTeamID;

            // The index is read after insertion, so inserting at 1 into [A,B] reports 1, and a
            // position past the end reports the appended index.
            uint dwIndex = roTeamInfo.GetMemberIndex(roTeamMemberData.m_qwRoleID);
            uint nUnsignedInt = 0;
            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamCallBack.Count; ++nUnsignedInt)
            {
                ITeamCallBack pTeamCallback = m_oVecTeamCallBack[(int)nUnsignedInt];

                if (pTeamCallback != null)
                {
                    pTeamCallback.OnJoinTeam(m_nTeamType, dwTeamID, roTeamMemberData, dwIndex);
                }
            }

            return true;
        }

        /// <summary>
        /// 离开队伍
        /// </summary>
        /// <param name="qwRoleID"></param>
        /// <param name="nLeaveTeamReason"></param>
        /// <returns></returns>
        public bool LeaveTeam(UInt64 qwRoleID, ELeaveTeamReason nLeaveTeamReason)
        {
            CTeamInfo roTeamInfo = this._GetTeamInfoByRoleID(qwRoleID);
            if (roTeamInfo == null)
            {
                return false;
            }

            // The role map already gives the team, so the team and membership checks in _LeaveTeam
            // act as a second guard.
            return this._LeaveTeam(roTeamInfo.GetTeamID(), qwRoleID, nLeaveTeamReason);
        }

        /// <summary>
        /// 解散队伍
        /// </summary>
        /// <param name="dwTeamID"></param>
        public bool DisbandTeam(uint dwTeamID)
        {
            CTeamInfo roTeamInfo = this._GetTeamInfoByTeamID(dwTeamID);
            if (roTeamInfo == null)
            {
                return false;
            }

            // Role IDs are copied first because each LeaveTeam removes a member and shifts the
            // list; walking the live list by index would skip members, e.g. in [A,B,C] removing A
            // moves B to index 0 and the loop would go on to C.
            List<UInt64> roVecRoleID = new List<UInt64>();

            uint nUnsignedInt = 0;
            for (nUnsignedInt = 0; nUnsignedInt < roTeamInfo.GetMemberCount(); ++nUnsignedInt)
            {
                roVecRoleID.Add(roTeamInfo.GetTeamMemberDataByIndex(nUnsignedInt).m_qwRoleID);
            }

            for (nUnsignedInt = 0; nUnsignedInt < roVecRoleID.Count; ++nUnsignedInt)
            {
                // Each departure fires OnLeaveTeam with ETLEAVE_DISBAND; the emptied team stays in
                // the team map until DestroyTeam is called, and a team with no members still
                // returns true.
                this.LeaveTeam(roVecRoleID[(int)nUnsignedInt], ELeaveTeamReason.ETLEAVE_DISBAND);
            }

            return true;

        }

        /// <summary>
        /// 队长设置
        /// </summary>
        /// <param name="dwTeamID"></param>
        /// <param name="qwNewLeaderID"></param>
        /// <returns></returns>
        public bool SetLeader(uint dwTeamID, UInt64 qwNewLeaderID)
        {
            CTeamInfo roTeamInfo = this._GetTeamInfoByTeamID(dwTeamID);
            if (roTeamInfo == null)
            {
                return false;
            }

            // Naming the current leader is a failure, not a successful no-op.
            if (roTeamInfo.GetLeaderID() == qwNewLeaderID)
            {
                return false;
            }

            // The new leader must map to this very team object, so a role in another team or in
            // none fails here.
            if (this._GetTeamInfoByRoleID(qwNewLeaderID) != roTeamInfo)
            {
                return false;
            }

            // Changes the leader without notifying callbacks; ChangeLeader makes the same checks
            // and also notifies.
            roTeamInfo.SetLeaderID(qwNewLeaderID);

            return true;
        }

        /// <summary>
        /// 队长更改
        /// </summary>
        /// <param name="dwTeamID"></param>
        /// <param name="qwNewLeaderID"></param>
        /// <param name="nTeamChangeLeaderReason"></param>
        /// <returns></returns>
        public bool ChangeLeader(uint dwTeamID, UInt64 qwNewLeaderID, ETeamChangeLeaderReason nTeamChangeLeaderReason)
        {
            CTeamInfo roTeamInfo = this._GetTeamInfoByTeamID(dwTeamID);
            if (roTeamInfo == null)
            {
                return false;
            }

            if (roTeamInfo.GetLeaderID() == qwNewLeaderID)
            {
                return false;
            }

            if (this._GetTeamInfoByRoleID(qwNewLeaderID) != roTeamInfo)
            {
                return false;
            }

            // The old ID is read before overwriting so the callbacks receive both the old and the
            // new leader.
            UInt64 qwOldLeaderID = roTeamInfo.GetLeaderID();
            roTeamInfo.SetLeaderID(qwNewLeaderID);


            uint nUnsignedInt = 0;
            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamCallBack.Count; ++nUnsignedInt)
            {
                ITeamCallBack pTeamCallback = m_oVecTeamCallBack[(int)nUnsignedInt];

                if (pTeamCallback != null)
                {
                    pTeamCallback.OnChangeLeader(m_nTeamType, dwTeamID, qwOldLeaderID, qwNewLeaderID, nTeamChangeLeaderReason);
                }
            }

            return true;
        }

        /// <summary>
        /// 更改队伍名字
        /// </summary>
        /// <param name="dwTeamID"></param>
        /// <param name="strTeamName"></param>
        /// <returns></returns>
        public bool SetTeamName(uint dwTeamID, string strTeamName)
        {
            CTeamInfo roTeamInfo = this._GetTeamInfoByTeamID(dwTeamID);
            if (roTeamInfo == null)
            {
                return false;
            }

            roTeamInfo.SetTeamName(strTeamName);

            return true;
        }

        /// <summary>
        /// 更改队伍的设置
        /// </summary>
        /// <param name="dwTeamID"></param>
        /// <param name="roTeamSetting"></param>
        /// <returns></returns>
        public bool SetTeamSetting(uint dwTeamID, TeamSetting roTeamSetting)
        {
            CTeamInfo roTeamInfo = this._GetTeamInfoByTeamID(dwTeamID);
            if (roTeamInfo == null)
            {
                return false;
            }

            roTeamInfo.SetTeamSetting(roTeamSetting);

            return true;
        }

        public bool DestroyTeam(uint dwTeamID)
        {
            CTeamInfo roTeamInfo = this._GetTeamInfoByTeamID(dwTeamID);
            if (roTeamInfo == null)
            {
                return false;
            }

            // A team with members is refused, so no role is left in the role map pointing at a
            // team that no longer exists.
            if (roTeamInfo.GetMemberCount() != 0) //队伍不为空
            {
                return false;
            }

            // The team is removed before the callbacks run, so a callback that looks up this team
            // ID gets null.
            this.m_oMapTeamInfo.Remove(dwTeamID);

            uint nUnsignedInt;

            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamCallBack.Count; ++nUnsignedInt)
            {
                ITeamCallBack pTeamCallback = m_oVecTeamCallBack[(int)nUnsignedInt];

                if (pTeamCallback != null)
                {
                    pTeamCallback.OnDestroyTeam(m_nTeamType, dwTeamID);
                }
            }

            return true;
        }

        /// <summary>
        /// 设置队员是否在线
        /// </summary>
        /// <param name="qwRoleID"></param>
        /// <param name="bIsOnline"></param>
        /// <returns></returns>
        public bool SetIsOnline(UInt64 qwRoleID, bool bIsOnline)
        {
            // The team is resolved through the role map, and CTeamInfo.SetIsOnline then fails if
            // the role is missing from that team's list.
            CTeamInfo roTeamInfo = this._GetTeamInfoByRoleID(qwRoleID);
            if (roTeamInfo == null)
            {
                return false;
            }

            return roTeamInfo.SetIsOnline(qwRoleID, bIsOnline);
        }

        /// <summary>
        /// 根据角色ID,找到对应的TeamMemberData
        /// </summary>
        /// <param name="qwRoleID"></param>
        /// <returns></returns>
        public TeamMemberData GetTeamMemberDataByRoleID(UInt64 qwRoleID)
        {
            // Null when the role is in no team of this manager.
            CTeamInfo roTeamInfo = this.GetTeamInfoByRoleID(qwRoleID);
            if (roTeamInfo == null)
            {
                return null;
            }

            return roTeamInfo.GetTeamMemberDataByRoleID(qwRoleID);
        }

        /// <summary>
        /// 更新队伍成员的名子(有人修改名子时,通知队伍里所有人)
        /// </summary>
        /// <param name="roTeamMemberData"></param>
        /// <returns></returns>
        public bool UpdateTeamMemberData(TeamMemberData roTeamMemberData)
        {
            CTeamInfo roTeamInfo = this._GetTeamInfoByRoleID(roTeamMemberData.m_qwRoleID);
            if (roTeamInfo == null)
            {
                return false;
            }

            // Replaces the whole member record without firing any callback, so listeners are not
            // told of the change.
            return roTeamInfo.UpdateTeamMemberData(roTeamMemberData);
        }

        /// <summary>
        ///  更新队伍成员的部分数据
        /// </summary>
        /// <param name="roTeamMemberParticalData"></param>
        /// <returns></returns>
        public bool UpdateTeamMemberParticalData(TeamMemberParticalData roTeamMemberParticalData)
        {
            CTeamInfo roTeamInfo = this._GetTeamInfoByRoleID(roTeamMemberParticalData.m_qwRoleID);
            if (roTeamInfo == null)
            {
                return false;
            }

            return roTeamInfo.UpdateTeamMemberParticalData(roTeamMemberParticalData);

        }


        /// <summary>
        /// 根据队ID获取一个队伍信息
        /// </summary>
        /// <param name="dwTeamID"></param>
        /// <returns></returns>
        public CTeamInfo GetTeamInfoByTeamID(uint dwTeamID)
        {
            return this._GetTeamInfoByTeamID(dwTeamID);
        }

        /// <summary>
        /// 通过角色ID获取小队信息
        /// </summary>
        /// <param name="qwRoleID"></param>
        /// <returns></returns>
        public CTeamInfo GetTeamInfoByRoleID(UInt64 qwRoleID)
        {
            return this._GetTeamInfoByRoleID(qwRoleID);
        }

        /// <summary>
        /// 获取总的队伍的个数
        /// </summary>
        /// <returns></returns>
        public uint GetTeamCount()
        {
            return (uint)m_oMapTeamInfo.Count;
        }

        /// <summary>
        /// 获取总人数
        /// </summary>
        /// <returns></returns>
        public uint GetTotalRoleCount()
        {
            // Counts entries in the role map, maintained by JoinTeam and _LeaveTeam, instead of
            // summing team sizes.
            return (uint)m_oMapRoleID2TeamID.Count;
        }

        /// <summary>
        /// 清除全部数据
        /// </summary>
        public void Clear()
        {
            // Callbacks are kept, and no OnLeaveTeam or OnDestroyTeam fires for the dropped teams.
            m_oMapTeamInfo.Clear();
            m_oMapRoleID2TeamID.Clear();
        }

        public SortedDictionary<uint, CTeamInfo> GetMapTeamInfo()
        {
            // Returns the live map, so editing it bypasses the role map and the callbacks.
            return m_oMapTeamInfo;
        }

        /// <summary>
        /// 总的管理的在线人数
        /// </summary>
        /// <returns></returns>
        public uint GetAllOnLineCount()
        {
            uint dwCount=0;
            // Sums the online members of every team; an empty manager gives 0.
            foreach(KeyValuePair<uint ,CTeamInfo> roKey in m_oMapTeamInfo)
            {
                dwCount+=roKey.Value.GetMemberOnLineCount();
            }
            return dwCount;
        }


        /// <summary>
        /// 离开队伍
        /// </summary>
        /// <param name="dwTeamID"></param>
        /// <param name="qwRoleID"></param>
        /// <param name="nLeaveTeamReason"></param>
        /// <returns></returns>
        private bool _LeaveTeam(uint dwTeamID, UInt64 qwRoleID, ELeaveTeamReason nLeaveTeamReason)
        {
            CTeamInfo roTeamInfo = this._GetTeamInfoByTeamID(dwTeamID);
            if (roTeamInfo == null)
            {
                return false;
            }

            if (!roTeamInfo.IsMember(qwRoleID))
            {
                return false;
            }

            // The member record is fetched before removal so the callback can still be given the
            // departed member's data.
            TeamMemberData roTeamMemberData = roTeamInfo.GetTeamMemberDataByRoleID(qwRoleID);
            roTeamInfo.RemoveMember(qwRoleID);

            // The role map entry goes together with the list entry, keeping a later JoinTeam of
            // the same role possible.
            m_oMapRoleID2TeamID.Remove(qwRoleID);

            uint nUnsignedInt;

            // The stored leader ID is passed unchanged because this method never reassigns the
            // leader, so when the leader leaves, the value is still the departed role's ID.
            UInt64 qwNewLeaderID = roTeamInfo.GetLeaderID();
            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamCallBack.Count; ++nUnsignedInt)
            {
                ITeamCallBack pTeamCallback = m_oVecTeamCallBack[(int)nUnsignedInt];

                if (pTeamCallback != null)
                {
                    pTeamCallback.OnLeaveTeam(m_nTeamType, dwTeamID, qwNewLeaderID, roTeamMemberData, nLeaveTeamReason);
                }
            }

            return true;

        }

        /// <summary>
        /// 队内ID查询
        /// </summary>
        /// <param name="dwTeamID"></param>
        /// <returns></returns>
        private CTeamInfo _GetTeamInfoByTeamID(uint dwTeamID)
        {
            CTeamInfo roTeamInfo = null;
            if (m_oMapTeamInfo.TryGetValue(dwTeamID, out roTeamInfo) == false)
            {
                return null;
            }

            return roTeamInfo;
        }

        /// <summary>
        /// 角色ID的查找
        /// </summary>
        /// <param name="qwRoleID"></param>
        /// <returns></returns>
        private CTeamInfo _GetTeamInfoByRoleID(UInt64 qwRoleID)
        {
            uint dwTeamID = 0;
            // Null is returned both when the role has no team and when its team ID is missing from
            // the team map.
            if (m_oMapRoleID2TeamID.TryGetValue(qwRoleID, out dwTeamID) == false)
            {
                return null;
            }

            return this._GetTeamInfoByTeamID(dwTeamID);
        }


        /// <summary>
        /// 队伍信息打印
        /// </summary>
        public void Print()
        {

            Console.Write("*********************Team Info************************\n");

            // Teams print in ascending team ID because the map is sorted; the member numbers shown
            // start at 1.
            foreach(KeyValuePair<uint, CTeamInfo> roKey in m_oMapTeamInfo)
            {
                Console.Write("TeamID:{0} TeamLeaderID:{1} TeamName:{2}\n", roKey.Key, roKey.Value.GetLeaderID(), roKey.Value.GetTeamName());
                
               
                uint nUnsignedInt = 0;
                
                for (nUnsignedInt = 0; nUnsignedInt < roKey.Value.GetMemberCount(); ++nUnsignedInt)
                {
                    TeamMemberData roMemberData = roKey.Value.GetTeamMemberDataByIndex(nUnsignedInt);
                    Console.Write("-------------------- {0} -------------------\n", nUnsignedInt + 1);
                    Console.Write("RoleID:{0}\n", roMemberData.m_qwRoleID);
                    Console.Write("RoleName:{0}\n", roMemberData.m_strRoleName);
                    Console.Write("IsOnline:{0}\n", roMemberData.m_bIsOnline);
                    Console.Write("--------------------------------------------\n\n");
                }

}
        }
    }
}
