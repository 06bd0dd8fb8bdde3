/*
 * Notice of protocol 641 naming a unit and a skill id. On receipt it finds the unit through the
 * core's unit factory and passes the old skill id to that unit's learned-skill component to unmap.
 */
using OBBENOR;
using GameCore;

using core.unit;
using core.skill;

public class PtcG2CNtf_UnMapSkill : CProtocol
{
	public const uint PROTOCOL_TYPE = 641;

	/// <summary>
	/// This unit id is looked up in the unit factory when the notice is processed.
	/// </summary>
	public uint m_dwUnitID;
	public ushort m_wOldSkillID;

	public PtcG2CNtf_UnMapSkill() : base(PROTOCOL_TYPE)
	{
		m_dwUnitID = 0;
		m_wOldSkillID = 0;
	}

	public override void Clear()
	{
		m_dwUnitID = 0;
		m_wOldSkillID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UnMapSkill();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		
		os.Marshal(this);
		os.UnMarshal(pData);

		return pData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// The unit id is written before the skill id, and UnMarshal must read them in that order.
		_os_.Marshal(m_dwUnitID);
		_os_.Marshal(m_wOldSkillID);
		
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwUnitID);
		_os_.UnMarshal(ref m_wOldSkillID);

		return os;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
		CUnit pUnit = pCore.UnitFactory.GetUnit(m_dwUnitID);

		// A unit id the factory does not return is ignored, so a notice for an absent unit has no
		// effect.
		if(pUnit != null)
		{
			ILearnedSkill pUnitSkill = pUnit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;

			pUnitSkill.UnmapSkill(m_wOldSkillID);
		}
	}
}
