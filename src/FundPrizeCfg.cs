/*
 * Pairs a UInt16 level with a UInt32 m_dwYuanbao value as one fund prize entry, serialized in that
 * order by both Marshal and UnMarshal. Clone copies the entry through a fresh COctetsStream round
 * trip.
 */
using System;
using OBBENOR;

public class FundPrizeCfg : CData
{
    public UInt16 m_wLevel;

    public UInt32 m_dwYuanbao;

	public FundPrizeCfg()
	{
        m_wLevel = 0;
        m_dwYuanbao = 0;
	}

	public override void Clear()
	{
        m_wLevel = 0;
        m_dwYuanbao = 0;
	}

	public override CData CreateData()
	{
		return new FundPrizeCfg();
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
        oOs.Marshal(m_wLevel);
        oOs.Marshal(m_dwYuanbao);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        // The order must match Marshal, with the level first and m_dwYuanbao second.
        oOs.UnMarshal(ref m_wLevel);
        oOs.UnMarshal(ref m_dwYuanbao);
		return os;
	}
}
