/*
 * Carries one UInt32 ID as a request argument; it is the only field that Marshal and UnMarshal
 * write and read. Clone copies the argument by marshaling into a new COctetsStream and
 * unmarshaling into a fresh instance.
 */
using System;
using OBBENOR;

public class GetUnlockFeatureRewardsArg : CData
{
    public UInt32 m_dwID;

	public GetUnlockFeatureRewardsArg()
	{
        m_dwID = 0;
	}

	public override void Clear()
	{
        m_dwID = 0;
	}

	public override CData CreateData()
	{
		return new GetUnlockFeatureRewardsArg();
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
        oOs.Marshal(m_dwID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwID);
		return os;
	}
}
