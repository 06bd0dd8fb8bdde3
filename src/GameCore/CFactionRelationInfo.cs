/*
 * Holds two sorted sets of 16-bit faction ids, one for opposite factions and one for amicable
 * ones, each created empty per instance.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class CFactionRelationInfo
    {
        
        public OBBENOR.SortedSet<UInt16> m_oSetOppositeFactionID = new OBBENOR.SortedSet<UInt16>(); 
        public OBBENOR.SortedSet<UInt16> m_oSetAmicableFaction = new OBBENOR.SortedSet<UInt16>(); 

        public CFactionRelationInfo()
        {}
    }
}
