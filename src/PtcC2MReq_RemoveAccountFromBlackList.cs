/*
 * Protocol message of type 229 whose body is one 64-bit account ID. Its layout matches the
 * add-to-blacklist message of type 228, so only the type number tells the two apart.
 */
using OBBENOR;

public class PtcC2MReq_RemoveAccountFromBlackList : CProtocol
{
	public const uint PROTOCOL_TYPE = 229;
  public ulong m_qwAccountID;
    
	public PtcC2MReq_RemoveAccountFromBlackList() : base(PROTOCOL_TYPE)
	{
		m_qwAccountID = 0;
	}

	#region CData实现

	public override void Clear()
	{
		// Clear resets the ID to the same zero the constructor sets.
		m_qwAccountID = 0;
	}
	
	public override bool IsCanCache()
	{
    	return true;
	}
	
	public override CData CreateData()
	{
		return new PtcC2MReq_RemoveAccountFromBlackList();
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

		// Returns os whether or not the write succeeds.
		if (!Protocol.Marshal(m_qwAccountID))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream Protocol = (COctetsStream)os;

		if (!Protocol.UnMarshal(ref m_qwAccountID))
			return os;

    	return os;
	}
	#endregion
}
