/*
 * Protocol message of type 413 carrying an error code and an account ID, decoded in that order. On
 * receipt, Process wraps the error code in a CRemoveFriendReturnMessage and posts it through the
 * core's MessageDispatcher; the account ID is not passed into that message.
 */
using OBBENOR;
using GameCore;

public class PtcM2CAck_RemoveFriend : CProtocol
{
	public const uint PROTOCOL_TYPE = 413;
  public ECliRetCode m_eErrCode;
    public ulong m_qwAccountID;
    
	public PtcM2CAck_RemoveFriend() : base(PROTOCOL_TYPE)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_qwAccountID = 0;
	}

	#region CData实现

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_qwAccountID = 0;
	}
	
	public override bool IsCanCache()
	{
    	return true;
	}
	
	public override CData CreateData()
	{
		return new PtcM2CAck_RemoveFriend();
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

		if (!Protocol.Marshal(m_eErrCode))
			return os;

		if (!Protocol.Marshal(m_qwAccountID))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream Protocol = (COctetsStream)os;

		// Reads the error code first and then the ID, mirroring Marshal.
		if (!Protocol.UnMarshal(ref m_eErrCode))
			return os;

		if (!Protocol.UnMarshal(ref m_qwAccountID))
			return os;

    	return os;
	}
	#endregion
	
  public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
  {
      // Uses as rather than a cast, so a callback that is not a CCore gives null, and the
      // PostMessage call then throws NullReferenceException.
      CCore pCore = pNetworkCallBack as CCore;
      core.friend.CRemoveFriendReturnMessage pMsg = new core.friend.CRemoveFriendReturnMessage(m_eErrCode);
      pCore.MessageDispatcher.PostMessage(pMsg);
  }
}
