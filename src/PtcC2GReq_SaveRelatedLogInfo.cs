/*
 * Defines a protocol message carrying four fields, m_bistutorial, m_strname, m_bisbegin and
 * m_dwtime, encoded in that order; the constructor and Clear set them to false, string.Empty,
 * false and 0, and Clone copies them through a stream round trip.
 */
using OBBENOR;

public class PtcC2GReq_SaveRelatedLogInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x21C;
	public System.Boolean m_bistutorial;
	public System.String m_strname;
	public System.Boolean m_bisbegin;
	public System.UInt32 m_dwtime;
	public PtcC2GReq_SaveRelatedLogInfo() : base(PROTOCOL_TYPE)
	{
		m_bistutorial = (System.Boolean)false;
		m_strname = ((System.String)string.Empty);
		m_bisbegin = (System.Boolean)false;
		m_dwtime = (System.UInt32)0;
	}

	override public void Clear()
	{
		// Clear restores exactly the constructor's defaults, field for field.
		m_bistutorial = (System.Boolean)false;
		m_strname = ((System.String)string.Empty);
		m_bisbegin = (System.Boolean)false;
		m_dwtime = (System.UInt32)0;
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcC2GReq_SaveRelatedLogInfo();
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
		// The field order is bool, string, bool, uint, and UnMarshal reads the same sequence; if
		// one side changes it without the other, every field after the change is read out of
		// place.
		os.Marshal(((System.Boolean)m_bistutorial));
		os.Marshal(((System.String)m_strname));
		os.Marshal(((System.Boolean)m_bisbegin));
		os.Marshal(((System.UInt32)m_dwtime));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_bistutorial);
		os.UnMarshal(ref m_strname);
		os.UnMarshal(ref m_bisbegin);
		os.UnMarshal(ref m_dwtime);
		return _os_;
	}

}
