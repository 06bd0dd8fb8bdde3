/*
 * Builds an index from each item a map may drop to the maps that list it, using campaign maps and
 * three other map types. Init also registers each non-start campaign map as a chapter mission and
 * stores its index in the chapter. Init returns false at the first map whose chapter and
 * difficulty are rejected. GetMap and GetMapResource read map configs from the table manager.
 */
using System.Collections.Generic;
using OBBENOR;
namespace GameCore
{
    public class MapCfgTable
    {
        private CCore m_pCore;
        /// <summary>
        /// Maps an item ID to the IDs of the maps that may drop it. A map that lists the same item
        /// twice appears twice in that item's list.
        /// </summary>
        private Dictionary<uint, System.Collections.Generic.List<ushort>> m_oMapDropItemID2MapIDs = new Dictionary<uint, System.Collections.Generic.List<ushort>>();
        public MapCfgTable(CCore pCore)
        {
            m_pCore = pCore;
        }
        public bool Init()
        {
            // Maps are visited in ascending key order, so chapter missions are registered in that
            // order.
            SortedDictionary<uint, MapCfg> MapCfgMap = m_pCore.TableMgr.MapCfgTable.GetAllTableCfgSortByLine();
            foreach (KeyValuePair<uint, MapCfg> MapCfgPair in MapCfgMap) {
                MapCfg MapCfgInfo = MapCfgPair.Value;
                if (MapCfgInfo.MapType == EMapType.EMT_CAMPAIGN)
                {
                    MapCfgInfo.NpcWaves = null;

                    if (MapCfgInfo.CampaignMissionType != ECampaignMissionType.ECMT_BEGIN_MAP) // 非起始MAP
                    {
                        MapCfgInfo.IndexInChapter = m_pCore.ChapterMgr.AddMission(MapCfgInfo.ChapterID, MapCfgInfo.Difficulty, MapCfgInfo.ID);
                        // A -1 index stops Init with a critical log naming the row. Index entries
                        // already added for earlier maps are kept.
                        if (MapCfgInfo.IndexInChapter == -1) {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Init, Fail! Row:{0}, ChapterID and Difficulty is error", MapCfgPair.Key);
                            return false;
                        }
                    }
                    for (int i=0; i<MapCfgInfo.MaybeDropItemIDList.Count; i++)
                    {
                        _AddMayBeDropItemToMap(MapCfgInfo.MaybeDropItemIDList[i], MapCfgInfo.ID);
                    }
                }else if(MapCfgInfo.MapType == EMapType.EMT_WUSHUANG || MapCfgInfo.MapType == EMapType.EMT_ENCHOU || MapCfgInfo.MapType == EMapType.EMT_TAOHUA) //无双的关卡
                {
                    MapCfgInfo.NpcWaves = null;
                    for (int i=0; i<MapCfgInfo.MaybeDropItemIDList.Count; i++)
                    {
                        _AddMayBeDropItemToMap(MapCfgInfo.MaybeDropItemIDList[i], MapCfgInfo.ID);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Creates the list the first time an item ID is seen, then appends the map ID.
        /// </summary>
        private void _AddMayBeDropItemToMap(uint dwItemID, ushort id)
        {
            if (!m_oMapDropItemID2MapIDs.ContainsKey(dwItemID))
            {
                m_oMapDropItemID2MapIDs[dwItemID] = new List<ushort>();
            }
            m_oMapDropItemID2MapIDs[dwItemID].Add(id);
        }

        public MapCfg GetMap(ushort id){
            return m_pCore.TableMgr.MapCfgTable.GetMapCfg(id);
        }
        /// <summary>
        /// Returns an empty string when the map ID has no config.
        /// </summary>
        public string GetMapResource(ushort id){
            MapCfg mapCfg = GetMap(id);
            if (mapCfg != null) {
                return mapCfg.MapResource;
            }
            return string.Empty;
        }
    }
}
