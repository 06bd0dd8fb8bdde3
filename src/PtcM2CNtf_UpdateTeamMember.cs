/*
 * Decodes a batch of partial member updates (a role ID and an online flag) for one team type.
 * Process applies each update to the local team manager for that type. The list is reused by Clear
 * and by decoding, and Process walks it in order.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_UpdateTeamMember : CProtocol
{
	public const uint PROTOCOL_TYPE = 250U;


	public ETeamType m_eTeamType;
	public List<TeamMemberParticalData> m_oTeamMembers;
	
	public PtcM2CNtf_UpdateTeamMember():base(PROTOCOL_TYPE){
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_oTeamMembers = new List<TeamMemberParticalData>();
	}
	public override void Clear()
	{
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_oTeamMembers.Clear();
	}
	public override CData CreateData()
	{
		return new PtcM2CNtf_UpdateTeamMember();
	}
	public override CData Clone()
	{
		COctetsStream _os_ = new COctetsStream();
		CData _ret_ = CreateData();
		_os_.Marshal(this);
		_os_.UnMarshal(_ret_);
		return _ret_;
	}
	public override IOctetsStream Marshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_eTeamType);
		_os_.Marshal(m_oTeamMembers);
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_eTeamType);
		_os_.UnMarshal(m_oTeamMembers);
        return os;
	}
	

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        CCore pCore = (CCore)pNetworkCallBack;
		// An empty list makes this loop do nothing. Each entry is forwarded on its own, so
		// duplicate role IDs are applied one after another in list order.
		for(int i = 0; i < m_oTeamMembers.Count; i++)
		{
			// The manager is looked up again on every pass, always with the same team type as the
			// key.
			pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).UpdateTeamMemberParticalData(m_oTeamMembers[i]);
		}
	}
}
