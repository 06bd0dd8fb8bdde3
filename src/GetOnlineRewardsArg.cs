/*
 * Defines a request argument with no fields: Marshal and UnMarshal write and read nothing, Clear
 * has nothing to reset, and Clone yields a fresh empty instance.
 */
using OBBENOR;

public class GetOnlineRewardsArg : CData
{
	public GetOnlineRewardsArg()
	{
	}

	public override void Clear()
	{
	}

	public override CData CreateData()
	{
		return new GetOnlineRewardsArg();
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
		// The cast still runs, so a stream that is not a COctetsStream throws InvalidCastException
		// even though nothing is written.
		COctetsStream oOs = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
		return os;
	}
}
