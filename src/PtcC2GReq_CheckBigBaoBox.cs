/*
 * Carries the same one-byte payload as the 410 request but is sent under protocol type 425. The
 * two requests differ only in their type constant.
 */
using OBBENOR;
using GameCore;

public class PtcC2GReq_CheckBigBaoBox : CProtocol
{
	public const uint PROTOCOL_TYPE = 425;
	public byte m_btBaoBoxIndex;
	
	// Constructors
	public PtcC2GReq_CheckBigBaoBox() : base(PROTOCOL_TYPE)
	{
		m_btBaoBoxIndex = 0;
	}
	
	public override void Clear()
	{
		m_btBaoBoxIndex = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}
	
	public override CData CreateData()
	{
		return new PtcC2GReq_CheckBigBaoBox();
	}
	
	// Clone
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		
		// The copy is made by serialising into the new instance. Any field added later must appear
		// in both Marshal and UnMarshal, or it will not survive cloning.
		os.Marshal(this);
		os.UnMarshal(pData);

		return pData;
	}

	// Marshal/Unmarshal
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_btBaoBoxIndex);
		
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_btBaoBoxIndex);
		
		return os;
	}
}
