/*
 * Configures one festival item by its ID, a list of needed items, a drop ID and a price, and
 * serializes those four fields in a fixed order. Clone copies the item by writing it to a new
 * COctetsStream and reading it into a fresh instance, so the clone gets its own needed-items list.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class FestivalItemCfg : CData
{
    public UInt32 m_dwItemID;

    public List<ItemChangeInfo> m_oNeedItems;

    public UInt32 m_dwDropID;

    public UInt32 m_dwPrice;

	public FestivalItemCfg()
	{
        m_dwItemID = 0;
        m_oNeedItems = new List<ItemChangeInfo>();
        m_dwDropID = 0;
        m_dwPrice = 0;
	}

	public override void Clear()
	{
        m_dwItemID = 0;
        m_oNeedItems.Clear();
        m_dwDropID = 0;
        m_dwPrice = 0;
	}

	public override CData CreateData()
	{
		return new FestivalItemCfg();
	}

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwItemID);
        oOs.Marshal(m_oNeedItems);
        oOs.Marshal(m_dwDropID);
        oOs.Marshal(m_dwPrice);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwItemID);
        // The needed-items list is filled in place, and it must sit between the item ID and the
        // drop ID, as it does in Marshal.
        oOs.UnMarshal(m_oNeedItems);
        oOs.UnMarshal(ref m_dwDropID);
        oOs.UnMarshal(ref m_dwPrice);
		return os;
	}
}
