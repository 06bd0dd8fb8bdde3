/*
 * Defines a protocol message carrying m_dwItemID and the flag m_bSingle, which are 0 and false
 * after construction or Clear; Marshal writes them as ID then flag, and UnMarshal reads them in
 * that same order.
 */
using OBBENOR;

public class PtcC2GReq_OpenFestivalItem : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x29D;
	public System.UInt32 m_dwItemID;
	public System.Boolean m_bSingle;
	public PtcC2GReq_OpenFestivalItem() : base(PROTOCOL_TYPE)
	{
		m_dwItemID = (System.UInt32)0;
		m_bSingle = (System.Boolean)false;
	}

	override public void Clear()
	{
		m_dwItemID = (System.UInt32)0;
		m_bSingle = (System.Boolean)false;
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcC2GReq_OpenFestivalItem();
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
		// The order here, ID before flag, is the wire layout; swapping it without swapping
		// UnMarshal would misread both fields.
		os.Marshal(((System.UInt32)m_dwItemID));
		os.Marshal(((System.Boolean)m_bSingle));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_dwItemID);
		os.UnMarshal(ref m_bSingle);
		return _os_;
	}

}
