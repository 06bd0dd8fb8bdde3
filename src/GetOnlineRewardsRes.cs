/*
 * Carries a single success flag as a response, marshaled and unmarshaled as the only field. Clone
 * copies it through a new COctetsStream round trip.
 */
using OBBENOR;

public class GetOnlineRewardsRes : CData
{
    public bool m_bSucceed;

	public GetOnlineRewardsRes()
	{
        // The flag defaults to false, so a new or cleared response reads as not succeeded until it
        // is set.
        m_bSucceed = false;
	}

	public override void Clear()
	{
        m_bSucceed = false;
	}

	public override CData CreateData()
	{
		return new GetOnlineRewardsRes();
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
        oOs.Marshal(m_bSucceed);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_bSucceed);
		return os;
	}
}
