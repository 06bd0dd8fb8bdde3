/*
 * Inverts the restriction table: each config lists the roles its own role restricts, and Init
 * builds a map from each restricted role to the roles that restrict it. For example, role 1
 * restricting {2, 3} and role 4 restricting {2} yields 2 → {1, 4} and 3 → {1}. Lookups read only
 * that map, so Init must run first.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class QingyuanBeRestrictedTable
    {
        CCore core;

        public QingyuanBeRestrictedTable(CCore core)
        {
            this.core = core;
        }

        private Dictionary<UInt32, List<UInt32>> m_oBeRestrictedMap = new Dictionary<UInt32, List<UInt32>>();

        public bool Init()
        {
            SortedDictionary<UInt32, QingYuanRestrictionCfg> cfgs = core.TableMgr.QingYuanRestrictionTable.GetAllQingYuanRestrictionCfg();
            foreach (KeyValuePair<UInt32, QingYuanRestrictionCfg> pair in cfgs)
            {
                List<UInt32> restricted_role_id = pair.Value.m_oRestrictedRoleID;
                foreach (UInt32 temp_restricted_role_id in restricted_role_id)
                {
                    if (m_oBeRestrictedMap.ContainsKey(temp_restricted_role_id))
                    {
                        // The Contains check keeps each restricting role at most once per list,
                        // even if configs repeat it.
                        if (!m_oBeRestrictedMap[temp_restricted_role_id].Contains(pair.Value.m_dwRoleID))
                        {
                            m_oBeRestrictedMap[temp_restricted_role_id].Add(pair.Value.m_dwRoleID);
                        }
                    }
                    else
                    {
                        List<UInt32> be_restricted_role_id = new List<uint>();
                        be_restricted_role_id.Add(pair.Value.m_dwRoleID);
                        m_oBeRestrictedMap.Add(temp_restricted_role_id, be_restricted_role_id);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null for a role that no one restricts; otherwise it returns the stored list
        /// itself, so a caller's changes alter the table.
        /// </summary>
        public List<UInt32> GetBeRestrictedList(UInt32 dwRoleID)
        {
            if (m_oBeRestrictedMap.ContainsKey(dwRoleID))
            {
                return m_oBeRestrictedMap[dwRoleID];
            }
            return null;
        }
    }
}
