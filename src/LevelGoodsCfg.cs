/*
 * Configures goods tied to a level: a UInt16 level, a drop ID, a price and a limit in minutes,
 * written and read in that order by Marshal and UnMarshal. Clone duplicates the entry by writing
 * it to a new COctetsStream and reading it back into a fresh instance.
 */
using System;
using OBBENOR;

public class LevelGoodsCfg : CData
{
    public UInt16 m_wLevel;

    public UInt32 m_dwDropID;

    public UInt32 m_dwPrice;

    /// <summary>
    /// The limit is held as whole minutes in a UInt32, so a value of 90 means 5400 seconds.
    /// </summary>
    public UInt32 m_dwLimitedMinutes;

	public LevelGoodsCfg()
	{
        m_wLevel = 0;
        m_dwDropID = 0;
        m_dwPrice = 0;
        m_dwLimitedMinutes = 0;
	}

	public override void Clear()
	{
        m_wLevel = 0;
        m_dwDropID = 0;
        m_dwPrice = 0;
        m_dwLimitedMinutes = 0;
	}

	public override CData CreateData()
	{
		return new LevelGoodsCfg();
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
        oOs.Marshal(m_dwDropID);
        oOs.Marshal(m_dwPrice);
        oOs.Marshal(m_dwLimitedMinutes);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_wLevel);
        oOs.UnMarshal(ref m_dwDropID);
        oOs.UnMarshal(ref m_dwPrice);
        oOs.UnMarshal(ref m_dwLimitedMinutes);
		return os;
	}
}
