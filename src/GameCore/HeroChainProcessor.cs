/*
 * Looks up the configuration that links one hero to the next in a chain, keyed by the pair of
 * previous and next hero IDs. The constructor copies every entry of the core's hero chain table
 * into a dictionary keyed by that pair. GetHeroChainConf then finds a pair and also requires that
 * the next hero carries any buff the entry names.
 */
using System.Collections.Generic;
using core.unit;
using core.buff;
namespace GameCore
{
    public class HeroChainProcessor
    {
        private CCore m_pCore;
        private Dictionary<KeyValuePair<uint, uint>, HeroChainConf> m_oMapHeroChainConf;
        public HeroChainProcessor(CCore pCore)
        {
            m_pCore = pCore;
            m_oMapHeroChainConf = new Dictionary<KeyValuePair<uint, uint>, HeroChainConf>();
            // If two table entries share the same previous and next hero IDs, the one enumerated
            // later overwrites the earlier.
            foreach (KeyValuePair<ushort, HeroChainConf> oPair in m_pCore.TableMgr.HeroChainTable.GetAllHeroChainConf())
            {
                KeyValuePair<uint, uint> oKey = new KeyValuePair<uint, uint>(oPair.Value.m_dwPreHeroID,
                                                                             oPair.Value.m_dwNextHeroID);
                m_oMapHeroChainConf[oKey] = oPair.Value;
            }
        }

        /// <summary>
        /// Returns null when pNextHero is null, when the pair has no entry, when the hero has no
        /// buff list component, or when the entry names a buff the hero lacks. A buff ID of 0 means
        /// no buff is required; an entry with buff 5 matches only while buff 5 is on pNextHero.
        /// </summary>
        public HeroChainConf GetHeroChainConf(uint preRole, uint nextRole, CUnit pNextHero)
        {
            if (m_oMapHeroChainConf == null || pNextHero == null)
            {
                return null;
            }
            KeyValuePair<uint, uint> oKey = new KeyValuePair<uint, uint>(preRole, nextRole);
            if (!m_oMapHeroChainConf.ContainsKey(oKey))
            {
                return null;
            }
            HeroChainConf pHeroChainConf = m_oMapHeroChainConf[oKey];
            if (pHeroChainConf == null)
            {
                return null;
            }
            BuffList pBuffList = pNextHero.GetComponent(EUnitComponentType.BuffList) as BuffList;
            if (pBuffList == null)
            {
                return null;
            }
            if (pHeroChainConf.m_dwNextHeroBuff != 0)
            {
                // The ID is cast to ushort, so only its low 16 bits take part in the lookup.
                if (pBuffList.FindBuffByID((ushort)pHeroChainConf.m_dwNextHeroBuff) == null)
                {
                   return null;
                    
                }
            }
            return pHeroChainConf;
        }
    }
}
