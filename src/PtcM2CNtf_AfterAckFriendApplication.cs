/*
 * Protocol message of type 149 whose body is one ECliRetCode result. After decoding, Process turns
 * the result into a CAfterAckFriendApplicationMessage and posts it on the core's
 * MessageDispatcher, so the outcome reaches listeners as a message rather than through this
 * object.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_AfterAckFriendApplication : CProtocol
{
	public const uint PROTOCOL_TYPE = 149;
  public ECliRetCode m_eResult;
    
	public PtcM2CNtf_AfterAckFriendApplication() : base(PROTOCOL_TYPE)
	{
		// The constructor and Clear both reset the result to ECRC_SUCCESS.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	#region CData实现

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	
	public override bool IsCanCache()
	{
    	return true;
	}
	
	public override CData CreateData()
	{
		return new PtcM2CNtf_AfterAckFriendApplication();
    }
	
	public override CData Clone()
	{
        COctetsStream pStream = new COctetsStream();
        CData pData = CreateData();
		 
		pStream.Marshal(this);
        pStream.UnMarshal(pData);
        
        return pData;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
      COctetsStream Protocol = (COctetsStream)os;

		if (!Protocol.Marshal(m_eResult))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream Protocol = (COctetsStream)os;

		if (!Protocol.UnMarshal(ref m_eResult))
			return os;

    	return os;
	}
	#endregion
	
  public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
  {
      // A direct cast, so a callback that is not a CCore throws InvalidCastException before
      // anything is posted.
      CCore pCore = (CCore)pNetworkCallBack;
      core.friend.CAfterAckFriendApplicationMessage pMessage = new core.friend.CAfterAckFriendApplicationMessage(m_eResult);
      pCore.MessageDispatcher.PostMessage(pMessage);
  }
}
