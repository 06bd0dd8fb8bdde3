/*
 * Builds and serves the role lookup from the table manager's role configs. Init must run once
 * before GetRole or GetAllHeros return anything. It wraps each config in a RoleItem and files
 * every role under its key, adding heroes to a second, hero-only map. Both maps are sorted by ID.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    //角色列表
    public class RoleTable
    {
        public RoleTable(CCore pCore)
        {
            m_pCore = pCore;
        }

        /// <summary>
        /// The maps are never cleared, so a second Init would hit Add on existing keys and throw
        /// ArgumentException. Within one call the keys come from a dictionary, so they cannot
        /// collide.
        /// </summary>
        public bool Init()
        {
            SortedDictionary<uint, RoleTableCfg> roleTableCfgs = m_pCore.TableMgr.RoleTable.GetAllRoleTableCfg();

            foreach (KeyValuePair<UInt32, RoleTableCfg> item in roleTableCfgs)
            {
                RoleItem roleItem = new RoleItem(item.Value);
                m_oMapRole.Add(item.Key, roleItem);

                if(roleItem.nUnitType == EUnitType.EUT_HERO)
                {
                    m_oMapHero.Add(item.Key, roleItem);
                }
            }
 
            return true;
        }

        /// <summary>
        /// An unknown ID returns null rather than throwing, so callers must check the result.
        /// </summary>
        public RoleItem GetRole(UInt32 dwID)
        {
            RoleItem rlue = null;
            if (!m_oMapRole.TryGetValue(dwID, out rlue))
            {
                return null;
            }
            return rlue;
        }

        public int GetRoleCount()
        {
			// This counts the source configs at call time, not m_oMapRole. It matches the built
			// roles only while the config set is unchanged since Init.
			return m_pCore.TableMgr.RoleTable.GetAllRoleTableCfg().Count;
        }

        /// <summary>
        /// This returns the live internal map, ordered by ascending ID. Changes made through it
        /// alter what later callers see.
        /// </summary>
        public SortedDictionary<uint, RoleItem> GetAllHeros()
        {
            return m_oMapHero;
        }

        private CCore m_pCore;
        private SortedDictionary<UInt32, RoleItem> m_oMapRole = new SortedDictionary<uint, RoleItem>();
        private SortedDictionary<UInt32, RoleItem> m_oMapHero = new SortedDictionary<uint, RoleItem>();
    }
}
