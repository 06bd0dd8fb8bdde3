/*
 * Protocol message of type 818 carrying a target's ID and name, encoded ID first and then name.
 * These are the same two fields that open the type 808 invite message, and Process only casts the
 * callback to GameCore.CCore.
 */
using OBBENOR;
using UnityEngine;

public class PtcM2CNtf_RefuseFight : CProtocol
{
	public const uint PROTOCOL_TYPE = 818;
    public ulong m_qwTargetID;
    
    public string m_strTargetName;
    
	public PtcM2CNtf_RefuseFight() : base(PROTOCOL_TYPE)
	{
		m_qwTargetID = 0;
		// The name starts empty rather than null, matching Clear.
		m_strTargetName = string.Empty;
	}

	#region CData实现

	public override void Clear()
	{
		m_qwTargetID = 0;
		m_strTargetName = string.Empty;
	}
	
	public override bool IsCanCache()
	{
    	return true;
	}
	
	public override CData CreateData()
	{
		return new PtcM2CNtf_RefuseFight();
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

		if (!Protocol.Marshal(m_qwTargetID))
			return os;

		if (!Protocol.Marshal(m_strTargetName))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream Protocol = (COctetsStream)os;

		if (!Protocol.UnMarshal(ref m_qwTargetID))
			return os;

		// The name is read only if the ID read succeeded.
		if (!Protocol.UnMarshal(ref m_strTargetName))
			return os;

    	return os;
	}
	#endregion
	
  public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
  {
      // Throws InvalidCastException if the callback is not a CCore.
      GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
  }
}
