/*
 * Wraps one BattleDropInfo as a response, and Marshal and UnMarshal pass it to the stream whole.
 * Clone yields a copy that holds its own BattleDropInfo, because CreateData builds a new one to
 * unmarshal into.
 */
using OBBENOR;

public class GetUnlockFeatureRewardsRes : CData
{
    public BattleDropInfo m_oRewards;

	public GetUnlockFeatureRewardsRes()
	{
        m_oRewards = new BattleDropInfo();
	}

	public override void Clear()
	{
        // The held BattleDropInfo is cleared in place instead of being replaced.
        m_oRewards.Clear();
	}

	public override CData CreateData()
	{
		return new GetUnlockFeatureRewardsRes();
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
        oOs.Marshal(m_oRewards);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(m_oRewards);
		return os;
	}
}
