/*
 * Applies a buff snapshot sent for a unit: Process finds the unit by ID, takes its BuffList
 * component and passes the embedded BuffInfo to AddBuff. This handling matches the buff-start
 * notification.
 */
using GameCore;
using OBBENOR;
using core.buff;
using core.unit;

public class PtcG2CNtf_BuffReset : CProtocol
{
	public PtcG2CNtf_BuffReset() : base (572)
	{
		// The BuffInfo is created once here and reused, because Clear and UnMarshal both write
		// into this object in place and need it to exist.
		m_oBuff = new BuffInfo();
	}

	public override void Clear()
	{
		m_dwUnitID   = 0;
		m_oBuff.Clear();
	}

	
	public override CData CreateData()
	{
		return new PtcG2CNtf_BuffReset();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData pData = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(pData);

		return pData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream Stream = (COctetsStream)os;
		os.Marshal(m_dwUnitID);
		Stream.Marshal(m_oBuff);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Stream = (COctetsStream)os;
		os.UnMarshal(ref m_dwUnitID);
		Stream.UnMarshal(m_oBuff);
		return os;
	}
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore Core = (CCore)pNetworkCallBack;
		CUnit pUnit = Core.UnitFactory.GetUnit(m_dwUnitID);
		// Nothing happens if the unit or its BuffList is missing.
		if (pUnit != null)
		{
			BuffList pBuffList = pUnit.GetComponent(EUnitComponentType.BuffList) as BuffList;
			if (pBuffList != null)
			{
				pBuffList.AddBuff(m_oBuff);
			}
		}
	}

	public const uint PROTOCOL_TYPE = 572;
	public uint          m_dwUnitID   ;
	public BuffInfo      m_oBuff      ;
}
