/*
 * Protocol message of type 227 whose body is a single 64-bit account ID. Zero is both the initial
 * and the cleared value, and Clone copies by serializing into a fresh stream and reading back.
 */
using OBBENOR;

public class PtcC2MReq_RemoveFriend : CProtocol
{
	public const uint PROTOCOL_TYPE = 227;
  public ulong m_qwAccountID;
    
	public PtcC2MReq_RemoveFriend() : base(PROTOCOL_TYPE)
	{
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
		return new PtcC2MReq_RemoveFriend();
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

		// The ID is the only field, so the encoded body is exactly what COctetsStream writes for
		// one ulong.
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
