/*
 * Defines a protocol message carrying one unsigned 32-bit m_dwIndex, which both the constructor
 * and Clear reset to 0, so a reused instance starts blank.
 */
using OBBENOR;

public class PtcC2GReq_GiveSumChargePackage : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x1B3;
	public System.UInt32 m_dwIndex;
	public PtcC2GReq_GiveSumChargePackage() : base(PROTOCOL_TYPE)
	{
		m_dwIndex = (System.UInt32)0;
	}

	override public void Clear()
	{
		m_dwIndex = (System.UInt32)0;
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcC2GReq_GiveSumChargePackage();
	}

	override public CData Clone()
	{
		// Writes this instance into a fresh stream and reads it into a new instance from
		// CreateData, so the copy holds the same m_dwIndex.
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;
	}

	override public IOctetsStream Marshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.Marshal(((System.UInt32)m_dwIndex));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_dwIndex);
		return _os_;
	}

}
