/*
 * Protocol message of type 148 whose body is one ECliRetCode. Process builds a
 * CAfterApplyForFriendMessage from it and posts it on the core's MessageDispatcher, with no other
 * change of state.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_AfterApplyForFriend : CProtocol
{
	public const uint PROTOCOL_TYPE = 148;
  public ECliRetCode m_eResult;
    
	public PtcM2CNtf_AfterApplyForFriend() : base(PROTOCOL_TYPE)
	{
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
		return new PtcM2CNtf_AfterApplyForFriend();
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

		// The result code is the entire body, so Marshal and UnMarshal each handle just this one
		// value.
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
      // The cast throws InvalidCastException if the callback is not a CCore, before the message is
      // built.
      CCore pCore = (CCore)pNetworkCallBack;
      core.friend.CAfterApplyForFriendMessage pMessage = new core.friend.CAfterApplyForFriendMessage(m_eResult);
      pCore.MessageDispatcher.PostMessage(pMessage);
  }
}
