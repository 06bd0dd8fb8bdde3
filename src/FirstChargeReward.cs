/*
 * Holds three UInt32 values of a first-charge reward entry, which are marshaled and unmarshaled in
 * one fixed order. Clone duplicates the entry by writing it to a new COctetsStream and reading it
 * into a fresh instance from CreateData.
 */
using System;
using OBBENOR;

public class FirstChargeReward : CData
{
    public UInt32 m_dwChargeFen;

    public UInt32 m_dwRewardYuanBao;

    public UInt32 m_dwNormalRewardYuanBao;

	public FirstChargeReward()
	{
        m_dwChargeFen = 0;
        m_dwRewardYuanBao = 0;
        m_dwNormalRewardYuanBao = 0;
	}

	public override void Clear()
	{
        m_dwChargeFen = 0;
        m_dwRewardYuanBao = 0;
        m_dwNormalRewardYuanBao = 0;
	}

	public override CData CreateData()
	{
		return new FirstChargeReward();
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
        oOs.Marshal(m_dwChargeFen);
        oOs.Marshal(m_dwRewardYuanBao);
        oOs.Marshal(m_dwNormalRewardYuanBao);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        // All three fields share one type, so swapping two reads here would silently swap their
        // values with no error raised.
        oOs.UnMarshal(ref m_dwChargeFen);
        oOs.UnMarshal(ref m_dwRewardYuanBao);
        oOs.UnMarshal(ref m_dwNormalRewardYuanBao);
		return os;
	}
}
