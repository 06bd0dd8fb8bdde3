/*
 * Decodes a notice that carries one team application (a role ID and a timeout) into a
 * TeamApplyInfo that this object owns. Clear resets that object in place rather than replacing it.
 */
using GameCore;
using OBBENOR;

public class PtcM2CNtf_TeamNewApplication : CProtocol
{
	public const uint PROTOCOL_TYPE = 258U;


	public TeamApplyInfo m_oApplyInfo;
	
	public PtcM2CNtf_TeamNewApplication():base(PROTOCOL_TYPE){
		m_oApplyInfo = new TeamApplyInfo();
	}
	public override void Clear()
	{
		m_oApplyInfo.Clear();
	}
	public override CData CreateData()
	{
		return new PtcM2CNtf_TeamNewApplication();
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
		_os_.Marshal(m_oApplyInfo);
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// Decodes into the existing m_oApplyInfo, so it must not be null; the constructor
		// allocates it.
		_os_.UnMarshal(m_oApplyInfo);
        return os;
	}
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
	}
}
