/*
 * Reports that a unit was immune to a buff. Process finds the unit by ID and, if it exists, posts
 * a BuffImmunizeMessage pairing it with the buff fetched from the core BuffManager. The wire form
 * is unit ID, buff ID, buff level and adder unit ID, in that order.
 */
using GameCore;
using OBBENOR;
using core.unit;
using core.skill;
using core.buff;

public class PtcG2CNtf_BuffImmunize : CProtocol
{
	public PtcG2CNtf_BuffImmunize() : base (630)
	{

	}

	public override void Clear()
	{
		m_dwUnitID           = 0;
		m_wBuffID            = 0;
		m_wBuffLevel         = 0;
		m_dwAddByUnitID      = 0;
	}

    public override bool IsCanCache() { return true; }
	
	public override CData CreateData()
	{
		return new PtcG2CNtf_BuffImmunize();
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
		os.Marshal(m_wBuffLevel);
		os.Marshal(m_dwAddByUnitID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Stream = (COctetsStream)os;
		os.UnMarshal(ref m_dwUnitID);
		os.UnMarshal(ref m_wBuffID);
		os.UnMarshal(ref m_wBuffLevel);
		os.UnMarshal(ref m_dwAddByUnitID);
		return os;
	}
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore Core = (CCore)pNetworkCallBack;
		CUnit pUnit = Core.UnitFactory.GetUnit(m_dwUnitID);
		if (pUnit != null)
		{
			// The buff is looked up in the core BuffManager by ID, not in the unit's BuffList as
			// the other buff notifications do, so the unit's current buffs play no part in the
			// lookup.
			Buff pBuff = Core.BuffManager.GetBuff(m_wBuffID);
			BuffImmunizeMessage pMsg = new BuffImmunizeMessage(pBuff, pUnit);
			Core.MessageDispatcher.PostMessage(pMsg);
		}
	}

	
	public const uint PROTOCOL_TYPE = 630;
	public uint          m_dwUnitID           ;
	public ushort        m_wBuffID            ;
	public ushort        m_wBuffLevel         ;
	public uint          m_dwAddByUnitID      ;
}
