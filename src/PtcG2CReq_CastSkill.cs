/*
 * Request of protocol 634 carrying a skill id. Processing passes that id to ResponseServerRequest
 * on the current hero's learned-skill component.
 */
using OBBENOR;
using GameCore;

using core;
using core.skill;

public class PtcG2CReq_CastSkill : CProtocol
{
	public const uint PROTOCOL_TYPE = 634;
	public ushort m_wSkillID;

	public PtcG2CReq_CastSkill() : base(PROTOCOL_TYPE)
	{
		m_wSkillID = 0;
	}

	public override void Clear()
	{
		m_wSkillID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CReq_CastSkill();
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
		_os_.Marshal(m_wSkillID);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_wSkillID);

		return os;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
		// The id goes to the account's current hero, not to a unit looked up by id. If there is no
		// hero, or the hero has no learned-skill component, nothing is done.
		CUnit pHero = pCore.Account.CurHero;

		if (pHero != null)
		{
			// The component is fetched by type and cast with as, and the null check below handles
			// the case where the cast fails.
			ILearnedSkill pLearnedSkill = pHero.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;

			if(pLearnedSkill != null)
			{
				pLearnedSkill.ResponseServerRequest(m_wSkillID);
			}
		}
	}
}
