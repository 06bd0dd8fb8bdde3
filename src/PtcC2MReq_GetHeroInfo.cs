/*
 * Defines a protocol message carrying a 64-bit m_qwAccountID and a 32-bit m_dwHeroID, both 0 after
 * construction or Clear.
 */
using OBBENOR;

public class PtcC2MReq_GetHeroInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x2A5;
	public System.UInt64 m_qwAccountID;
	public System.UInt32 m_dwHeroID;
	public PtcC2MReq_GetHeroInfo() : base(PROTOCOL_TYPE)
	{
		m_qwAccountID = (System.UInt64)0;
		m_dwHeroID = (System.UInt32)0;
	}

	override public void Clear()
	{
		m_qwAccountID = (System.UInt64)0;
		m_dwHeroID = (System.UInt32)0;
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcC2MReq_GetHeroInfo();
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
		// The 64-bit account ID is written first and the 32-bit hero ID second; UnMarshal reads
		// them in the same order, and because the widths differ, a swap on one side would misalign
		// the read.
		os.Marshal(((System.UInt64)m_qwAccountID));
		os.Marshal(((System.UInt32)m_dwHeroID));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_qwAccountID);
		os.UnMarshal(ref m_dwHeroID);
		return _os_;
	}

}
