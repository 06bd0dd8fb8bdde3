/*
 * Protocol message of type 150 with a single ECliRetCode body. Process wraps that code in a
 * CAfterAddBlackListMessage and posts it to the core's MessageDispatcher, the same pattern the
 * other result notices here follow.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_AfterAddBlackList : CProtocol
{
	public const uint PROTOCOL_TYPE = 150;
  public ECliRetCode m_eResult;
    
	public PtcM2CNtf_AfterAddBlackList() : base(PROTOCOL_TYPE)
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
		return new PtcM2CNtf_AfterAddBlackList();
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

		// Reads into the field by ref, and the value is meaningful only once this call succeeds.
		if (!Protocol.UnMarshal(ref m_eResult))
			return os;

    	return os;
	}
	#endregion
	
  public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
  {
      // Direct cast: a callback that is not a CCore throws InvalidCastException, and nothing is
      // posted.
      CCore pCore = (CCore)pNetworkCallBack;
      core.friend.CAfterAddBlackListMessage pMessage = new core.friend.CAfterAddBlackListMessage(m_eResult);
      pCore.MessageDispatcher.PostMessage(pMessage);
  }
}
