/*
 * Result of a fight invitation: a return code that defaults to ECRC_SUCCESS and a uint named CD
 * that defaults to zero. Both are written and read in that order, and a failed step skips the
 * rest.
 */
using OBBENOR;

public class InviteFightRes : CData
{
    public ECliRetCode m_eResult;
    
    public uint m_dwCD;
    
	public InviteFightRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCD = 0;
	}

	#region CData实现
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCD = 0;
	}
	
	public override CData CreateData()
	{
		return new InviteFightRes();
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
        COctetsStream GOCTETSSTREAMNAME = (COctetsStream)os;

		if (!GOCTETSSTREAMNAME.Marshal(m_eResult))
			return os;

		// m_dwCD is written only after m_eResult succeeded, and UnMarshal must keep this same
		// order.
		if (!GOCTETSSTREAMNAME.Marshal(m_dwCD))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream GOCTETSSTREAMNAME = (COctetsStream)os;

		if (!GOCTETSSTREAMNAME.UnMarshal(ref m_eResult))
			return os;

		if (!GOCTETSSTREAMNAME.UnMarshal(ref m_dwCD))
			return os;

    	return os;
	}
	#endregion
}
