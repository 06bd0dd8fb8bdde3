/*
 * Protocol message of type 226 that carries an account ID and an accept flag, encoded ID first and
 * then the flag. Both reset to zero and false, and Clone copies through a fresh stream.
 */
using OBBENOR;

public class PtcC2MAck_FriendApplication : CProtocol
{
	/// <summary>
	/// Handed to the CProtocol base constructor; each protocol class in this set uses a different
	/// number.
	/// </summary>
	public const uint PROTOCOL_TYPE = 226;
  public ulong m_qwAccountID;
    
    public bool m_bAccept;
    
	public PtcC2MAck_FriendApplication() : base(PROTOCOL_TYPE)
	{
		m_qwAccountID = 0;
		m_bAccept = false;
	}

	#region CData实现

	public override void Clear()
	{
		m_qwAccountID = 0;
		m_bAccept = false;
	}
	
	public override bool IsCanCache()
	{
    	return true;
	}
	
	public override CData CreateData()
	{
		return new PtcC2MAck_FriendApplication();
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

		// The flag is written only after the ID write succeeds.
		if (!Protocol.Marshal(m_bAccept))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream Protocol = (COctetsStream)os;

		if (!Protocol.UnMarshal(ref m_qwAccountID))
			return os;

		if (!Protocol.UnMarshal(ref m_bAccept))
			return os;

    	return os;
	}
	#endregion
}
