/*
 * Defines message type 177, a request with no body. Clear has nothing to reset, and both stream
 * methods return the stream unchanged.
 */
using OBBENOR;
public class PtcC2MReq_GetTheFirstRank : CProtocol
{
    public const uint PROTOCOL_TYPE = 177;
	public PtcC2MReq_GetTheFirstRank() : base(PROTOCOL_TYPE)
	{
	}

	public override void Clear()
	{
	}
    
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcC2MReq_GetTheFirstRank();
	}

	public override OBBENOR.CData Clone()  
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;	
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{ 
		// The cast writes nothing, but it still throws InvalidCastException if the stream passed
		// in is not a COctetsStream.
		COctetsStream os_ = (COctetsStream)os; 
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		return os;
	}
}
