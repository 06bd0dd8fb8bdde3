/*
 * Turns a damage-over-time notification for a unit's buff into messages on the core dispatcher.
 * Process finds the unit by ID and looks the buff up in that unit's BuffList component. If the
 * buff is found, it posts a BuffDOTMessage carrying the damage, damage type, present ID and skill
 * result. Separately, it posts a SkillAbsorbMessage when the absorb flag is set.
 */
using GameCore;
using OBBENOR;
using core.unit;
using core.skill;
using core.buff;

public class PtcG2CNtf_BuffDOT : CProtocol
{
	/// <summary>
	/// The constructor sets nothing itself; the field initializers give the same values Clear
	/// assigns: Physical damage type, Success result, and zero or false everywhere else.
	/// </summary>
	public PtcG2CNtf_BuffDOT() : base (554)
	{

	}

	public override void Clear()
	{
		m_dwUnitID   = 0;
		m_wBuffID    = 0;
		m_nDamage    = 0;
		m_eDamageType =  EDamageType.Physical;
		m_nPresentID = 0;
		m_eResult    = ESkillResult.Success;
		m_bAbsorb    = false;
	}

	public override bool IsCanCache() { return true; }
	
	public override CData CreateData()
	{
		return new PtcG2CNtf_BuffDOT();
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
		os.Marshal(m_nDamage);
		Stream.Marshal(m_eDamageType);
		os.Marshal(m_nPresentID);
		Stream.Marshal(m_eResult);
		os.Marshal(m_bAbsorb);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Stream = (COctetsStream)os;
		os.UnMarshal(ref m_dwUnitID);
		os.UnMarshal(ref m_wBuffID);
		os.UnMarshal(ref m_nDamage);
		Stream.UnMarshal(ref m_eDamageType);
		os.UnMarshal(ref m_nPresentID);
		Stream.UnMarshal(ref m_eResult);
		os.UnMarshal(ref m_bAbsorb);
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
				IBuffWrapper pBuffWrapper =  pBuffList.FindBuffByID(m_wBuffID);
				if (pBuffWrapper != null )
				{
					BuffDOTMessage pMsg = new BuffDOTMessage(pBuffWrapper, m_nDamage, m_eDamageType, m_nPresentID, m_eResult);
					Core.MessageDispatcher.PostMessage(pMsg);
				}
			}

			// This check sits outside the buff lookup, so absorption is reported even when the
			// unit has no BuffList or lacks the buff. With the unit found, buff 7 not in its list
			// and m_bAbsorb true, only the SkillAbsorbMessage is posted.
			if (m_bAbsorb)
			{
				SkillAbsorbMessage pSkillMsg = new SkillAbsorbMessage(pUnit);
				Core.MessageDispatcher.PostMessage(pSkillMsg);
			}
		}
	}

    
    public const uint PROTOCOL_TYPE = 554;
    public uint          m_dwUnitID   ;
    public ushort        m_wBuffID    ;
    public int           m_nDamage    ;
    public EDamageType   m_eDamageType = EDamageType.Physical  ;
    public int           m_nPresentID ;
    public ESkillResult  m_eResult    = ESkillResult.Success ;//技能执行结果
    public bool          m_bAbsorb    = false ;
}
