/*
 * Protocol message of type 151 carrying an applicant's account ID and name, encoded ID first and
 * then name. Process first records the pair with the core's FriendProcessor.AddApplier and then
 * posts a CAppliedForFriendMessage with the same values, so AddApplier has already run when the
 * message is posted.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_AppliedForFriend : CProtocol
{
	public const uint PROTOCOL_TYPE = 151;
    public ulong m_qwAccountID;
    
    public string m_strAccountName;
    
	public PtcM2CNtf_AppliedForFriend() : base(PROTOCOL_TYPE)
	{
		m_qwAccountID = 0;
		m_strAccountName = string.Empty;
	}

	#region CData实现

	public override void Clear()
	{
		m_qwAccountID = 0;
		m_strAccountName = string.Empty;
	}
	
	public override bool IsCanCache()
	{
    	return true;
	}
	
	public override CData CreateData()
	{
		return new PtcM2CNtf_AppliedForFriend();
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

		if (!Protocol.Marshal(m_qwAccountID))
			return os;

		if (!Protocol.Marshal(m_strAccountName))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream Protocol = (COctetsStream)os;

		if (!Protocol.UnMarshal(ref m_qwAccountID))
			return os;

		// The name follows the ID, and reading them in another order would misalign the stream.
		if (!Protocol.UnMarshal(ref m_strAccountName))
			return os;

    	return os;
	}
	#endregion
	
  public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
  {
      CCore pCore = (CCore)pNetworkCallBack;
      // Called before the message is created, so the FriendProcessor has received the pair by the
      // time PostMessage runs.
      pCore.FriendProcessor.AddApplier(m_qwAccountID, m_strAccountName);
      core.friend.CAppliedForFriendMessage pMessage = new core.friend.CAppliedForFriendMessage(m_qwAccountID, m_strAccountName);
      pCore.MessageDispatcher.PostMessage(pMessage);
  }
}
