/*
 * Carries a request argument made of a charge type and a sub ID, serialized as the enum and then
 * the UInt32, in the same order by Marshal and UnMarshal. Clone copies the argument through a new
 * COctetsStream.
 */
using System;
using OBBENOR;

public class GetChargeSnArg : CData
{
    public ERMBChargeType m_eRMBChargeType;

    public UInt32 m_dwSubID;

	public GetChargeSnArg()
	{
        // ECT_YUANBAO is the default in both the constructor and Clear, so an unset or cleared
        // argument carries that type.
        m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
        m_dwSubID = 0;
	}

	public override void Clear()
	{
        m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
        m_dwSubID = 0;
	}

	public override CData CreateData()
	{
		return new GetChargeSnArg();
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
        oOs.Marshal(m_eRMBChargeType);
        oOs.Marshal(m_dwSubID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_eRMBChargeType);
        oOs.UnMarshal(ref m_dwSubID);
		return os;
	}
}
