/*
 * Defines a protocol message whose body is one unsigned 32-bit m_dwPeopleCount, set to 0 by both
 * the constructor and Clear.
 */
using OBBENOR;

public class PtcC2MReq_GetNationalWelfare : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x236;
	public System.UInt32 m_dwPeopleCount;
	public PtcC2MReq_GetNationalWelfare() : base(PROTOCOL_TYPE)
	{
		m_dwPeopleCount = (System.UInt32)0;
	}

	override public void Clear()
	{
		m_dwPeopleCount = (System.UInt32)0;
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcC2MReq_GetNationalWelfare();
	}

	override public CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;
	}

	override public IOctetsStream Marshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		// This is the only value in the body, so Marshal and UnMarshal must stay a matching pair
		// around it for Clone and the receiving side to read it back.
		os.Marshal(((System.UInt32)m_dwPeopleCount));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_dwPeopleCount);
		return _os_;
	}

}
