/*
 * Decodes a team invite notice that holds the inviter's role ID and name, written in that order.
 * It uses protocol type 253 and returns true from IsCanCache.
 */
using GameCore;
using OBBENOR;

public class PtcM2CNtf_TeamSendInvite : CProtocol
{
	public const uint PROTOCOL_TYPE = 253U;


	public ulong m_qwInviterRoleID;
	public string m_strInviterRoleName;
	
	public PtcM2CNtf_TeamSendInvite():base(PROTOCOL_TYPE){
		m_qwInviterRoleID = 0UL;
		// The name defaults to an empty string instead of null, both here and in Clear, so code
		// reading it after a reset does not get null.
		m_strInviterRoleName = string.Empty;
	}
	public override void Clear()
	{
		m_qwInviterRoleID = 0UL;
		m_strInviterRoleName = string.Empty;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcM2CNtf_TeamSendInvite();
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
		_os_.Marshal(m_qwInviterRoleID);
		_os_.Marshal(m_strInviterRoleName);
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_qwInviterRoleID);
		_os_.UnMarshal(ref m_strInviterRoleName);
        return os;
	}
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
	}
}
