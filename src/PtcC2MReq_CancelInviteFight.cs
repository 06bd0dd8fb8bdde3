/*
 * Protocol message of type 815 with no fields: its body is empty, Clear has nothing to reset, and
 * only the type number distinguishes it.
 */
using OBBENOR;

public class PtcC2MReq_CancelInviteFight : CProtocol
{
	public const uint PROTOCOL_TYPE = 815;
	public PtcC2MReq_CancelInviteFight() : base(PROTOCOL_TYPE)
	{
	}

	#region CData实现

	public override void Clear()
	{
	}
	
	public override bool IsCanCache()
	{
    	return true;
	}
	
	public override CData CreateData()
	{
		return new PtcC2MReq_CancelInviteFight();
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
      // The cast still requires os to be a COctetsStream even though nothing is written.
      COctetsStream Protocol = (COctetsStream)os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream Protocol = (COctetsStream)os;

    	return os;
	}
	#endregion
}
