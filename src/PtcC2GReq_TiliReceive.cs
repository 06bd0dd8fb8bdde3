/*
 * Defines a protocol message carrying one unsigned 16-bit m_wTimeID, zeroed by the constructor and
 * by Clear.
 */
using OBBENOR;

public class PtcC2GReq_TiliReceive : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x261;
	public System.UInt16 m_wTimeID;
	public PtcC2GReq_TiliReceive() : base(PROTOCOL_TYPE)
	{
		m_wTimeID = (System.UInt16)0;
	}

	override public void Clear()
	{
		m_wTimeID = (System.UInt16)0;
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcC2GReq_TiliReceive();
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
		// The value is written as UInt16, and UnMarshal reads into the same UInt16 field, so both
		// directions use one width; changing the field's type means changing both sides together.
		os.Marshal(((System.UInt16)m_wTimeID));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_wTimeID);
		return _os_;
	}

}
