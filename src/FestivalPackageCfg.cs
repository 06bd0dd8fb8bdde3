/*
 * Configures one festival package: ID, drop ID, current and original price, daily purchase count
 * and a visibility flag. Marshal and UnMarshal handle the six fields in one shared order that
 * forms the wire layout. Clone copies the package by a round trip through a new COctetsStream.
 */
using System;
using OBBENOR;

public class FestivalPackageCfg : CData
{
    public UInt16 m_wID;

    public UInt16 m_wDropID;

    public UInt32 m_dwCurPrice;

    public UInt32 m_dwOriginalPrice;

    public UInt16 m_wDayBuyCount;

    public bool m_bShow;

	public FestivalPackageCfg()
	{
        m_wID = 0;
        m_wDropID = 0;
        m_dwCurPrice = 0;
        m_dwOriginalPrice = 0;
        m_wDayBuyCount = 0;
        // Clear repeats every default set here, so a cleared object matches a new one; a new field
        // has to be added to both places and to both stream methods.
        m_bShow = false;
	}

	public override void Clear()
	{
        m_wID = 0;
        m_wDropID = 0;
        m_dwCurPrice = 0;
        m_dwOriginalPrice = 0;
        m_wDayBuyCount = 0;
        m_bShow = false;
	}

	public override CData CreateData()
	{
		return new FestivalPackageCfg();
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
        oOs.Marshal(m_wID);
        oOs.Marshal(m_wDropID);
        oOs.Marshal(m_dwCurPrice);
        oOs.Marshal(m_dwOriginalPrice);
        oOs.Marshal(m_wDayBuyCount);
        oOs.Marshal(m_bShow);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_wID);
        oOs.UnMarshal(ref m_wDropID);
        oOs.UnMarshal(ref m_dwCurPrice);
        oOs.UnMarshal(ref m_dwOriginalPrice);
        oOs.UnMarshal(ref m_wDayBuyCount);
        oOs.UnMarshal(ref m_bShow);
		return os;
	}
}
