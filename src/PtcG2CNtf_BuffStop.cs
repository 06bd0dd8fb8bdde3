/*
 * Removes a buff from a unit: the message carries a unit ID and a buff ID. Process looks the unit
 * up, fetches its BuffList component and calls RemoveBuffID with the buff ID.
 */
using GameCore;
using OBBENOR;
using core.unit;
using core.buff;


public class PtcG2CNtf_BuffStop : CProtocol
{
	public PtcG2CNtf_BuffStop() : base (553)
	{

	}

	public override void Clear()
	{
		m_dwUnitID   = 0;
		m_wBuffID    = 0;
	}

	public override bool IsCanCache() { return true; }
	
	public override CData CreateData()
	{
		return new PtcG2CNtf_BuffStop();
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
		os.Marshal(m_wBuffID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Stream = (COctetsStream)os;
		os.UnMarshal(ref m_dwUnitID);
		os.UnMarshal(ref m_wBuffID);
		return os;
	}
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore Core = (CCore)pNetworkCallBack;
		CUnit pUnit = Core.UnitFactory.GetUnit(m_dwUnitID);
		// An unknown unit ID, or a unit without a BuffList, makes the notice a no-op, with no
		// message posted and no error raised.
		if (pUnit != null)
		{
			BuffList pBuffList = pUnit.GetComponent(EUnitComponentType.BuffList) as BuffList;
			if (pBuffList != null)
			{
				pBuffList.RemoveBuffID(m_wBuffID);
			}
		}
	}

	public const uint PROTOCOL_TYPE = 553;
	public uint          m_dwUnitID   ;
	public ushort        m_wBuffID    ;
}
