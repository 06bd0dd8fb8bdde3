/*
 * Builds, from the faction configuration table, a map from each faction ID to the sets of faction
 * IDs it treats as amicable or opposite, and answers relation queries from that map. Init must run
 * before GetRelation, since the map is only created there. Init walks the configuration in
 * ascending key order and passes each entry to _AddToFactionRelationMap. GetRelation reads only
 * the left faction's entry, so each relation runs one way, as configured.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class CRelationMgr
    {
        private CCore m_pCore;

        //记录阵营的基础数据，的映射 faction
        private SortedDictionary<ushort , CFactionRelationInfo> m_oMapFactionID_FactionRelation;

        public CRelationMgr(CCore pCore)
        {
            m_pCore = pCore;

        }

        /// <summary>
        /// Recreates the map on every call. On a duplicate faction ID it returns false at once and
        /// leaves the entries added so far in the map.
        /// </summary>
        public bool Init()
        {
            m_oMapFactionID_FactionRelation = new SortedDictionary<ushort, CFactionRelationInfo>();
            System.Collections.Generic.SortedDictionary<ushort, FactionConf> oFactionConfList = m_pCore.TableMgr.FactionTable.GetAllFactionConf();
            SortedDictionary <ushort, FactionConf>.Enumerator oConfItor = oFactionConfList.GetEnumerator();
            while (oConfItor.MoveNext())
            {
                if (!this._AddToFactionRelationMap(oConfItor.Current.Value))
                {
                    return false;
                }
            }
            return true;
        }

        private bool _AddToFactionRelationMap(FactionConf roFactionConf)
        {
            // A faction ID already in the map is rejected instead of overwritten, so the first
            // entry for that ID is kept.
            if (m_oMapFactionID_FactionRelation.ContainsKey(roFactionConf.m_wFactionID))
            {
                //配置文件中FACTIONID重复。
                CLogProcessor.Instance().LOG_CRI("_AddToFactionRelationMap, faction.txt factionid duplicated \" {0} \"", roFactionConf.m_wFactionID);
                return false;
            }

            CFactionRelationInfo roFactionRelationInfo = new CFactionRelationInfo();
            for (int i = 0; i < roFactionConf.m_oAmicableFactions.Count; i++)
            {
                roFactionRelationInfo.m_oSetAmicableFaction.Add(roFactionConf.m_oAmicableFactions[i]);
            }

            for (int i = 0; i < roFactionConf.m_oOppositeFactions.Count; i++)
            {
                roFactionRelationInfo.m_oSetOppositeFactionID.Add(roFactionConf.m_oOppositeFactions[i]);
            }

            m_oMapFactionID_FactionRelation.Add(roFactionConf.m_wFactionID, roFactionRelationInfo);
            return true;
        }

        /// <summary>
        /// Only the left faction's lists decide the result. Example: if faction 1 lists 2 as
        /// opposite and faction 2 lists nothing, GetRelation(1, 2) returns opposite but
        /// GetRelation(2, 1) returns neutral.
        /// </summary>
        public EBattleRelation GetRelation(ushort wLeftFactionID, ushort wRightFactionID)
        {
            if (m_oMapFactionID_FactionRelation.ContainsKey(wLeftFactionID) == false)
            {
                //如果没有关系，默认为中立
                return EBattleRelation.BATTLE_RELATION_NEUTRAL;
            }

            // Amicable is checked first, so a faction found in both of the left faction's sets
            // counts as amicable.
            if (m_oMapFactionID_FactionRelation[wLeftFactionID].m_oSetAmicableFaction.Contains(wRightFactionID) == true)
            {
                return EBattleRelation.BATTLE_RELATION_AMICABLE;
            }

            if (m_oMapFactionID_FactionRelation[wLeftFactionID].m_oSetOppositeFactionID.Contains(wRightFactionID) == true)
            {
                return EBattleRelation.BATTLE_RELATION_OPPOSITE;
            }

            return EBattleRelation.BATTLE_RELATION_NEUTRAL;
        }
    }
}
