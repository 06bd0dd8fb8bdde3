/*
 * Holds fund state as a purchased flag and two sorted sets, one of UInt16 values and one of UInt32
 * values. Marshal writes the flag and then both sets, and UnMarshal reads them in that order into
 * the existing sets. Clone gets an independent copy, with its own sets, by a round trip through a
 * new COctetsStream.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class FundInfo : CData
{
    public bool m_bAlreadyBuy;

    public OBBENOR.SortedSet<UInt16> m_oFundPrize;

    public OBBENOR.SortedSet<UInt32> m_oNationalWelfare;

	public FundInfo()
	{
        m_bAlreadyBuy = false;
        m_oFundPrize = new OBBENOR.SortedSet<UInt16>();
        m_oNationalWelfare = new OBBENOR.SortedSet<UInt32>();
	}

	public override void Clear()
	{
        m_bAlreadyBuy = false;
        m_oFundPrize.Clear();
        m_oNationalWelfare.Clear();
	}

	public override CData CreateData()
	{
		return new FundInfo();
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
        oOs.Marshal(m_bAlreadyBuy);
        oOs.Marshal(m_oFundPrize);
        oOs.Marshal(m_oNationalWelfare);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_bAlreadyBuy);
        // The sets are passed without ref, so they must already exist; the constructor creates
        // them and Clear only empties them.
        oOs.UnMarshal(m_oFundPrize);
        oOs.UnMarshal(m_oNationalWelfare);
		return os;
	}
}
