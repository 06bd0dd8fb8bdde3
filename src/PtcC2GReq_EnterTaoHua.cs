/*
 * Request with no payload, identified only by protocol type 388. Marshal and UnMarshal cast the
 * stream and return it unchanged, so Clone gives a fresh empty instance.
 */
using OBBENOR;
using GameCore;

public class PtcC2GReq_EnterTaoHua : CProtocol
{
	public const uint PROTOCOL_TYPE = 388;

	
	// Constructors
	public PtcC2GReq_EnterTaoHua() : base(PROTOCOL_TYPE)
	{		
	}
	
	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}
	
	public override CData CreateData()
	{
		return new PtcC2GReq_EnterTaoHua();
	}
	
	// Clone
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		
		os.Marshal(this);
		os.UnMarshal(pData);

		return pData;
	}

	// Marshal/Unmarshal
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast still runs here, so passing a stream that is not a COctetsStream throws even
		// though nothing is written.
		COctetsStream _os_ = (COctetsStream)os;
		
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		
		return os;
	}
}
