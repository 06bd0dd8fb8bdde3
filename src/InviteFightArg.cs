/*
 * Argument naming the target of a fight invitation by a single 64-bit ID. The ID is zero after
 * construction or Clear and is the only value written to or read from the stream.
 */
using OBBENOR;

public class InviteFightArg : CData
{
    public ulong m_qwTargetID;
    
	public InviteFightArg()
	{
		m_qwTargetID = 0;
	}

	#region CData实现
	public override void Clear()
	{
		m_qwTargetID = 0;
	}
	
	public override CData CreateData()
	{
		return new InviteFightArg();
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

		if (!GOCTETSSTREAMNAME.Marshal(m_qwTargetID))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream GOCTETSSTREAMNAME = (COctetsStream)os;

		// Returns the same stream whether or not the read succeeds, so a caller cannot detect
		// failure from the return value.
		if (!GOCTETSSTREAMNAME.UnMarshal(ref m_qwTargetID))
			return os;

    	return os;
	}
	#endregion
}
