/*
 * Protocol message of type 230 with a single 64-bit account ID as its body. It has the same layout
 * as the messages of types 227, 228 and 229 and differs from them only in type number.
 */
using OBBENOR;

public class PtcC2MReq_ApplyForFriend : CProtocol
{
	public const uint PROTOCOL_TYPE = 230;
  public ulong m_qwAccountID;
    
	public PtcC2MReq_ApplyForFriend() : base(PROTOCOL_TYPE)
	{
		// Zero is the reset value used by both the constructor and Clear.
		m_qwAccountID = 0;
	}

	#region CData实现

	public override void Clear()
	{
		m_qwAccountID = 0;
	}
	
	public override bool IsCanCache()
	{
    	return true;
	}
	
	public override CData CreateData()
	{
		return new PtcC2MReq_ApplyForFriend();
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
