/*
 * Holds one team's state on the client: ID, type, leader ID, name, setting and an ordered member
 * list capped at MAX_TEAM_MEMBER_COUNT. Members are matched by m_qwRoleID with linear scans, and a
 * member's list index is its team position, which AddMember can insert into. The leader is a plain
 * stored ID set by callers such as CTeamInfoMgr and is not tied to membership, so it can name a
 * role that is not in the list. Whole member records are replaced by role ID, while the online
 * flag is changed in place on the stored record.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class CTeamInfo
    {

        /// <summary>
        /// Public, static and not readonly, so changing it alters the cap for every team at once;
        /// IsFull compares against it.
        /// </summary>
        public static int MAX_TEAM_MEMBER_COUNT = 5;

        private uint        m_dwTeamID = 0;
        private TeamSetting m_oSetting;
        private UInt64      m_qwLeaderID = 0;
        private string      m_strTeamName;
        private ETeamType   m_nTeamType;
        /// <summary>
        /// A member's index in this list is its team position, as reported by GetMemberIndex and
        /// GetTeamMemberDataByIndex.
        /// </summary>
        private List<TeamMemberData> m_oVecTeamMemberData = new List<TeamMemberData>();

        public CTeamInfo()
        {
        }

        /// <summary>
        /// 获取队伍成员数量
        /// </summary>
        public uint GetMemberCount()
        {
            return (uint)m_oVecTeamMemberData.Count;
        }

        /// <summary>
        /// 队伍是否已满
        /// </summary>
        /// <returns></returns>
        public bool IsFull()
        {
            // Uses >= so a list at or above the cap counts as full, e.g. 5 members with the
            // default cap.
            return m_oVecTeamMemberData.Count >= CTeamInfo.MAX_TEAM_MEMBER_COUNT ? true : false;
        }

        /// <summary>
        /// 添加队员
        /// </summary>
        public bool AddMember(TeamMemberData roTeamMemberData, uint dwTeamPos)
        {
            // The full and duplicate checks both come before placement, so a rejected call leaves
            // the list unchanged.
            if (IsFull())
            {
                return false;
            }

            if (this.IsMember(roTeamMemberData.m_qwRoleID))
            {
                return false;
            }

            // A position at or past the end appends; otherwise the member is inserted and later
            // members shift back, e.g. [A,B] with C at 1 becomes [A,C,B], while C at 7 becomes
            // [A,B,C].
            if (dwTeamPos >= m_oVecTeamMemberData.Count)
            {
                m_oVecTeamMemberData.Add(roTeamMemberData);
            }
            else
            {
                m_oVecTeamMemberData.Insert((int)dwTeamPos, roTeamMemberData);
            }

            return true;
        }

        public ETeamType GetTeamType()
        {
            return m_nTeamType;
        }

        public void SetTeamType(ETeamType val)
        {
            m_nTeamType = val;
        }

        public void GetRoleIDList(List<UInt64> roVecRoleIDList)
        {
            // The caller's list is cleared first, so it ends up holding exactly this team's role
            // IDs in position order.
            roVecRoleIDList.Clear();
            uint nUnsignedInt = 0;

            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamMemberData.Count; ++nUnsignedInt)
            {
                roVecRoleIDList.Add(m_oVecTeamMemberData[(int)nUnsignedInt].m_qwRoleID);
            }

        }


        /// <summary>
        /// 按RoleID更新队伍中的成员信息
        /// </summary>
        /// <param name="roTeamMemberData"></param>
        /// <returns></returns>
        public bool UpdateTeamMemberData(TeamMemberData roTeamMemberData)
        {
            uint nUnsignedInt = 0;

            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamMemberData.Count; ++nUnsignedInt)
            {
                if (m_oVecTeamMemberData[(int)nUnsignedInt].m_qwRoleID == roTeamMemberData.m_qwRoleID)
                {
                    break;
                }
            }

            // When the loop finds no match it leaves the index equal to Count, which is the
            // not-found signal checked here.
            if (nUnsignedInt == m_oVecTeamMemberData.Count)
            {
                return false;
            }
          
            // The new record replaces the old one at the same position, so order is kept, but
            // references held to the old record no longer reflect the team.
            m_oVecTeamMemberData[(int)nUnsignedInt] = roTeamMemberData;

            return true;
        }

        /// <summary>
        /// 更新队伍成员的部分数据
        /// </summary>
        /// <param name="roTeamMemberParticalData"></param>
        /// <returns></returns>

        public bool UpdateTeamMemberParticalData(TeamMemberParticalData roTeamMemberParticalData)
        {
            TeamMemberData roTeamMemberData;
            // Only the online flag is copied from the partial data, and it is written into the
            // stored member record in place.
            roTeamMemberData = this._GetTeamMemberDataByRoleID(roTeamMemberParticalData.m_qwRoleID);
            if (roTeamMemberData == null)
            {
                return false;
            }

            roTeamMemberData.m_bIsOnline = roTeamMemberParticalData.m_bIsOnline;
            return true;
        }


        /// <summary>
        /// 队员离队
        /// </summary>
        public bool RemoveMember(UInt64 qwRoleID)
        {
            uint nUnsignedInt = 0;

            // Removes only the first match and returns at once, so the loop never continues over
            // the shortened list.
            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamMemberData.Count; ++nUnsignedInt)
            {
                if (m_oVecTeamMemberData[(int)nUnsignedInt].m_qwRoleID == qwRoleID)
                {
                    m_oVecTeamMemberData.RemoveAt((int)nUnsignedInt);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取队员的序号
        /// </summary>
        public uint GetMemberIndex(UInt64 qwRoleID)
        {
            uint nUnsignedInt = 0;

            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamMemberData.Count; ++nUnsignedInt)
            {
                if (m_oVecTeamMemberData[(int)nUnsignedInt].m_qwRoleID == qwRoleID)
                {
                    return nUnsignedInt;
                }
            }

            // uint.MaxValue signals that the role is not a member.
            return uint.MaxValue;
        }

        /// <summary>
        /// 判断玩家是否存在
        /// </summary>
        /// <param name="qwRoleID"></param>
        /// <returns></returns>
        public bool IsMember(UInt64 qwRoleID)
        {
            uint nUnsignedInt = 0;

            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamMemberData.Count; ++nUnsignedInt)
            {
                if (m_oVecTeamMemberData[(int)nUnsignedInt].m_qwRoleID == qwRoleID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 设置队员是否在线
        /// </summary>
        /// <param name="qwRoleID"></param>
        /// <param name="bIsOnline"></param>
        public bool SetIsOnline(UInt64 qwRoleID, bool bIsOnline)
        {
            // Writes straight into the stored record, so every holder of that record sees the new
            // flag.
            TeamMemberData roTeamMemberData = this._GetTeamMemberDataByRoleID(qwRoleID);

            if (roTeamMemberData == null)
            {
                return false;
            }

            roTeamMemberData.m_bIsOnline = bIsOnline;
            return true;
        }

        /// <summary>
        /// 是否为全部离线
        /// </summary>
        public bool IsAllOffine()
        {
            uint nUnsignedInt = 0;
            // An empty team counts as all offline, since the loop never runs.
            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamMemberData.Count; ++nUnsignedInt)
            {
                if (m_oVecTeamMemberData[(int)nUnsignedInt].m_bIsOnline)
                {
                    return false;
                }
            }
            return true;
        }

        public uint GetMemberOnLineCount()
        {
            uint dwCount =0;
            uint nUnsignedInt = 0;
            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamMemberData.Count; ++nUnsignedInt)
            {
                if (m_oVecTeamMemberData[(int)nUnsignedInt].m_bIsOnline)
                {
                    ++dwCount;
                }
            }

            return dwCount;
        }


        /// <summary>
        /// 获取队伍成员信息
        /// </summary>
        /// <param name="dwIndex"></param>
        /// <returns></returns>
        public TeamMemberData GetTeamMemberDataByIndex(uint dwIndex)
        {
            // Indexes at or past Count return null instead of throwing.
            if (dwIndex >= m_oVecTeamMemberData.Count)
            {
                return null;
            }

            return m_oVecTeamMemberData[(int)dwIndex];

        }

        public TeamMemberData GetTeamMemberDataByRoleID(UInt64 qwRoleID)
        {
            uint nUnsignedInt = 0;

            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamMemberData.Count; ++nUnsignedInt)
            {
                if (m_oVecTeamMemberData[(int)nUnsignedInt].m_qwRoleID == qwRoleID)
                {
                    return m_oVecTeamMemberData[(int)nUnsignedInt];
                }
            }

            return null;
        }

        public string GetLeaderName()
        {
            // The leader is looked up among current members; if the stored leader ID is not one of
            // them, such as the default 0, the result is the empty string.
            TeamMemberData roTeamMemberData = GetTeamMemberDataByRoleID(m_qwLeaderID);
            if (roTeamMemberData == null)
            {
                return string.Empty;
            }

            return roTeamMemberData.m_strRoleName;

        }

        /// <summary>
        /// 获取队伍id
        /// </summary>
        /// <returns></returns>
        public uint GetTeamID()
        {
            return this.m_dwTeamID;
        }

        /// <summary>
        /// 设置队伍id
        /// </summary>
        /// <param name="dwTeamID"></param>
        public void SetTeamID(uint dwTeamID)
        {
            this.m_dwTeamID = dwTeamID;
        }

        /// <summary>
        /// 获取队伍设置
        /// </summary>
        /// <returns></returns>
        public TeamSetting GetTeamSetting()
        {
            return this.m_oSetting;
        }

        /// <summary>
        /// 设置队伍设置
        /// </summary>
        /// <param name="roTeamSetting"></param>
        public void SetTeamSetting(TeamSetting roTeamSetting)
        {
            this.m_oSetting = roTeamSetting;
        }

        /// <summary>
        /// 获取队长的ID
        /// </summary>
        /// <returns></returns>
        public UInt64 GetLeaderID()
        {
            return this.m_qwLeaderID;
        }

        /// <summary>
        /// 设置队伍队长
        /// </summary>
        /// <param name="qwRoleID"></param>
        public void SetLeaderID(UInt64 qwRoleID)
        {
            this.m_qwLeaderID = qwRoleID;
        }

        /// <summary>
        /// 获取队伍名字
        /// </summary>
        /// <returns></returns>
        public string GetTeamName()
        {
            return this.m_strTeamName;
        }

        /// <summary>
        /// 设置队伍名字
        /// </summary>
        /// <param name="strTeamName"></param>
        public void SetTeamName(string strTeamName)
        {
            this.m_strTeamName = strTeamName;
        }

        /// <summary>
        /// 获得全部队伍信息
        /// </summary>
        /// <returns></returns>
        public List<TeamMemberData> GetAllTeamMemberData()
        {
            // Returns the live list, so adding to it directly skips the cap and duplicate checks
            // in AddMember.
            return m_oVecTeamMemberData;
        }


        /// <summary>
        /// 按RoleID查找队伍中的成员信息
        /// </summary>
        /// <param name="qwRoleID"></param>
        /// <returns></returns>
        private TeamMemberData _GetTeamMemberDataByRoleID(UInt64 qwRoleID)
        {
            // Same scan as GetTeamMemberDataByRoleID: returns the first member with the role ID,
            // or null.
            uint nUnsignedInt = 0;

            for (nUnsignedInt = 0; nUnsignedInt < m_oVecTeamMemberData.Count; ++nUnsignedInt)
            {
                if (m_oVecTeamMemberData[(int)nUnsignedInt].m_qwRoleID == qwRoleID)
                {
                    return m_oVecTeamMemberData[(int)nUnsignedInt];
                }
            }

            return null;
        }
    }
}
