/*
 * Defines shop messages and records as CData subclasses, each writing and reading its public
 * fields through a COctetsStream in one fixed order. Two request types carry shop type, goods and
 * position numbers. Two replies carry an ECliRetCode, and one of them also carries a nested
 * ShopTypeDBData that holds a list of ShopGoodsData. SShopGoodsConf, SShopRefreshConf and
 * SShopTypeConf hold goods, refresh-cost and shop-type settings in the same form. Every class
 * clones itself by marshalling into a fresh stream and unmarshalling into an instance from
 * CreateData, and Clear returns each object to its constructor defaults, emptying any lists.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Serialised as ushort shop type, ushort goods id, then byte position, in that order; changing a
/// field's type or order changes the layout that the writing and reading ends must share.
/// </summary>
public class ShopBuyItemReqArg : CData 
{
	/// <summary>
	/// Zeroes all three fields, the same state the constructor leaves, so an instance can be reused
	/// without leftovers from an earlier request.
	/// </summary>
	public override void Clear()
	{
		m_wShopTypeID = 0;
		m_wGoodsID = 0;
		m_btPosition = 0;
	}

	/// <summary>
	/// Returns a blank instance of the concrete class; Clone depends on this to get a target of the
	/// right type to read into.
	/// </summary>
	public override CData CreateData()
	{
		return new ShopBuyItemReqArg();
	}

	/// <summary>
	/// Copies by round trip: this object is written into a new stream, then read back into a new
	/// instance, so the copy holds exactly what Marshal writes and UnMarshal reads. For example,
	/// shop type 3, goods 12 and position 2 come back as a separate object with 3, 12 and 2.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData result = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(result);
		return result;
	}

	/// <summary>
	/// The cast throws InvalidCastException if os is any other IOctetsStream implementation; fields
	/// are read in exactly the order Marshal writes them, and the same stream is returned.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_wShopTypeID);
		oStream.UnMarshal(ref m_wGoodsID);
		oStream.UnMarshal(ref m_btPosition);
		return os;
	}

	/// <summary>
	/// This order is the layout contract: inserting a field here without the matching line at the
	/// same place in UnMarshal shifts every later read.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_wShopTypeID);
		oStream.Marshal(m_wGoodsID);
		oStream.Marshal(m_btPosition);
		return os;
	}

	public ushort m_wShopTypeID;
	public ushort m_wGoodsID;
	/// <summary>
	/// A byte, so the position is limited to 0 through 255.
	/// </summary>
	public byte m_btPosition;
	public ShopBuyItemReqArg()
	{
		m_wShopTypeID = 0;
		m_wGoodsID = 0;
		m_btPosition = 0;
	}
}

/// <summary>
/// Carries only a return code; the constructor and Clear both set it to ECRC_SUCCESS, so a fresh or
/// cleared result reads as success until another code is assigned or read in.
/// </summary>
public class ShopBuyItemReqRes : CData 
{
	public override void Clear()
	{
		m_eErrCode = (ECliRetCode.ECRC_SUCCESS);
	}

	public override CData CreateData()
	{
		return new ShopBuyItemReqRes();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData result = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(result);
		return result;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_eErrCode);
		return os;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_eErrCode);
		return os;
	}

	public ECliRetCode m_eErrCode;
	public ShopBuyItemReqRes()
	{
		m_eErrCode = (ECliRetCode.ECRC_SUCCESS);
	}
}

/// <summary>
/// Holds three ushort counters, each limited to 0 through 65535, serialised as goods id, item
/// count, then buy count; ShopTypeDBData keeps these as list elements.
/// </summary>
public class ShopGoodsData : CData 
{
	public override void Clear()
	{
		m_wGoodsID = 0;
		m_wItemCount = 0;
		m_wBuyCount = 0;
	}

	public override CData CreateData()
	{
		return new ShopGoodsData();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData result = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(result);
		return result;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_wGoodsID);
		oStream.UnMarshal(ref m_wItemCount);
		oStream.UnMarshal(ref m_wBuyCount);
		return os;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_wGoodsID);
		oStream.Marshal(m_wItemCount);
		oStream.Marshal(m_wBuyCount);
		return os;
	}

	public ushort m_wGoodsID;
	public ushort m_wItemCount;
	public ushort m_wBuyCount;
	public ShopGoodsData()
	{
		m_wGoodsID = 0;
		m_wItemCount = 0;
		m_wBuyCount = 0;
	}
}

/// <summary>
/// Carries a single ushort shop type id and follows the same Clear, Clone and marshal pattern as
/// the other messages.
/// </summary>
public class ShopOpenReqArg : CData 
{
	public override void Clear()
	{
		m_wShopTypeID = 0;
	}

	public override CData CreateData()
	{
		return new ShopOpenReqArg();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData result = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(result);
		return result;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_wShopTypeID);
		return os;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_wShopTypeID);
		return os;
	}

	public ushort m_wShopTypeID;
	public ShopOpenReqArg()
	{
		m_wShopTypeID = 0;
	}
}

/// <summary>
/// Serialises the return code first, then the nested ShopTypeDBData.
/// </summary>
public class ShopOpenReqRes : CData 
{
	public override void Clear()
	{
		m_eErrCode = (ECliRetCode.ECRC_SUCCESS);
		// Resets the nested object through its own Clear rather than replacing it, which empties
		// its goods list and zeroes its time and refresh count.
		m_oGoodsToSell.Clear();
	}

	public override CData CreateData()
	{
		return new ShopOpenReqRes();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData result = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(result);
		return result;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_eErrCode);
		// Passed without ref, so the stream fills the existing ShopTypeDBData in place and cannot
		// swap the reference held by this field.
		oStream.UnMarshal(m_oGoodsToSell);
		return os;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_eErrCode);
		oStream.Marshal(m_oGoodsToSell);
		return os;
	}

	public ECliRetCode m_eErrCode;
	/// <summary>
	/// Created with the owning object; Clear and UnMarshal both reuse this one instance rather than
	/// allocating another.
	/// </summary>
	public ShopTypeDBData m_oGoodsToSell = new ShopTypeDBData();
	public ShopOpenReqRes()
	{
		m_eErrCode = (ECliRetCode.ECRC_SUCCESS);
	}
}

/// <summary>
/// Serialised as a uint time value, then the goods list, then a ushort refresh count; because the
/// list sits between two scalars, it must be fully read before the refresh count can be read
/// correctly.
/// </summary>
public class ShopTypeDBData : CData 
{
	public override void Clear()
	{
		m_dwLastAutoUpdateTime = 0;
		// List.Clear empties the goods list but keeps the same List object, so any reference to it
		// elsewhere keeps seeing this list.
		m_oShopGoods.Clear();
		m_wRefreshCount = 0;
	}

	public override CData CreateData()
	{
		return new ShopTypeDBData();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData result = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(result);
		return result;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_dwLastAutoUpdateTime);
		oStream.UnMarshal(m_oShopGoods);
		oStream.UnMarshal(ref m_wRefreshCount);
		return os;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_dwLastAutoUpdateTime);
		oStream.Marshal(m_oShopGoods);
		oStream.Marshal(m_wRefreshCount);
		return os;
	}

	public uint m_dwLastAutoUpdateTime;
	public List<ShopGoodsData> m_oShopGoods = new List<ShopGoodsData> ();
	public ushort m_wRefreshCount;
	/// <summary>
	/// The goods list is not reset here because its field initializer already supplies an empty
	/// list.
	/// </summary>
	public ShopTypeDBData()
	{
		m_dwLastAutoUpdateTime = 0;
		m_wRefreshCount = 0;
	}
}

/// <summary>
/// Holds fourteen fields serialised in declaration order; the two enums default to their NONE
/// members and the two cost lists default to empty.
/// </summary>
public class SShopGoodsConf : CData 
{
	public override void Clear()
	{
		m_wGoodsID = 0;
		m_wShopTypeID = 0;
		m_wLevel = 0;
		m_dwItemID = 0;
		m_wItemCount = 0;
		m_wBuyCount = 0;
		m_eGoodsType = (EGoodsType.GOODSTYPE_NONE);
		m_wWeight = 0;
		m_eShopCurrencyType = (EShopCurrencyType.CURRENCYTYPE_NONE);
		// Both cost lists are emptied in place rather than reassigned, matching how UnMarshal
		// fills them.
		m_oCurrencyCost.Clear();
		m_oOriginalCurrencyCost.Clear();
		m_btFixPosition = 0;
		m_wShowWeight = 0;
		m_dwDayLimit = 0;
	}

	public override CData CreateData()
	{
		return new SShopGoodsConf();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData result = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(result);
		return result;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_wGoodsID);
		oStream.UnMarshal(ref m_wShopTypeID);
		oStream.UnMarshal(ref m_wLevel);
		oStream.UnMarshal(ref m_dwItemID);
		oStream.UnMarshal(ref m_wItemCount);
		oStream.UnMarshal(ref m_wBuyCount);
		oStream.UnMarshal(ref m_eGoodsType);
		oStream.UnMarshal(ref m_wWeight);
		oStream.UnMarshal(ref m_eShopCurrencyType);
		// The lists are passed without ref, so they are read into the List objects created by the
		// field initializers.
		oStream.UnMarshal(m_oCurrencyCost);
		oStream.UnMarshal(m_oOriginalCurrencyCost);
		oStream.UnMarshal(ref m_btFixPosition);
		oStream.UnMarshal(ref m_wShowWeight);
		oStream.UnMarshal(ref m_dwDayLimit);
		return os;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_wGoodsID);
		oStream.Marshal(m_wShopTypeID);
		oStream.Marshal(m_wLevel);
		oStream.Marshal(m_dwItemID);
		oStream.Marshal(m_wItemCount);
		oStream.Marshal(m_wBuyCount);
		oStream.Marshal(m_eGoodsType);
		oStream.Marshal(m_wWeight);
		oStream.Marshal(m_eShopCurrencyType);
		oStream.Marshal(m_oCurrencyCost);
		oStream.Marshal(m_oOriginalCurrencyCost);
		oStream.Marshal(m_btFixPosition);
		oStream.Marshal(m_wShowWeight);
		oStream.Marshal(m_dwDayLimit);
		return os;
	}

	public ushort m_wGoodsID;
	public ushort m_wShopTypeID;
	public ushort m_wLevel;
	public uint m_dwItemID;
	public ushort m_wItemCount;
	public ushort m_wBuyCount;
	public EGoodsType m_eGoodsType;
	public ushort m_wWeight;
	public EShopCurrencyType m_eShopCurrencyType;
	public List<uint> m_oCurrencyCost = new List<uint> ();
	public List<uint> m_oOriginalCurrencyCost = new List<uint> ();
	public byte m_btFixPosition;
	public ushort m_wShowWeight;
	public uint m_dwDayLimit;
	/// <summary>
	/// The two lists are not set here because their initializers already create them empty.
	/// </summary>
	public SShopGoodsConf()
	{
		m_wGoodsID = 0;
		m_wShopTypeID = 0;
		m_wLevel = 0;
		m_dwItemID = 0;
		m_wItemCount = 0;
		m_wBuyCount = 0;
		m_eGoodsType = EGoodsType.GOODSTYPE_NONE;
		m_wWeight = 0;
		m_eShopCurrencyType = EShopCurrencyType.CURRENCYTYPE_NONE;
		m_btFixPosition = 0;
		m_wShowWeight = 0;
		m_dwDayLimit = 0;
	}
}

/// <summary>
/// Serialises shop type and currency type, then twenty separate uint lists in numeric order from 1
/// to 20. Adding or removing one means matching edits in the field list, Clear, Marshal and
/// UnMarshal at the same position.
/// </summary>
public class SShopRefreshConf : CData 
{
	public override void Clear()
	{
		m_wShopTypeID = 0;
		m_eRefreshCurrencyType = (EShopCurrencyType.CURRENCYTYPE_NONE);
		m_oRefreshCost1.Clear();
		m_oRefreshCost2.Clear();
		m_oRefreshCost3.Clear();
		m_oRefreshCost4.Clear();
		m_oRefreshCost5.Clear();
		m_oRefreshCost6.Clear();
		m_oRefreshCost7.Clear();
		m_oRefreshCost8.Clear();
		m_oRefreshCost9.Clear();
		m_oRefreshCost10.Clear();
		m_oRefreshCost11.Clear();
		m_oRefreshCost12.Clear();
		m_oRefreshCost13.Clear();
		m_oRefreshCost14.Clear();
		m_oRefreshCost15.Clear();
		m_oRefreshCost16.Clear();
		m_oRefreshCost17.Clear();
		m_oRefreshCost18.Clear();
		m_oRefreshCost19.Clear();
		m_oRefreshCost20.Clear();
	}

	public override CData CreateData()
	{
		return new SShopRefreshConf();
	}

	/// <summary>
	/// Works the same way as the other Clone methods, so all twenty lists are copied by round trip
	/// and the copy shares no List objects with the source.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData result = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(result);
		return result;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_wShopTypeID);
		oStream.UnMarshal(ref m_eRefreshCurrencyType);
		oStream.UnMarshal(m_oRefreshCost1);
		oStream.UnMarshal(m_oRefreshCost2);
		oStream.UnMarshal(m_oRefreshCost3);
		oStream.UnMarshal(m_oRefreshCost4);
		oStream.UnMarshal(m_oRefreshCost5);
		oStream.UnMarshal(m_oRefreshCost6);
		oStream.UnMarshal(m_oRefreshCost7);
		oStream.UnMarshal(m_oRefreshCost8);
		oStream.UnMarshal(m_oRefreshCost9);
		oStream.UnMarshal(m_oRefreshCost10);
		oStream.UnMarshal(m_oRefreshCost11);
		oStream.UnMarshal(m_oRefreshCost12);
		oStream.UnMarshal(m_oRefreshCost13);
		oStream.UnMarshal(m_oRefreshCost14);
		oStream.UnMarshal(m_oRefreshCost15);
		oStream.UnMarshal(m_oRefreshCost16);
		oStream.UnMarshal(m_oRefreshCost17);
		oStream.UnMarshal(m_oRefreshCost18);
		oStream.UnMarshal(m_oRefreshCost19);
		oStream.UnMarshal(m_oRefreshCost20);
		return os;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_wShopTypeID);
		oStream.Marshal(m_eRefreshCurrencyType);
		oStream.Marshal(m_oRefreshCost1);
		oStream.Marshal(m_oRefreshCost2);
		oStream.Marshal(m_oRefreshCost3);
		oStream.Marshal(m_oRefreshCost4);
		oStream.Marshal(m_oRefreshCost5);
		oStream.Marshal(m_oRefreshCost6);
		oStream.Marshal(m_oRefreshCost7);
		oStream.Marshal(m_oRefreshCost8);
		oStream.Marshal(m_oRefreshCost9);
		oStream.Marshal(m_oRefreshCost10);
		oStream.Marshal(m_oRefreshCost11);
		oStream.Marshal(m_oRefreshCost12);
		oStream.Marshal(m_oRefreshCost13);
		oStream.Marshal(m_oRefreshCost14);
		oStream.Marshal(m_oRefreshCost15);
		oStream.Marshal(m_oRefreshCost16);
		oStream.Marshal(m_oRefreshCost17);
		oStream.Marshal(m_oRefreshCost18);
		oStream.Marshal(m_oRefreshCost19);
		oStream.Marshal(m_oRefreshCost20);
		return os;
	}

	public ushort m_wShopTypeID;
	public EShopCurrencyType m_eRefreshCurrencyType;
	public List<uint> m_oRefreshCost1 = new List<uint> ();
	public List<uint> m_oRefreshCost2 = new List<uint> ();
	public List<uint> m_oRefreshCost3 = new List<uint> ();
	public List<uint> m_oRefreshCost4 = new List<uint> ();
	public List<uint> m_oRefreshCost5 = new List<uint> ();
	public List<uint> m_oRefreshCost6 = new List<uint> ();
	public List<uint> m_oRefreshCost7 = new List<uint> ();
	public List<uint> m_oRefreshCost8 = new List<uint> ();
	public List<uint> m_oRefreshCost9 = new List<uint> ();
	public List<uint> m_oRefreshCost10 = new List<uint> ();
	public List<uint> m_oRefreshCost11 = new List<uint> ();
	public List<uint> m_oRefreshCost12 = new List<uint> ();
	public List<uint> m_oRefreshCost13 = new List<uint> ();
	public List<uint> m_oRefreshCost14 = new List<uint> ();
	public List<uint> m_oRefreshCost15 = new List<uint> ();
	public List<uint> m_oRefreshCost16 = new List<uint> ();
	public List<uint> m_oRefreshCost17 = new List<uint> ();
	public List<uint> m_oRefreshCost18 = new List<uint> ();
	public List<uint> m_oRefreshCost19 = new List<uint> ();
	public List<uint> m_oRefreshCost20 = new List<uint> ();
	/// <summary>
	/// Only the two scalar fields are set; the twenty lists come from their initializers.
	/// </summary>
	public SShopRefreshConf()
	{
		m_wShopTypeID = 0;
		m_eRefreshCurrencyType = EShopCurrencyType.CURRENCYTYPE_NONE;
	}
}

/// <summary>
/// Holds twenty-three fields serialised in declaration order, mixing bools, strings, a uint list, a
/// ushort list and scalars; each needs a matching line in Clear, the constructor, Marshal and
/// UnMarshal.
/// </summary>
public class SShopTypeConf : CData 
{
	public override void Clear()
	{
		m_wShopTypeID = 0;
		m_bIsThemeShop = false;
		// Both strings are reset to string.Empty rather than null, matching the constructor.
		m_strShopName = string.Empty;
		m_strThemeShopDesc = string.Empty;
		m_oMainSellItemID.Clear();
		m_dwShopIcon = 0;
		m_wGoodsCount = 0;
		m_wFragmentMinCount = 0;
		m_wWuXueMinCount = 0;
		m_wEquipMinCount = 0;
		m_wGoldItemMinCount = 0;
		m_wMedicineMinCount = 0;
		m_wOtherMinCount = 0;
		m_oRefreshHour.Clear();
		m_wRefreshCount = 0;
		m_btVipLevelReq = 0;
		m_bCanManualRefersh = false;
		m_wLivingTime = 0;
		m_wApprearNeedTili = 0;
		m_wCampaignID = 0;
		m_dwChangeCost = 0;
		m_dwRefreshItemID = 0;
		m_dwCurrencyItemID = 0;
	}

	public override CData CreateData()
	{
		return new SShopTypeConf();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData result = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(result);
		return result;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_wShopTypeID);
		oStream.UnMarshal(ref m_bIsThemeShop);
		// Strings and scalars are passed by ref so the stream can assign new values, while the two
		// lists are passed by value and filled in place.
		oStream.UnMarshal(ref m_strShopName);
		oStream.UnMarshal(ref m_strThemeShopDesc);
		oStream.UnMarshal(m_oMainSellItemID);
		oStream.UnMarshal(ref m_dwShopIcon);
		oStream.UnMarshal(ref m_wGoodsCount);
		oStream.UnMarshal(ref m_wFragmentMinCount);
		oStream.UnMarshal(ref m_wWuXueMinCount);
		oStream.UnMarshal(ref m_wEquipMinCount);
		oStream.UnMarshal(ref m_wGoldItemMinCount);
		oStream.UnMarshal(ref m_wMedicineMinCount);
		oStream.UnMarshal(ref m_wOtherMinCount);
		// The element type here is ushort, unlike the uint lists elsewhere, so both ends must read
		// and write this list as ushort values.
		oStream.UnMarshal(m_oRefreshHour);
		oStream.UnMarshal(ref m_wRefreshCount);
		oStream.UnMarshal(ref m_btVipLevelReq);
		oStream.UnMarshal(ref m_bCanManualRefersh);
		oStream.UnMarshal(ref m_wLivingTime);
		oStream.UnMarshal(ref m_wApprearNeedTili);
		oStream.UnMarshal(ref m_wCampaignID);
		oStream.UnMarshal(ref m_dwChangeCost);
		oStream.UnMarshal(ref m_dwRefreshItemID);
		oStream.UnMarshal(ref m_dwCurrencyItemID);
		return os;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_wShopTypeID);
		oStream.Marshal(m_bIsThemeShop);
		oStream.Marshal(m_strShopName);
		oStream.Marshal(m_strThemeShopDesc);
		oStream.Marshal(m_oMainSellItemID);
		oStream.Marshal(m_dwShopIcon);
		oStream.Marshal(m_wGoodsCount);
		oStream.Marshal(m_wFragmentMinCount);
		oStream.Marshal(m_wWuXueMinCount);
		oStream.Marshal(m_wEquipMinCount);
		oStream.Marshal(m_wGoldItemMinCount);
		oStream.Marshal(m_wMedicineMinCount);
		oStream.Marshal(m_wOtherMinCount);
		oStream.Marshal(m_oRefreshHour);
		oStream.Marshal(m_wRefreshCount);
		oStream.Marshal(m_btVipLevelReq);
		oStream.Marshal(m_bCanManualRefersh);
		oStream.Marshal(m_wLivingTime);
		oStream.Marshal(m_wApprearNeedTili);
		oStream.Marshal(m_wCampaignID);
		oStream.Marshal(m_dwChangeCost);
		oStream.Marshal(m_dwRefreshItemID);
		oStream.Marshal(m_dwCurrencyItemID);
		return os;
	}

	public ushort m_wShopTypeID;
	public bool m_bIsThemeShop;
	public string m_strShopName;
	public string m_strThemeShopDesc;
	public List<uint> m_oMainSellItemID = new List<uint> ();
	public uint m_dwShopIcon;
	public ushort m_wGoodsCount;
	public ushort m_wFragmentMinCount;
	public ushort m_wWuXueMinCount;
	public ushort m_wEquipMinCount;
	public ushort m_wGoldItemMinCount;
	public ushort m_wMedicineMinCount;
	public ushort m_wOtherMinCount;
	public List<ushort> m_oRefreshHour = new List<ushort> ();
	public ushort m_wRefreshCount;
	/// <summary>
	/// A byte, so this requirement is limited to 0 through 255.
	/// </summary>
	public byte m_btVipLevelReq;
	public bool m_bCanManualRefersh;
	public ushort m_wLivingTime;
	public ushort m_wApprearNeedTili;
	public ushort m_wCampaignID;
	public uint m_dwChangeCost;
	public uint m_dwRefreshItemID;
	public uint m_dwCurrencyItemID;
	/// <summary>
	/// The two lists are left to their field initializers; every other field is set to the same
	/// value that Clear gives it.
	/// </summary>
	public SShopTypeConf()
	{
		m_wShopTypeID = 0;
		m_bIsThemeShop = false;
		m_strShopName = string.Empty;
		m_strThemeShopDesc = string.Empty;
		m_dwShopIcon = 0;
		m_wGoodsCount = 0;
		m_wFragmentMinCount = 0;
		m_wWuXueMinCount = 0;
		m_wEquipMinCount = 0;
		m_wGoldItemMinCount = 0;
		m_wMedicineMinCount = 0;
		m_wOtherMinCount = 0;
		m_wRefreshCount = 0;
		m_btVipLevelReq = 0;
		m_bCanManualRefersh = false;
		m_wLivingTime = 0;
		m_wApprearNeedTili = 0;
		m_wCampaignID = 0;
		m_dwChangeCost = 0;
		m_dwRefreshItemID = 0;
		m_dwCurrencyItemID = 0;
	}
}
