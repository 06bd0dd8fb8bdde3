/*
 * Request of protocol type 418 carrying one boolean flag. The flag is false after construction and
 * after Clear.
 */
using OBBENOR;
using GameCore;

public class PtcC2GReq_RequestRefreshTaohua : CProtocol
{
	public const uint PROTOCOL_TYPE = 418;
	public bool m_bSaoDang;
	
	// Constructors
	public PtcC2GReq_RequestRefreshTaohua() : base(PROTOCOL_TYPE)
	{
		m_bSaoDang = false;
	}
	
	public override void Clear()
	{
		m_bSaoDang = false;
	}

	public override bool IsCanCache()
	{
		return true;
	}
	
	public override CData CreateData()
	{
		return new PtcC2GReq_RequestRefreshTaohua();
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
		COctetsStream _os_ = (COctetsStream)os;
		// The flag is the only field written, and UnMarshal reads it back in the same slot. Adding
		// a field means adding it to both methods in the same order.
		_os_.Marshal(m_bSaoDang);
		
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_bSaoDang);
		
		return os;
	}
}
