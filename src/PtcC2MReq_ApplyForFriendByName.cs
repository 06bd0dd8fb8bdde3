/*
 * Protocol message of type 308 that identifies the account by name instead of ID. The body is that
 * single string, which the constructor and Clear reset to string.Empty.
 */
using OBBENOR;

public class PtcC2MReq_ApplyForFriendByName : CProtocol
{
	public const uint PROTOCOL_TYPE = 308;
  public string m_strAccountName;
    
	public PtcC2MReq_ApplyForFriendByName() : base(PROTOCOL_TYPE)
	{
		// Empty rather than null, so Marshal is not handed a null string by a fresh or cleared
		// instance.
		m_strAccountName = string.Empty;
	}

	#region CData实现

	public override void Clear()
	{
		m_strAccountName = string.Empty;
	}
	
	public override bool IsCanCache()
	{
    	return true;
	}
	
	public override CData CreateData()
	{
		return new PtcC2MReq_ApplyForFriendByName();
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

		// COctetsStream's string overload decides how the string is encoded.
		if (!Protocol.Marshal(m_strAccountName))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream Protocol = (COctetsStream)os;

		if (!Protocol.UnMarshal(ref m_strAccountName))
			return os;

    	return os;
	}
	#endregion
}
