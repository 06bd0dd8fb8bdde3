/*
 * Protocol message of type 228 whose body is one 64-bit account ID, zero after construction and
 * after Clear. It defines no Process override, so handling on receipt falls to the base class.
 */
using OBBENOR;

public class PtcC2MReq_AddAccountToBlackList : CProtocol
{
	public const uint PROTOCOL_TYPE = 228;
  public ulong m_qwAccountID;
    
	public PtcC2MReq_AddAccountToBlackList() : base(PROTOCOL_TYPE)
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
		return new PtcC2MReq_AddAccountToBlackList();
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

		// Reads the ID by ref directly into the field, and returns os whatever the outcome.
		if (!Protocol.UnMarshal(ref m_qwAccountID))
			return os;

    	return os;
	}
	#endregion
}
