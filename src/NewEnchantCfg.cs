/*
 * Plain data holders filled by NewEnchantTable.Init: an EnchantInfo per kungfu position, and
 * within it an EnchantDetailsInfo per quality with its needed value, cost, hero level and positive
 * attribute bonuses.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class EnchantDetailsInfo
{
    public UInt32 m_dwNeededEnchantValue { get; set; }

    public Dictionary<EAttribute, int> m_oAddedAttrDict { get; set; }

    public int m_nEnchantCost { get; set;}

    public UInt16 m_wHeroLevel { get; set; }
}

public class EnchantInfo
{
    public Dictionary<EQuality, EnchantDetailsInfo> m_oEnchantDetailsInfoDic { get; set; }

    public UInt32 m_dwTotalNeededPurifyValue { get; set;}
}

public class NewEnchantCfg
{
    public Dictionary<EKungfuPos, EnchantInfo> m_oNewEnchantCfgDict;
    /// <summary>
    /// Leaves m_oNewEnchantCfgDict null; NewEnchantTable.Init assigns the dictionary right after
    /// construction.
    /// </summary>
    public NewEnchantCfg()
	{
        
	}
}
