/*
 * Announces a buff starting on a unit: the unit ID and a nested BuffInfo are serialized in that
 * order. Process adds that BuffInfo to the unit's BuffList component when both the unit and the
 * component exist.
 */
using GameCore;
using OBBENOR;
using core.buff;
using core.unit;

public class PtcG2CNtf_BuffStart : CProtocol
{
	public PtcG2CNtf_BuffStart() : base (465)
	{
		// Allocated once so that Clear can reset it and UnMarshal can fill it in place; without
		// this object, both would dereference null.
		m_oBuff = new BuffInfo();
	}

	public override void Clear()
	{
		m_dwUnitID   = 0;
		m_oBuff.Clear();
	}

	
	public override CData CreateData()
	{
		return new PtcG2CNtf_BuffStart();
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
		if (pUnit != null)
		{
			BuffList pBuffList = pUnit.GetComponent(EUnitComponentType.BuffList) as BuffList;
			if (pBuffList != null)
			{
				pBuffList.AddBuff(m_oBuff);
			}
		}
	}

	public const uint PROTOCOL_TYPE = 465;
	public uint          m_dwUnitID   ;
	public BuffInfo      m_oBuff      ;
}
