/*
 * Holds the account's persistent shop bag: goods per shop type ID, two more maps keyed by 16-bit
 * IDs, and the theme shop ID. The maps are SortedDictionary, so their keys are kept in ascending
 * order. PtcG2CNtf_UpdateThemeShopID.Process writes m_wThemeShopID through the account data.
 */
#region auto generated 2013-9-18 17:13:0

using System;
using System.Collections.Generic;
using UnityEngine;
using OBBENOR;


/// <summary>
/// 商店背包
/// </summary>
public class ShopBagDBData : CData
{
    /// <summary>
    /// Shop type ID mapped to that shop's goods, the same ShopTypeDBData carried by the shop
    /// protocols.
    /// </summary>
    public SortedDictionary<UInt16, ShopTypeDBData> m_oShopTypes;

    public SortedDictionary<UInt16, UInt16> m_oApprearData;

    /// <summary>
    /// Same key and value widths as the pair carried by PtcG2CNtf_UpdateLastOpenShop.
    /// </summary>
    public SortedDictionary<UInt16, UInt32 > m_oLastOpenShop;
    
    /// <summary>
    /// 神秘商店的商店ID
    /// </summary>
    public UInt16 m_wThemeShopID;

    public ShopBagDBData()
    {
        m_oShopTypes = new SortedDictionary<UInt16, ShopTypeDBData>();
        m_oApprearData = new SortedDictionary<UInt16, UInt16>();
        m_oLastOpenShop = new SortedDictionary<UInt16, uint>();
        m_wThemeShopID = 0;

    }
    public override void Clear()
    {
        // Clear empties the maps rather than reallocating them, so code holding a reference to a
        // map sees it become empty.
        m_oShopTypes.Clear();
        m_oApprearData.Clear();
        m_oLastOpenShop.Clear();
        m_wThemeShopID = 0;

    }

    public override CData CreateData()
    {
        return new ShopBagDBData();
    }
	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
		CData _d = CreateData();
		os.Marshal(this);
		os.UnMarshal(_d);
		
        return _d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_oShopTypes);
        _os.Marshal(m_oApprearData);
        _os.Marshal(m_oLastOpenShop);
        _os.Marshal(m_wThemeShopID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(m_oShopTypes);
        _os.UnMarshal(m_oApprearData);
        _os.UnMarshal(m_oLastOpenShop);
        // The theme shop ID is read last, after the three maps, mirroring Marshal.
        _os.UnMarshal(ref m_wThemeShopID);

        return os;
    }



}

#endregion
