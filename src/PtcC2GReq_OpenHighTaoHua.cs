/*
 * Request with no payload under protocol type 423. Its body writes and reads nothing, so the type
 * number alone carries the meaning.
 */
using OBBENOR;
using GameCore;

public class PtcC2GReq_OpenHighTaoHua : CProtocol
{
	public const uint PROTOCOL_TYPE = 423;

	
	// Constructors
	public PtcC2GReq_OpenHighTaoHua() : base(PROTOCOL_TYPE)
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
		return new PtcC2GReq_OpenHighTaoHua();
	}
	
	// Clone
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		
		// Nothing is serialised, so this round-trip just returns the new instance from CreateData.
		os.Marshal(this);
		os.UnMarshal(pData);

		return pData;
	}

	// Marshal/Unmarshal
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		
		return os;
	}
}
