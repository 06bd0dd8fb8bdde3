/*
 * Reply for protocol 411 carrying a success flag and drop details. When processed, it wraps both
 * into a CheckBaoBoxMessage and posts that to the core's message dispatcher.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_CheckBaoBox : CProtocol
{
	public const uint PROTOCOL_TYPE = 411;
	public bool m_bSuccess;
	public BattleDropInfo m_oBattleDropInfo;
	
	// Constructors
	public PtcG2CAck_CheckBaoBox() : base(PROTOCOL_TYPE)
	{
		m_bSuccess = false;
		// The drop object is allocated here because UnMarshal fills the existing instance rather
		// than assigning a new one, and Clear resets it in place.
		m_oBattleDropInfo = new BattleDropInfo();
	}
	
	public override void Clear()
	{
		m_bSuccess = false;
		m_oBattleDropInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_CheckBaoBox();
	}
	
	// Clone
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		
		os.Marshal(this);
		os.UnMarshal(pData);

		return pData;
	}

	// Marshal/Unmarshal
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_bSuccess);
		// The flag goes on the wire before the drop info, and UnMarshal reads them in that same
		// order.
		_os_.Marshal(m_oBattleDropInfo);
		
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_bSuccess);
		_os_.UnMarshal(m_oBattleDropInfo);
		
		return os;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// The callback is cast to CCore. The reply is not acted on here but handed on as a
		// dispatched message.
		CCore pCore = (CCore)pNetworkCallBack;
		core.taohua.CheckBaoBoxMessage msg = new core.taohua.CheckBaoBoxMessage(m_bSuccess, m_oBattleDropInfo);
		pCore.MessageDispatcher.PostMessage(msg);
	}
}
